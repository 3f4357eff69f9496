/*
 * Plays stone, smoke and ambient particle systems while the blade digs. Digging means terrain
 * contact with the "Bucket" tag, the automatic gearbox in D and a speed above 0.1 km/h; otherwise
 * all three systems stop. While playing, the stones emitter is moved and resized from the blade's
 * height above a ground reference and from its sideways tilt. Init caches the emitter's original
 * shape and InjectDependencies supplies the gearbox; OnUpdate does nothing until Init has run.
 */
using UnityEngine;

namespace VehicleDynamics.ComponentBasedModel
{
    public class BladeParticlesFXComponent : BaseVehicleComponent
    {
        [SerializeField] private AGXCollisionWithTerrain collisionWithTerrain;
        [SerializeField] private Sensor.SensorControllerComponent sensorControllerComponent;

        private bool IsPlayingParticles;
        [SerializeField] private BladeParticlesFXDescriptor descriptor;
        /// <summary>
        /// Original emitter width from Init; the near-level case restores it and the tilted case
        /// scales toward half of it.
        /// </summary>
        private float maxScaleX;
        private float forwardScaleY;
        private float forwardPositionZ;

        /// <summary>
        /// Unity's shape module is a struct view onto the particle system, so writes to this cached
        /// copy still change the emitter.
        /// </summary>
        private ParticleSystem.ShapeModule stonesShape;
        private Vector3 stonesShapePosition;
        private Transform descriptorTransform;

        private IGearbox gearBox;

        public override void Init()
        {
            // A descriptor without a stones system has no emitter shape to cache or adjust.
            if (descriptor.stones)
            {
                stonesShape = descriptor.stones.shape;
                stonesShapePosition = stonesShape.position;
                maxScaleX = stonesShape.scale.x;
                descriptorTransform = descriptor.transform;
                forwardPositionZ = stonesShape.position.z;
                forwardScaleY = stonesShape.scale.y;
            }
            init = true;
        }

        public override void InjectDependencies(IContainer container)
        {
            gearBox = container.GetVehicleComponent<IGearbox>();
        }

        /// <summary>
        /// Set by Init even without a stones system, so OnUpdate still toggles the smoke and
        /// ambient effects.
        /// </summary>
        private bool init = false;
        public override void OnUpdate()
        {
            if (!init)
            {
                return;
            }

            // All three conditions must hold each frame; losing any one stops every system on the
            // next update.
            bool isTouchingGround = collisionWithTerrain.ListHasTag("Bucket") && collisionWithTerrain.inContact;
            bool isInForwardGear = gearBox.GetAutomaticMode() == GearboxAutomaticGear.D;
            IsPlayingParticles = isTouchingGround && isInForwardGear && sensorControllerComponent.SpeedInKmPerHour > 0.1f;

            if (IsPlayingParticles)
            {
                PlayParticles();
            } else
            {
                StopParticles();
            }
        }

        private void PlayParticles()
        {
            if (descriptor.stones)
            {
                AdjustStonesParticlesShape();
            }

            // Play runs only when the system is not already emitting, so repeated frames don't
            // restart the effect.
            if (descriptor.stones && !descriptor.stones.isEmitting)
            {
                descriptor.stones.Play();
            }

            if (descriptor.stonesSmoke && !descriptor.stonesSmoke.isEmitting)
            {
                descriptor.stonesSmoke.Play();
            }

            if (descriptor.ambiental && !descriptor.ambiental.isEmitting)
            {
                descriptor.ambiental.Play();
            }
        }
        private void StopParticles()
        {
            if (descriptor.stones && descriptor.stones.isEmitting)
            {
                descriptor.stones.Stop();
            }

            if (descriptor.stonesSmoke && descriptor.stonesSmoke.isEmitting)
            {
                descriptor.stonesSmoke.Stop();
            }

            if (descriptor.ambiental && descriptor.ambiental.isEmitting)
            {
                descriptor.ambiental.Stop();
            }
        }
        private void AdjustStonesParticlesShape()
        {
            float relativeHeight = descriptorTransform.position.y - descriptor.groundLevelReference.position.y;
            // InverseLerp clamps to 0..1; with heights 0..1 and shape Y 0..2, a blade 0.25 above
            // the reference gives Y 0.5.
            float mappedShapeY = Mathf.InverseLerp(descriptor.minRelativeHeight, descriptor.maxRelativeHeight, relativeHeight);
            mappedShapeY = Mathf.Lerp(descriptor.minShapeY, descriptor.maxShapeY, mappedShapeY);

            bool leftLowerThanGround = descriptor.leftCornerTransform.position.y < descriptor.groundLevelReference.position.y;
            bool rightLowerThanGround = descriptor.rightCornerTransform.position.y < descriptor.groundLevelReference.position.y;
            float rightComponentY = descriptorTransform.right.y;
            float absRightComponentY = Mathf.Abs(rightComponentY);

            float mappedScaleX = 0;
            float mappedPositionX = 0;
            // && binds before ||: the emitter gets full width at the original x when both corners
            // are below the ground reference, or when the blade is nearly level.
            if (leftLowerThanGround && rightLowerThanGround || absRightComponentY < descriptor.minTilt)
            {
                mappedScaleX = maxScaleX;
                mappedPositionX = stonesShapePosition.x;
            }
            else
            {
                // The sign of the right axis's vertical part picks the side the emitter shifts
                // toward.
                float sign = Mathf.Sign(rightComponentY);
                float leftRelativeHeight = descriptor.groundLevelReference.position.y - descriptor.leftCornerTransform.position.y;
                float rightRelativeHeight = descriptor.groundLevelReference.position.y - descriptor.rightCornerTransform.position.y;
                // Depth of the deeper corner below the reference; a corner above it counts
                // negative. With ground 0, left -0.1 and right 0.2, this is 0.1.
                float maxRelativeHeight = rightRelativeHeight > leftRelativeHeight ? rightRelativeHeight : leftRelativeHeight;

                // Lerp clamps, so once depth times scaleReductionFactor reaches 1 the width is
                // half the original.
                mappedScaleX = Mathf.Lerp(descriptor.minScaleX, maxScaleX / 2, maxRelativeHeight * descriptor.scaleReductionFactor);
                mappedPositionX = Mathf.Lerp(descriptor.maxOffsetX * sign, descriptor.minOffsetX * sign, maxRelativeHeight * descriptor.offsetFactor);

                float mappedTilt = absRightComponentY * descriptor.tiltHeightFactor;

                mappedShapeY += mappedTilt;
            }

            stonesShape.position = new Vector3(mappedPositionX, mappedShapeY, stonesShapePosition.z);
            // Only the x scale changes; y and z keep their current values.
            stonesShape.scale = new Vector3(mappedScaleX, stonesShape.scale.y, stonesShape.scale.z);
        }
    }
}
