using UnityEngine;

namespace VehicleDynamics.Iteration
{
    public interface ICraneController
    {
        void UpdateCraneLift(float inputValue);
        void UpdateBeams(float inputValue);
        void UpdateCraneRotation(float inputValue);
        void CargoAdded(Rigidbody cargo);
        void CargoReleased();
    }
}
