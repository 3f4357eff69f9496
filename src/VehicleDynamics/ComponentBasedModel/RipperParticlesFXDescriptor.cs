using UnityEngine;

namespace VehicleDynamics.ComponentBasedModel
{
    /// <summary>
    /// Sits on the ripper: its particle systems and the depth range that RipperParticlesFXComponent
    /// maps onto the stones emitter's height.
    /// </summary>
    public class RipperParticlesFXDescriptor : MonoBehaviour
    {
        public ParticleSystem stones;
        public ParticleSystem stonesSmoke;
        public ParticleSystem ambiental;

        public Transform referenceObject;
        public float minRelativeHeight;
        public float maxRelativeHeight;
        public float minShapePositionY;
        public float maxShapePositionY;
    }
}
