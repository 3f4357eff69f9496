// The scenes of the start: each job's objects with the values a scene would hold, joined as the
// engine and the project's installer would join them. The tests build the same scenes.
using System.Collections.Generic;
using System.Reflection;
using SimuZen.SimulatorModes;
using SimuZen.Vehicles;
using UnityEngine;
using UnityStandardAssets.Utility;
using VehicleDynamics;
using VehicleDynamics.ComponentBasedModel;
using VehicleDynamics.ComponentBasedModel.Sensor;
using VehicleDynamics.Iteration;
using VehiclePhysics;
using Zenject;

public static class Scene
{
    /// <summary>Job 1: a vehicle moved and turned away from the origin, with two box colliders on
    /// the Default layer and a larger trigger on another layer.</summary>
    public static GameObject Car()
    {
        GameObject car = Create("Car", null, new Vector3(10f, 0f, 5f));
        car.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
        car.AddComponent<VehicleBase>();
        Box(Create("Body", car), new Vector3(0f, 1f, 0f), new Vector3(2f, 2f, 4f));
        Box(Create("Cabin", car, new Vector3(0f, 0f, 1f)), new Vector3(0f, 2.5f, 0.5f), new Vector3(2f, 1f, 1f));
        GameObject trigger = Create("ProximityTrigger", car);
        trigger.layer = LayerMask.NameToLayer("Ignore Raycast");
        Box(trigger, Vector3.zero, new Vector3(6f, 1f, 10f));
        car.AddComponent<VehicleSizeTest>();
        return car;
    }

    /// <summary>Job 2: the main vehicle with a retarder (1000 and 1500 N m), six wheels and a cargo
    /// of the given payload in its dynamics or beside them, injected; the vehicles are then said to
    /// be ready.</summary>
    public static GameObject Truck(bool instructorMode, float payload, bool cargoInDynamics = true)
    {
        VehicleService vehicles = new VehicleService();
        DiContainer container = new DiContainer();
        container.BindInstance<IVehicleService>(vehicles);
        container.BindInstance<ISimulatorModes>(new SimulatorModesService(instructorMode));

        GameObject truck = Create("Truck");
        GameObject dynamics = Create("Dynamics", truck);
        dynamics.AddComponent<VehicleBase>().tireFrictionMultiplier = new[] { 1f, 1f, 1f, 1f, 1f, 1f };
        ComponentBasedVehicle vehicle = dynamics.AddComponent<ComponentBasedVehicle>();
        Set(dynamics.AddComponent<Retarder>(), ("maxTorque", 1000f), ("peakTorque", 1500f));
        GameObject cargo = Create("Cargo", cargoInDynamics ? dynamics : truck);
        Set(cargo.AddComponent<CargoManager>(), ("payload", payload));
        cargo.AddComponent<CargoAndRetarder>();
        UserVehicle user = Set(truck.AddComponent<UserVehicle>(), ("dynamics", vehicle), ("model3D", Create("Model", truck)));

        container.InjectGameObject(truck);
        vehicles.AddVehicle(user);
        vehicles.SetVehiclesReady();
        return truck;
    }

    /// <summary>Jobs 3 to 6: a crane whose model has a body, an elbow and three nested beams,
    /// injected and started.</summary>
    public static GameObject Crane()
    {
        VehicleService vehicles = new VehicleService();
        DiContainer container = new DiContainer();
        container.BindInstance<IVehicleService>(vehicles);

        GameObject crane = Create("Crane");
        GameObject model = Create("Model", crane);
        CraneDescriptor descriptor = model.AddComponent<CraneDescriptor>();
        descriptor.MainRB = model.AddComponent<Rigidbody>();
        descriptor.Body = Create("Body", model).transform;
        descriptor.Elbow = Create("Elbow", descriptor.Body.gameObject).transform;
        descriptor.Beams = new Transform[3];
        for (int i = 0; i < descriptor.Beams.Length; i++)
        {
            descriptor.Beams[i] = Create($"Beam{i}", (i == 0 ? descriptor.Elbow : descriptor.Beams[i - 1]).gameObject).transform;
        }

        GameObject dynamics = Create("Dynamics", crane);
        ComponentBasedVehicle vehicle = dynamics.AddComponent<ComponentBasedVehicle>();
        CraneController controller = Set(dynamics.AddComponent<CraneController>(),
            ("maxElbowRotation", 30f), ("minElbowRotation", -10f), ("elbowRotationAcceleration", 5f),
            ("minBeamPosition", 0f), ("maxBeamPosition", -2f), ("beamAcceleration", 0.5f),
            ("minLength", 5f), ("maxLength", 11f), ("craneRotationAcceleration", 2f),
            ("defaultAngularDragHook", 0.5f), ("defaultAngularDragHookRotation", 0.2f));
        controller.hook = Create("Hook", crane).AddComponent<Rigidbody>();
        controller.hook_point_Rotation = Create("HookRotation", crane).AddComponent<Rigidbody>();
        controller.hook.angularDrag = 0.5f;
        controller.hook_point_Rotation.angularDrag = 0.2f;
        UserVehicle user = Set(crane.AddComponent<UserVehicle>(), ("dynamics", vehicle), ("model3D", model));

        container.InjectGameObject(crane);
        vehicles.AddVehicle(user);
        crane.BroadcastMessage("Start");
        return crane;
    }

    /// <summary>Jobs 7 and 8: forks, a pallet, a floor, a shelf board whose parent is furniture and
    /// an untagged crate; every event the forks raise is written to the list.</summary>
    public static (GameObject forks, GameObject pallet, GameObject floor, GameObject shelfBoard, GameObject crate, List<string> events) Forklift()
    {
        DiContainer container = new DiContainer();
        container.BindInstance<IVehicleService>(new VehicleService());

        GameObject forks = Create("Forks");
        forks.AddComponent<BoxCollider>();
        ForkPalletController controller = forks.AddComponent<ForkPalletController>();
        GameObject pallet = Create("Pallet");
        pallet.AddComponent<BoxCollider>();
        pallet.AddComponent<PalletController>();
        GameObject floor = Create("Floor");
        floor.AddComponent<BoxCollider>();
        floor.AddComponent<MultiTag>().Tags = new[] { Tags.Ground };
        GameObject shelf = Create("Shelf");
        shelf.AddComponent<MultiTag>().Tags = new[] { Tags.Furniture };
        GameObject shelfBoard = Create("ShelfBoard", shelf);
        shelfBoard.AddComponent<BoxCollider>();
        GameObject crate = Create("Crate");
        crate.AddComponent<BoxCollider>();
        container.InjectGameObject(forks);

        List<string> events = new List<string>();
        controller.OnPalletIn += palletObject => events.Add($"OnPalletIn({palletObject.name})");
        controller.OnPalletOut += () => events.Add("OnPalletOut");
        controller.OnDamagedLoad += () => events.Add("OnDamagedLoad");
        controller.OnStopMovement += (other, normal) => events.Add($"OnStopMovement({other.name}, {normal})");
        return (forks, pallet, floor, shelfBoard, crate, events);
    }

    /// <summary>Jobs 10 and 11: a dozer whose blade (tagged Bucket) sits at ground level 3 m ahead
    /// and whose ripper (tagged Ripper) is 0.3 m deep behind, beside a terrain; started in P. Without
    /// stones, the tools' stones systems are left unassigned.</summary>
    public static (GameObject dozer, GameObject terrain, GameObject blade, GameObject ripper) Dozer(bool stones = true)
    {
        GameObject dozer = Create("Dozer");
        dozer.AddComponent<Rigidbody>();
        dozer.AddComponent<ComponentBasedVehicle>();
        dozer.AddComponent<Gearbox>();
        SensorControllerComponent sensor = dozer.AddComponent<SensorControllerComponent>();
        Transform groundLevel = Create("GroundLevel", dozer).transform;
        GameObject terrain = Create("Terrain");
        terrain.AddComponent<BoxCollider>();
        AGXCollisionWithTerrain terrainContact = terrain.AddComponent<AGXCollisionWithTerrain>();

        GameObject blade = Create("Blade", dozer, new Vector3(0f, 0f, 3f));
        blade.tag = "Bucket";
        blade.AddComponent<BoxCollider>();
        BladeParticlesFXDescriptor bladeFx = blade.AddComponent<BladeParticlesFXDescriptor>();
        (bladeFx.stones, bladeFx.stonesSmoke, bladeFx.ambiental) = ParticleSystems(blade, stones);
        bladeFx.groundLevelReference = groundLevel;
        bladeFx.leftCornerTransform = Create("LeftCorner", blade, new Vector3(-2f, 0f, 0f)).transform;
        bladeFx.rightCornerTransform = Create("RightCorner", blade, new Vector3(2f, 0f, 0f)).transform;
        Set(bladeFx, ("minRelativeHeight", -0.5f), ("maxRelativeHeight", 0.5f), ("minShapeY", 0f), ("maxShapeY", 1f),
            ("minTilt", 0.05f), ("minScaleX", 1f), ("scaleReductionFactor", 2f), ("maxOffsetX", 1.5f),
            ("minOffsetX", 0.5f), ("offsetFactor", 2f), ("tiltHeightFactor", 0.5f));
        Set(dozer.AddComponent<BladeParticlesFXComponent>(), ("collisionWithTerrain", terrainContact), ("sensorControllerComponent", sensor), ("descriptor", bladeFx));

        GameObject ripper = Create("Ripper", dozer, new Vector3(0f, -0.3f, -3f));
        ripper.tag = "Ripper";
        ripper.AddComponent<BoxCollider>();
        RipperParticlesFXDescriptor ripperFx = ripper.AddComponent<RipperParticlesFXDescriptor>();
        (ripperFx.stones, ripperFx.stonesSmoke, ripperFx.ambiental) = ParticleSystems(ripper, stones);
        ripperFx.referenceObject = groundLevel;
        Set(ripperFx, ("minRelativeHeight", -0.6f), ("maxRelativeHeight", 0f), ("minShapePositionY", 0f), ("maxShapePositionY", 1f));
        Set(dozer.AddComponent<RipperParticlesFXComponent>(), ("collisionWithTerrain", terrainContact), ("sensorControllerComponent", sensor), ("descriptor", ripperFx));

        dozer.BroadcastMessage("Start");
        return (dozer, terrain, blade, ripper);
    }

    /// <summary>One engine frame: sets the frame time and sends Update to everything below the root.</summary>
    public static void Frame(GameObject root, float deltaTime)
    {
        Time.deltaTime = deltaTime;
        root.BroadcastMessage("Update");
    }

    /// <summary>Sends both bodies the message that a physics step sends when they start or stop touching.</summary>
    public static void Collide(string message, GameObject a, GameObject b)
    {
        ContactPoint[] contacts = message == "OnCollisionEnter" ? new[] { new ContactPoint(Vector3.forward) } : new ContactPoint[0];
        a.SendMessage(message, new Collision(b.GetComponent<Collider>(), contacts));
        b.SendMessage(message, new Collision(a.GetComponent<Collider>(), contacts));
    }

    /// <summary>Sets serialized fields, private ones included, as the engine's deserializer does.</summary>
    public static T Set<T>(T target, params (string name, object value)[] fields)
    {
        foreach ((string name, object value) in fields)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }
        return target;
    }

    /// <summary>Reads a serialized field, as the inspector shows it.</summary>
    public static T Get<T>(object target, string name) =>
        (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

    private static GameObject Create(string name, GameObject parent = null, Vector3 localPosition = default)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent?.transform);
        gameObject.transform.localPosition = localPosition;
        return gameObject;
    }

    private static void Box(GameObject gameObject, Vector3 center, Vector3 size)
    {
        BoxCollider box = gameObject.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
    }

    /// <summary>A tool's stones, smoke and ambient particle systems.</summary>
    private static (ParticleSystem, ParticleSystem, ParticleSystem) ParticleSystems(GameObject tool, bool stones) =>
        (stones ? Particles($"{tool.name}Stones", tool) : null, Particles($"{tool.name}Smoke", tool), Particles($"{tool.name}Ambient", tool));

    /// <summary>A particle system whose shape is authored at z 1.5 and 4 m wide.</summary>
    private static ParticleSystem Particles(string name, GameObject parent)
    {
        ParticleSystem system = Create(name, parent).AddComponent<ParticleSystem>();
        ParticleSystem.ShapeModule shape = system.shape;
        shape.position = new Vector3(0f, 0f, 1.5f);
        shape.scale = new Vector3(4f, 1f, 1f);
        return system;
    }
}
