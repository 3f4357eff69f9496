/*
 * Plays stone, smoke and ambient particle systems while the ripper digs. Digging means terrain
 * contact with the "Ripper" tag, the automatic gearbox in D and a speed above 0.1 km/h. While
 * playing, only the stones emitter's height follows the ripper's height above a reference object;
 * its x and z keep the values from Init. OnUpdate does nothing until Init has run, and needs the
 * gearbox from InjectDependencies.
 */
using UnityEngine;

namespace VehicleDynamics.ComponentBasedModel
{
    public class RipperParticlesFXComponent : BaseVehicleComponent
    {
        [SerializeField] private AGXCollisionWithTerrain collisionWithTerrain;
        [SerializeField] private Sensor.SensorControllerComponent sensorControllerComponent;

        private bool IsPlayingParticles;
        [SerializeField] private RipperParticlesFXDescriptor descriptor;

        private ParticleSystem.ShapeModule stonesShape;
        private Vector3 stonesShapePosition;
        private Transform descriptorTransform;

        /// <summary>
        /// Serialized, so the latest height above the reference shows in the inspector; it is
        /// overwritten on each frame that plays.
        /// </summary>
        [SerializeField] float relativeHeight;
        private float forwardPositionZ;

        private IGearbox gearBox;

        public override void InjectDependencies(IContainer container)
        {
            gearBox = container.GetVehicleComponent<IGearbox>();
        }

        public override void Init()
        {
            // A descriptor without a stones system has no emitter shape to cache or adjust.
            if (descriptor.stones)
            {
                stonesShape = descriptor.stones.shape;
                stonesShapePosition = stonesShape.position;
                descriptorTransform = descriptor.transform;
                forwardPositionZ = stonesShapePosition.z;
            }
            // Set even without a stones system, so the smoke and ambient systems still toggle.
            init = true;
        }

        private bool init = false;
        public override void OnUpdate()
        {
            if (!init)
            {
                return;
            }

            bool isTouchingGround = collisionWithTerrain.ListHasTag("Ripper") && collisionWithTerrain.inContact;
            bool isInForwardGear = gearBox.GetAutomaticMode() == GearboxAutomaticGear.D;
            IsPlayingParticles = isTouchingGround && isInForwardGear && sensorControllerComponent.SpeedInKmPerHour > 0.1f;

            if (IsPlayingParticles)
            {
                PlayParticles();
            }
            else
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

            // Play runs only when the system is not already emitting, so continuous digging
            // doesn't restart the effect.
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

        private void AdjustStonesParticlesShape()
        {
            relativeHeight = descriptorTransform.position.y - descriptor.referenceObject.position.y;
            // InverseLerp clamps, so heights outside the range pin Y at an end; with heights
            // 0..0.5 mapped to Y 0..1, a height of 0.75 gives 1.
            float mappedShapeY = Mathf.InverseLerp(descriptor.minRelativeHeight, descriptor.maxRelativeHeight, relativeHeight);
            mappedShapeY = Mathf.Lerp(descriptor.minShapePositionY, descriptor.maxShapePositionY, mappedShapeY);
            stonesShape.position = new Vector3(stonesShapePosition.x, mappedShapeY, stonesShapePosition.z);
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
    }
}
