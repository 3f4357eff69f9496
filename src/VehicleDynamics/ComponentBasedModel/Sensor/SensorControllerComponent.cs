using UnityEngine;

namespace VehicleDynamics.ComponentBasedModel.Sensor
{
    /// <summary>
    /// Reads the vehicle's speed from its Rigidbody.
    /// </summary>
    public class SensorControllerComponent : BaseVehicleComponent
    {
        private Rigidbody vehicleRigidbody;

        public float SpeedInKmPerHour => vehicleRigidbody.velocity.magnitude * 3.6f;

        public override void Init()
        {
            vehicleRigidbody = GetComponentInParent<Rigidbody>();
        }
    }
}
