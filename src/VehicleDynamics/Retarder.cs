using UnityEngine;
using VehicleDynamics.ComponentBasedModel;

namespace VehicleDynamics
{
    public interface IRetarder
    {
        bool HasSettings { get; }
        float MaxTorque { get; set; }
        float PeakTorque { get; set; }
    }

    /// <summary>
    /// The retarder's torque settings; a retarder with no torque set has no settings.
    /// </summary>
    public class Retarder : BaseVehicleComponent, IRetarder
    {
        [SerializeField] private float maxTorque;
        [SerializeField] private float peakTorque;

        public bool HasSettings => maxTorque > 0f || peakTorque > 0f;

        public float MaxTorque { get => maxTorque; set => maxTorque = value; }

        public float PeakTorque { get => peakTorque; set => peakTorque = value; }
    }
}
