/*
 * Scales the main vehicle's retarder torque and the wheel friction of every vehicle by the cargo
 * fill level. Setup waits for the vehicle service's ready callback and is skipped in instructor
 * mode or when the payload is zero. It picks a cargo source, caches the retarder's torques,
 * applies the scaling once and then again on each load change. OnDestroy removes the load
 * subscription only when setup finished.
 */
using SimuZen.SimulatorModes;
using SimuZen.Vehicles;
using UnityEngine;
using VehicleDynamics;
using VehiclePhysics;
using Zenject;

public class CargoAndRetarder : MonoBehaviour
{
    
    private ICargo cargo;
    private IRetarder retarder;

    /// <summary>
    /// Retarder torques as read at setup; UpdateRetarder always scales from these, so repeated load
    /// changes don't compound the multiplier.
    /// </summary>
    private float maxTorque;
    private float peakTorque;
    /// <summary>
    /// Wheel friction multiplier at full fill; at fill 0 the wheels get 1.
    /// </summary>
    public float friction = 0.65f;

    private IVehicleService vs;
    private ISimulatorModes simMode;

    private bool initialized = false;

    [Inject]
    private void Inject(IVehicleService vehicleService, ISimulatorModes simulatorModes)
    {
        vs = vehicleService;
        simMode = simulatorModes;
        vehicleService.SubscribeVehicleReady(OnVehicleReady);
    }

    private void OnVehicleReady()
    {
        if (simMode.IsInstructorMode())
        {
            return;
        }
        cargo = gameObject.GetComponent<CargoManager>();

        // An empty payload ends setup here, with no retarder or friction scaling and no load
        // subscription.
        if (cargo.Payload == 0f) return;

        // Find cargo, keeping the CargoManager above when no vehicle holds one.
        foreach (IUserVehicle vehicle in vs)
        {
            ICargo vehicleCargo = vehicle.Dynamics.GetInteriorComponent<ICargo>();
            if (vehicleCargo != null)
            {
                cargo = vehicleCargo;
                break;
            }
        }

        retarder = vs.MainVehicle.Dynamics.GetInteriorComponent<IRetarder>();
        if (retarder != null && retarder.HasSettings)
        {
            maxTorque = retarder.MaxTorque;
            peakTorque = retarder.PeakTorque;
        }

        cargo.OnLoadChanged += OnLoadChanged;
        UpdateRetarder();
        initialized = true;
    }

    private void OnLoadChanged()
    {
        UpdateRetarder();
    }

    private void UpdateRetarder()
    {
        if (cargo != null && retarder != null && retarder.HasSettings)
        {
            float fillLevel = cargo.FillLevel();
            // Maps fill 0..1 to 0.8..1.0; fill 0.5 gives 0.8 + 0.5 * 20 / 100 = 0.9, so a cached
            // max torque of 1000 becomes 900.
            float multiplier = 0.8f + fillLevel * 20f / 100f;
            retarder.MaxTorque = maxTorque * multiplier;
            retarder.PeakTorque = peakTorque * multiplier;
        }

        // Scales the wheels' friction with the cargo fill level.
        foreach (IUserVehicle vehicle in vs)
        {
            // Lerp clamps the fill to 0..1; with friction 0.65 and fill 0.5 the wheels get 0.825.
            float wheelsFriction = Mathf.Lerp(1f, friction, cargo.FillLevel());
            VPTireFrictionMultiplier.SetFrictionMultiplierInAllWheels(vehicle.Dynamics.VehicleBase, wheelsFriction);
        }
    }

    private void OnDestroy()
    {
        // Set only after the subscription at the end of OnVehicleReady, so a component that
        // returned early never unsubscribes.
        if (initialized)
        {
            cargo.OnLoadChanged -= OnLoadChanged;
        }
    }
}
