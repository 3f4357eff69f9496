using UnityEngine;
using VehiclePhysics;

namespace VehicleDynamics.ComponentBasedModel
{
    /// <summary>
    /// The vehicle's dynamics: starts the vehicle components below it, then updates them each frame.
    /// </summary>
    public class ComponentBasedVehicle : MonoBehaviour, IContainer
    {
        private BaseVehicleComponent[] components;

        public VehicleBase VehicleBase => GetComponentInParent<VehicleBase>();

        private void Start()
        {
            components = GetComponentsInChildren<BaseVehicleComponent>();
            // Every component gets its dependencies before any is initialized, and all are
            // initialized before any uses its dependencies.
            foreach (BaseVehicleComponent component in components)
            {
                component.InjectDependencies(this);
            }
            foreach (BaseVehicleComponent component in components)
            {
                component.Init();
            }
            foreach (BaseVehicleComponent component in components)
            {
                component.InitWithDependencies();
            }
        }

        private void Update()
        {
            foreach (BaseVehicleComponent component in components)
            {
                component.OnUpdate();
            }
        }

        public T GetVehicleComponent<T>() => GetComponentInChildren<T>();

        public T GetInteriorComponent<T>() => GetComponentInChildren<T>();
    }
}
