using UnityEngine;
using VehicleDynamics.Iteration;
using Xunit;

public class CraneControllerTests
{
    private readonly GameObject crane = Scene.Crane();
    private CraneController Controller => crane.GetComponentInChildren<CraneController>();
    private CraneDescriptor Descriptor => Controller.craneDescriptor;

    [Fact]
    public void LiftStartsNearZeroAndStopsPastEachLimit()
    {
        Assert.Equal(0.1f, Descriptor.Elbow.localEulerAngles.x, 3);
        Repeat(10, () => Controller.UpdateCraneLift(1f));
        Assert.Equal(30.1f, Descriptor.Elbow.localEulerAngles.x, 3);
        Repeat(10, () => Controller.UpdateCraneLift(-1f));
        Assert.Equal(360f - 14.9f, Descriptor.Elbow.localEulerAngles.x, 3);
    }

    [Fact]
    public void DefaultLiftLimitsLetTheElbowDownThenStopItAtEach()
    {
        CraneController defaults = new GameObject("Defaults").AddComponent<CraneController>();
        Scene.Set(Controller, ("maxElbowRotation", Scene.Get<float>(defaults, "maxElbowRotation")), ("minElbowRotation", Scene.Get<float>(defaults, "minElbowRotation")));
        Repeat(20, () => Controller.UpdateCraneLift(-1f));
        Assert.Equal(360f - 94.9f, Descriptor.Elbow.localEulerAngles.x, 3);
        Repeat(20, () => Controller.UpdateCraneLift(1f));
        Assert.Equal(360f - 19.9f, Descriptor.Elbow.localEulerAngles.x, 3);
    }

    [Fact]
    public void BeamsExtendOneAtATimeAndRetractInReverseWithTheCableLength()
    {
        Repeat(5, () => Beams(1f));
        Assert.Equal(new[] { -2f, 0f, 0f }, BeamPositions());
        Assert.Equal(7f, Scene.Get<float>(Controller, "distanceExposed"), 3);

        Repeat(10, () => Beams(1f));
        Assert.Equal(new[] { -2f, -2f, -2f }, BeamPositions());
        Assert.Equal(11f, Scene.Get<float>(Controller, "totalDistance"), 3);

        Repeat(5, () => Beams(-1f));
        Assert.Equal(new[] { -2f, -2f, 0f }, BeamPositions());
        Repeat(10, () => Beams(-1f));
        Assert.Equal(5f, Scene.Get<float>(Controller, "totalDistance"), 3);
    }

    [Fact]
    public void BodyCoastsAfterReleaseWithTheBrakeOffThenStops()
    {
        Rotate(1f, 1f, 1f);
        Assert.Equal(6f, Descriptor.Body.localEulerAngles.y, 3);
        Rotate(0f, 0f, 0f, 0f);
        Assert.Equal(6f + 1.95f + 1.9f + 1.85f + 1.8f, Descriptor.Body.localEulerAngles.y, 3);
        Rotate(0f, 0f);
        Assert.Equal(13.5f, Descriptor.Body.localEulerAngles.y, 3);
    }

    [Fact]
    public void BodyStopsAtOnceWithTheBrakeOn()
    {
        Scene.Set(Controller, ("brake", true));
        Rotate(1f, 1f, 1f, 0f, 0f);
        Assert.Equal(6f, Descriptor.Body.localEulerAngles.y, 3);
    }

    [Fact]
    public void CargoDampsTheHookByItsMassUntilReleased()
    {
        Rigidbody cargo = new GameObject("Container").AddComponent<Rigidbody>();
        cargo.mass = 300f;
        Controller.CargoAdded(cargo);
        Assert.Equal((300.5f, 300.2f), (Controller.hook.angularDrag, Controller.hook_point_Rotation.angularDrag));
        Controller.CargoReleased();
        Assert.Equal((0.5f, 0.2f), (Controller.hook.angularDrag, Controller.hook_point_Rotation.angularDrag));
    }

    private void Beams(float input)
    {
        Controller.UpdateBeams(input);
        Scene.Frame(crane, 0.02f);
    }

    private float[] BeamPositions() => System.Array.ConvertAll(Descriptor.Beams, beam => beam.localPosition.z);

    private void Rotate(params float[] inputs)
    {
        foreach (float input in inputs)
        {
            Scene.Frame(crane, 0.25f);
            Controller.UpdateCraneRotation(input);
        }
    }

    private static void Repeat(int times, System.Action action)
    {
        for (int i = 0; i < times; i++)
        {
            action();
        }
    }
}
