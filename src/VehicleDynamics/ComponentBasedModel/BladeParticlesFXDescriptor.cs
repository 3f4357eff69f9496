using UnityEngine;

namespace VehicleDynamics.ComponentBasedModel
{
    /// <summary>
    /// Sits on the blade: its particle systems, the reference points and the tuning that
    /// BladeParticlesFXComponent shapes the stones emitter with.
    /// </summary>
    public class BladeParticlesFXDescriptor : MonoBehaviour
    {
        public ParticleSystem stones;
        public ParticleSystem stonesSmoke;
        public ParticleSystem ambiental;

        public Transform groundLevelReference;
        public Transform leftCornerTransform;
        public Transform rightCornerTransform;

        public float minRelativeHeight;
        public float maxRelativeHeight;
        public float minShapeY;
        public float maxShapeY;

        public float minTilt;
        public float minScaleX;
        public float scaleReductionFactor;
        public float maxOffsetX;
        public float minOffsetX;
        public float offsetFactor;
        public float tiltHeightFactor;
    }
}
