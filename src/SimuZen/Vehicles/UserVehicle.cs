using UnityEngine;
using VehicleDynamics.ComponentBasedModel;

namespace SimuZen.Vehicles
{
    public interface IUserVehicle
    {
        ComponentBasedVehicle Dynamics { get; }
        GameObject Model3D { get; }
    }

    /// <summary>
    /// A vehicle of the simulation: its dynamics and its 3D model.
    /// </summary>
    public class UserVehicle : MonoBehaviour, IUserVehicle
    {
        [SerializeField] private ComponentBasedVehicle dynamics;
        [SerializeField] private GameObject model3D;

        public ComponentBasedVehicle Dynamics => dynamics;

        public GameObject Model3D => model3D;
    }
}
