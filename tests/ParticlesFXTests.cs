/*
 * Drives a dozer scene from Scene.Dozer through single 0.02 s frames and checks the blade and
 * ripper particle effects: whether their stones, smoke and ambient systems emit, and where the
 * stones emitter sits. DriveInD puts a tool in terrain contact, selects D and gives the body 2
 * along z before stepping a frame, so each test starts from that moving state.
 */
using UnityEngine;
using VehicleDynamics.ComponentBasedModel;
using Xunit;

public class ParticlesFXTests
{
    /// <summary>
    /// xUnit creates a new class instance for each test, so every test gets its own scene; the
    /// stones-free test replaces it with another.
    /// </summary>
    private (GameObject dozer, GameObject terrain, GameObject blade, GameObject ripper) scene = Scene.Dozer();

    [Fact]
    public void BladeParticlesPlayInDWhenMovingOnTheTerrainAndTheTiltedBladeNarrowsAndShiftsTheEmitter()
    {
        BladeParticlesFXDescriptor fx = scene.blade.GetComponent<BladeParticlesFXDescriptor>();
        DriveInD(scene.blade);
        AssertEmitting(true, fx.stones, fx.stonesSmoke, fx.ambiental);
        AssertVector(new Vector3(0f, 0.5f, 1.5f), fx.stones.shape.position);
        Assert.Equal(4f, fx.stones.shape.scale.x, 3);

        // Rolling the blade 10 degrees about z moves the emitter from (0, 0.5, 1.5) to (0.8054,
        // 0.5868, 1.5) and narrows its width from 4 to 1.6946, both seen after one more frame.
        scene.blade.transform.localEulerAngles = new Vector3(0f, 0f, 10f);
        Scene.Frame(scene.dozer, 0.02f);
        AssertVector(new Vector3(0.8054f, 0.5868f, 1.5f), fx.stones.shape.position);
        Assert.Equal(1.6946f, fx.stones.shape.scale.x, 3);
    }

    [Fact]
    public void BladeParticlesStopOutOfD()
    {
        BladeParticlesFXDescriptor fx = scene.blade.GetComponent<BladeParticlesFXDescriptor>();
        DriveInD(scene.blade);
        // Switching D to N while the body keeps its velocity is enough to stop all three systems.
        scene.dozer.GetComponent<Gearbox>().SetAutomaticMode(GearboxAutomaticGear.N);
        Scene.Frame(scene.dozer, 0.02f);
        AssertEmitting(false, fx.stones, fx.stonesSmoke, fx.ambiental);
    }

    [Fact]
    public void RipperParticlesPlayAndTheEmitterFollowsTheDepth()
    {
        RipperParticlesFXDescriptor fx = scene.ripper.GetComponent<RipperParticlesFXDescriptor>();
        DriveInD(scene.ripper);
        AssertEmitting(true, fx.stones, fx.stonesSmoke, fx.ambiental);
        Assert.Equal(0.5f, fx.stones.shape.position.y, 3);

        // Lowering the ripper to y -0.45 moves the emitter from 0.5 down to 0.25 after the next
        // frame.
        scene.ripper.transform.localPosition = new Vector3(0f, -0.45f, -3f);
        Scene.Frame(scene.dozer, 0.02f);
        Assert.Equal(0.25f, fx.stones.shape.position.y, 3);
    }

    [Fact]
    public void WithoutStonesSystemsSmokeAndAmbientStillPlay()
    {
        scene = Scene.Dozer(stones: false);
        // The ripper is put in contact here because DriveInD only collides the blade, so both
        // tools' smoke and ambient systems can be checked.
        Scene.Collide("OnCollisionEnter", scene.ripper, scene.terrain);
        DriveInD(scene.blade);
        BladeParticlesFXDescriptor blade = scene.blade.GetComponent<BladeParticlesFXDescriptor>();
        RipperParticlesFXDescriptor ripper = scene.ripper.GetComponent<RipperParticlesFXDescriptor>();
        AssertEmitting(true, blade.stonesSmoke, blade.ambiental, ripper.stonesSmoke, ripper.ambiental);
    }

    private void DriveInD(GameObject tool)
    {
        // Contact is registered before the gear and velocity are set and the frame runs, so that
        // frame already sees the tool on the terrain.
        Scene.Collide("OnCollisionEnter", tool, scene.terrain);
        scene.dozer.GetComponent<Gearbox>().SetAutomaticMode(GearboxAutomaticGear.D);
        scene.dozer.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 2f);
        Scene.Frame(scene.dozer, 0.02f);
    }

    /// <summary>
    /// Assert.All checks every system passed; an empty list would pass.
    /// </summary>
    private static void AssertEmitting(bool emitting, params ParticleSystem[] systems) =>
        Assert.All(systems, system => Assert.Equal(emitting, system.isEmitting));

    private static void AssertVector(Vector3 expected, Vector3 actual)
    {
        // Each component is compared to 3 decimal places, so 0.80541 matches 0.8054.
        Assert.Equal(expected.x, actual.x, 3);
        Assert.Equal(expected.y, actual.y, 3);
        Assert.Equal(expected.z, actual.z, 3);
    }
}
