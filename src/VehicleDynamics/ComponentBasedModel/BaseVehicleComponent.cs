using UnityEngine;

namespace VehicleDynamics.ComponentBasedModel
{
    /// <summary>
    /// A part of a component-based vehicle. The vehicle calls InjectDependencies, Init and
    /// InitWithDependencies on Start, then OnUpdate every frame; each does nothing unless overridden.
    /// </summary>
    public class BaseVehicleComponent : MonoBehaviour
    {
        public virtual void InjectDependencies(IContainer container) { }

        public virtual void Init() { }

        public virtual void InitWithDependencies() { }

        public virtual void OnUpdate() { }
    }

    public interface IContainer
    {
        T GetVehicleComponent<T>();
    }
}
