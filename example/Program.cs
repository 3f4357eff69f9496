// The start: plays the engine's part for the simulator's scripts, job by job, through the scenes in
// Scene.cs, and prints what came back. The first argument, if any, is the wheel settings file to load.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using SimuZen.Vehicles;
using UnityEngine;
using VehicleDynamics;
using VehicleDynamics.ComponentBasedModel;
using VehicleDynamics.Iteration;
using VehiclePhysics;

public static class Program
{
    /// <summary>
    /// Runs the jobs in a fixed order, and each job builds new objects through Scene. The wheel job
    /// uses the first argument as the settings path, or else SimucubeSettings.json in
    /// AppContext.BaseDirectory.
    /// </summary>
    public static void Main(string[] args)
    {
        VehicleSizeGizmos();
        CargoScalesRetarderAndGrip();
        Crane();
        Forklift();
        WheelSettings(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "SimucubeSettings.json"));
        DozerParticles();
    }

    private static void VehicleSizeGizmos()
    {
        Console.WriteLine("== 1. Vehicle size gizmos (vehicle at (10, 0, 5) turned 90 degrees; Default layer) ==");
        GameObject car = Scene.Car();
        Console.WriteLine("OnDrawGizmos before OnEnable:");
        // SendMessage calls OnDrawGizmos by name on every component of the car. Calling it before
        // OnEnable shows what the components draw before their enable step has run.
        car.SendMessage("OnDrawGizmos");
        car.SendMessage("OnEnable");
        Console.WriteLine("OnDrawGizmos after OnEnable:");
        car.SendMessage("OnDrawGizmos");
    }

    private static void CargoScalesRetarderAndGrip()
    {
        Console.WriteLine("\n== 2. Cargo scales retarder and grip (base torques 1000 and 1500 N m, friction 0.65 when full) ==");
        // The payload is 20000 kg and instructor mode is off. Each Load assignment in the loop
        // raises CargoManager.OnLoadChanged before the print, so the three lines show empty, half
        // and full cargo.
        GameObject truck = Scene.Truck(false, 20000f);
        CargoManager cargo = truck.GetComponentInChildren<CargoManager>();
        foreach (float load in new[] { 0f, 10000f, 20000f })
        {
            cargo.Load = load;
            PrintRetarder(truck, $"load {load} of {cargo.Payload} kg");
        }
        // The cargo object receives OnDestroy while it stays in the scene. The Load setter still
        // raises OnLoadChanged, so the print shows what the listeners do after their teardown.
        cargo.gameObject.SendMessage("OnDestroy");
        cargo.Load = 0f;
        PrintRetarder(truck, "after OnDestroy, load 0 kg");

        GameObject instructorTruck = Scene.Truck(true, 20000f);
        instructorTruck.GetComponentInChildren<CargoManager>().Load = 10000f;
        PrintRetarder(instructorTruck, "instructor mode, load 10000 kg");

        // FillLevel is load / payload, so here it is 10000 / 0, which in float is positive
        // infinity; the line shows what the retarder and friction make of that.
        GameObject emptyTruck = Scene.Truck(false, 0f);
        emptyTruck.GetComponentInChildren<CargoManager>().Load = 10000f;
        PrintRetarder(emptyTruck, "payload 0, load 10000 kg");
    }

    /// <summary>
    /// Reads the first IRetarder and VehicleBase under the truck. The friction line lists every
    /// entry of tireFrictionMultiplier, which holds six entries that Scene.Truck set to 1.
    /// </summary>
    private static void PrintRetarder(GameObject truck, string state)
    {
        IRetarder retarder = truck.GetComponentInChildren<IRetarder>();
        float[] wheels = truck.GetComponentInChildren<VehicleBase>().tireFrictionMultiplier;
        Console.WriteLine($"{state}: retarder max {retarder.MaxTorque:0.#}, peak {retarder.PeakTorque:0.#}; wheel friction {string.Join(" ", wheels.Select(f => f.ToString("0.###")))}");
    }

    private static void Crane()
    {
        GameObject crane = Scene.Crane();
        CraneController controller = crane.GetComponentInChildren<CraneController>();
        CraneDescriptor descriptor = controller.craneDescriptor;

        Console.WriteLine("\n== 3. Crane lift (limits -10 and 30 degrees, 5 a step) ==");
        Console.WriteLine($"after Start: elbow {Signed(descriptor.Elbow.localEulerAngles.x)}");
        foreach (float input in new[] { 1f, -1f })
        {
            // Select is lazy, so string.Join drives the ten UpdateCraneLift calls in order, each
            // followed by a read of the elbow angle. The -1 run starts from the angle where the +1
            // run stopped.
            string angles = string.Join(" ", Enumerable.Range(0, 10).Select(_ =>
            {
                controller.UpdateCraneLift(input);
                return Signed(descriptor.Elbow.localEulerAngles.x);
            }));
            Console.WriteLine($"input {input}: elbow {angles}");
        }

        Console.WriteLine("\n== 4. Crane beams and cable length (beams z 0 to -2, 0.5 a frame; cable 5 to 11 m) ==");
        foreach (float input in new[] { 1f, -1f })
        {
            // Sixteen frames for each input. Each frame calls UpdateBeams and then one 0.02 s
            // Scene.Frame, which sets Time.deltaTime and broadcasts Update, before the values are
            // read.
            for (int frame = 0; frame < 16; frame++)
            {
                controller.UpdateBeams(input);
                Scene.Frame(crane, 0.02f);
                string beams = string.Join(" ", descriptor.Beams.Select(beam => Format(beam.localPosition.z)));
                // These are private fields read through Scene.Get, which searches only non-public
                // instance fields. A name that is not found leaves GetField null, and the read
                // then throws.
                string fractions = string.Join(" ", Scene.Get<float[]>(controller, "relativeDistanceBeam").Select(Format));
                Console.WriteLine($"input {input}: beams z {beams}, fractions {fractions}, exposed {Scene.Get<float>(controller, "distanceExposed"):0.00} m, total {Scene.Get<float>(controller, "totalDistance"):0.00} m");
            }
        }

        Console.WriteLine("\n== 5. Crane body rotation (2 degrees a frame at full input, 0.25 s frames) ==");
        foreach (bool brake in new[] { false, true })
        {
            Scene.Set(controller, ("brake", brake));
            // Three frames at full input and then six at zero show how the body moves after the
            // input stops, first with the brake off and then on. Scene.Frame runs first, so
            // Time.deltaTime is already 0.25 when UpdateCraneRotation is called.
            string angles = string.Join(" ", new[] { 1f, 1f, 1f, 0f, 0f, 0f, 0f, 0f, 0f }.Select(input =>
            {
                Scene.Frame(crane, 0.25f);
                controller.UpdateCraneRotation(input);
                return $"{input}:{Format(descriptor.Body.localEulerAngles.y)}";
            }));
            Console.WriteLine($"brake {(brake ? "on" : "off")}, input:body angle {angles}");
        }

        Console.WriteLine("\n== 6. Hook load damping (default angular drags 0.5 and 0.2) ==");
        // The container is a new 300 kg Rigidbody on an unparented object. The hook's drags are
        // printed after CargoAdded and again after CargoReleased.
        Rigidbody container = new GameObject("Container").AddComponent<Rigidbody>();
        container.mass = 300f;
        controller.CargoAdded(container);
        Console.WriteLine($"300 kg added: hook {controller.hook.angularDrag}, hook rotation {controller.hook_point_Rotation.angularDrag}");
        controller.CargoReleased();
        Console.WriteLine($"released: hook {controller.hook.angularDrag}, hook rotation {controller.hook_point_Rotation.angularDrag}");
    }

    /// <summary>
    /// Maps the 0 to 360 readout of localEulerAngles to a signed angle: 350 becomes -10 and 30
    /// stays 30, while exactly 180 stays 180.
    /// </summary>
    private static string Signed(float angle) => Format(angle > 180f ? angle - 360f : angle);

    /// <summary>
    /// Adding 0f turns the negative zero that MathF.Round gives for, say, -0.001 into +0, so the
    /// output is 0.00 and not -0.00. The invariant culture keeps '.' as the decimal mark.
    /// </summary>
    private static string Format(float value) => (MathF.Round(value, 2) + 0f).ToString("0.00", CultureInfo.InvariantCulture);

    private static void Forklift()
    {
        Console.WriteLine("\n== 7-8. Fork and pallet, fork and obstacles ==");
        var (forks, pallet, floor, shelfBoard, crate, events) = Scene.Forklift();
        // Clearing the list first makes each line show only the events of that one collision.
        // Collide sends the message to both objects it is given, and only to those.
        void Step(string what, string message, GameObject a, GameObject b)
        {
            events.Clear();
            Scene.Collide(message, a, b);
            Console.WriteLine($"{what}: {(events.Count == 0 ? "no event" : string.Join(", ", events))}");
        }
        Step("pallet onto the forks", "OnCollisionEnter", forks, pallet);
        // Only the pallet and the floor get these messages, not the forks. The floor's Ground tag
        // makes PalletController invoke its hit and no-hit delegates, so any event listed has to
        // come through them.
        Step("pallet hits the floor", "OnCollisionEnter", pallet, floor);
        Step("pallet leaves the floor", "OnCollisionExit", pallet, floor);
        Step("pallet hits the floor again", "OnCollisionEnter", pallet, floor);
        Step("pallet off the forks", "OnCollisionExit", forks, pallet);
        // The shelf board has no MultiTag of its own; Furniture is on its parent Shelf. The crate
        // has no MultiTag at all.
        Step("forks hit the shelf board", "OnCollisionEnter", forks, shelfBoard);
        Step("forks leave the shelf board", "OnCollisionExit", forks, shelfBoard);
        Step("forks hit the untagged crate", "OnCollisionEnter", forks, crate);
        Step("forks leave the untagged crate", "OnCollisionExit", forks, crate);
    }

    private static void WheelSettings(string file)
    {
        Console.WriteLine($"\n== 9. Wheel force-feedback settings from {file} ==");
        JALTALOR_VPWheelDeviceInput device = new GameObject("WheelDevice").AddComponent<JALTALOR_VPWheelDeviceInput>();
        // Only IOException and the exceptions derived from it, such as FileNotFoundException, are
        // caught here; they print the type and message and skip the dump.
        try
        {
            SimucubeFileSettingsUtils.LoadFromJSON(file, device);
        }
        catch (IOException e)
        {
            Console.WriteLine($"{e.GetType().Name}: {e.Message}");
            return;
        }
        // DeclaredOnly limits the dump to public instance fields declared on
        // JALTALOR_VPWheelDeviceInput itself. The invariant culture keeps decimals written with
        // '.'.
        foreach (FieldInfo field in typeof(JALTALOR_VPWheelDeviceInput).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
        {
            Console.WriteLine($"{field.Name} = {Convert.ToString(field.GetValue(device), CultureInfo.InvariantCulture)}");
        }
    }

    private static void DozerParticles()
    {
        Console.WriteLine("\n== 10-11. Blade and ripper particles (stones shape authored at (0, 0, 1.5), 4 m wide) ==");
        var (dozer, terrain, blade, ripper) = Scene.Dozer();
        Gearbox gearbox = dozer.GetComponent<Gearbox>();
        BladeParticlesFXDescriptor bladeFx = blade.GetComponent<BladeParticlesFXDescriptor>();
        RipperParticlesFXDescriptor ripperFx = ripper.GetComponent<RipperParticlesFXDescriptor>();
        // One 0.02 s Update broadcast over the dozer, then the on/off state of each tool's systems
        // and the stones shape each tool currently has.
        void Frame(string what)
        {
            Scene.Frame(dozer, 0.02f);
            Console.WriteLine($"{what}:\n  blade stones/smoke/ambient {Emitting(bladeFx.stones, bladeFx.stonesSmoke, bladeFx.ambiental)}, stones shape at {bladeFx.stones.shape.position} scale {bladeFx.stones.shape.scale}" +
                $"\n  ripper stones/smoke/ambient {Emitting(ripperFx.stones, ripperFx.stonesSmoke, ripperFx.ambiental)}, stones shape at {ripperFx.stones.shape.position}");
        }

        // Through this message the terrain's AGXCollisionWithTerrain adds the Bucket-tagged blade
        // to its list and sets inContact.
        Scene.Collide("OnCollisionEnter", blade, terrain);
        gearbox.SetAutomaticMode(GearboxAutomaticGear.N);
        Frame("blade on the terrain, N, 0 km/h");
        gearbox.SetAutomaticMode(GearboxAutomaticGear.D);
        Frame("D, 0 km/h");
        // At 2 m/s along z, SensorControllerComponent reports 2 × 3.6 = 7.2 km/h.
        dozer.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 2f);
        Frame("D, 7.2 km/h");
        blade.transform.localPosition = new Vector3(0f, 0.25f, 3f);
        blade.transform.localEulerAngles = new Vector3(0f, 0f, 10f);
        Frame("blade raised 0.25 m and tilted 10 degrees");
        // After this exit the terrain's list is empty and inContact is false until the ripper's
        // enter sets it again; ListHasTag("Bucket") stays false from now on.
        Scene.Collide("OnCollisionExit", blade, terrain);
        Scene.Collide("OnCollisionEnter", ripper, terrain);
        Frame("blade off the terrain, ripper in it 0.3 m deep");
        // Only the depth changes, from -0.3 to -0.45; both lie inside the ripper's -0.6 to 0
        // range.
        ripper.transform.localPosition = new Vector3(0f, -0.45f, -3f);
        Frame("ripper 0.45 m deep");
        gearbox.SetAutomaticMode(GearboxAutomaticGear.N);
        Frame("N");
    }

    /// <summary>
    /// Gives one on/off per system, joined by '/' in the order passed, which is
    /// stones/smoke/ambient.
    /// </summary>
    private static string Emitting(params ParticleSystem[] systems) => string.Join("/", systems.Select(system => system.isEmitting ? "on" : "off"));
}
