// Stand-in for Vehicle Physics Pro, the engine add-on that simulates the vehicle: only the vehicle's
// per-wheel tire friction multipliers and the behaviour hook that finds its vehicle.
using UnityEngine;

namespace VehiclePhysics
{
    public class VehicleBase : MonoBehaviour
    {
        /// <summary>One tire friction multiplier per wheel.</summary>
        public float[] tireFrictionMultiplier = new float[0];
    }

    public class VehicleBehaviour : MonoBehaviour
    {
        public VehicleBase vehicle;

        private void OnEnable()
        {
            vehicle = GetComponentInParent<VehicleBase>();
            OnEnableVehicle();
        }

        public virtual void OnEnableVehicle() { }
    }

    public static class VPTireFrictionMultiplier
    {
        public static void SetFrictionMultiplierInAllWheels(VehicleBase vehicle, float multiplier) =>
            System.Array.Fill(vehicle.tireFrictionMultiplier, multiplier);
    }
}
