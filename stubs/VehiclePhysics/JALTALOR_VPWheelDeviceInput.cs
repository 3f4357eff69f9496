// Stand-in for Vehicle Physics Pro's force-feedback wheel device input: the settings it takes, as
// public fields. The wheel itself is a device and is not driven here.
using UnityEngine;

namespace VehiclePhysics
{
    public class JALTALOR_VPWheelDeviceInput : MonoBehaviour
    {
        public float configuredWheelRange;
        public float logicalTireWidth;
        public float forceIntensity;
        public float weightIntensity;
        public float nonLinearBias;
        public float reverseMultiplier;
        public float frictionIntensity;
        public float damperEffect;
        public float frictionEffect;
        public float frictionMaxSpeed;
        public bool enableRumble;
        public float rumbleIdleIntensity;
        public float rumbleMinIntensity;
        public float rumbleMaxIntensity;
        public float rumbleMinFrequency;
        public float rumbleMaxFrequency;
        public float rumbleMaxVehicleSpeed;
        public float rumbleSuspensionGain;
        public float rumbleSuspensionCutSpeed;
        public float rumbleSuspensionMaxSpeed;
        public bool stallRumbleEffect;
        public float stallMaxIntensity;
        public float stallIntensityRpmRatio;
        public float stallFrequencyRpmRatio;
        public bool enableTestEffects;
        public bool enableForce;
        public int force;
        public bool enableSpring;
        public int springSlopeSummand;
        public int springSlopeFactor;
        public int springSaturationSummand;
        public int springSaturationFactor;
        public bool enableDamper;
        public int damperCoefficientSummand;
        public int damperCoefficientFactor;
        public bool enableFriction;
        public int frictionCoefficientSummand;
        public int frictionCoefficientFactor;
        public bool enableInertia;
        public int inertiaCoefficientSummand;
        public int inertiaCoefficientFactor;
        public bool enableSine;
        public int sineMagnitudeSummand;
        public int sineMagnitudeFactor;
        public float sineFrequencySummand;
        public float sineFrequencyFactor;
    }
}
