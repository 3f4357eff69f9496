/*
 * Reads a wheel force-feedback settings file as JSON into SimucubeFileSettings and copies every
 * value onto a JALTALOR_VPWheelDeviceInput. The class and the copy code list the same fields in
 * the same groups, and each value is copied unchanged. The device's previous values are all
 * replaced, whatever the file contains.
 */
using System.IO;
using UnityEngine;
using VehiclePhysics;

public static class SimucubeFileSettingsUtils
{
    /// <summary>
    /// JsonUtility needs the Serializable attribute and public fields; each field name must match
    /// its JSON key exactly, including case.
    /// </summary>
    [System.Serializable]
    public class SimucubeFileSettings
    {
        /// SIMUCUBE WHEEL PARAMETERS
        public float configuredWheelRange;
        public float logicalTireWidth;

        /// SIMUCUBE FORCE PARAMETERS
        public float forceIntensity;
        public float weightIntensity;
        public float nonLinearBias;
        public float reverseMultiplier;

        /// SIMUCUBE TACTILE PARAMETERS
        public float frictionIntensity;
        public float damperEffect;
        public float frictionEffect;
        public float frictionMaxSpeed;

        /// SIMUCUBE RUMBLE PARAMETERS
        public bool enableRumble;
        public float rumbleIdleIntensity;
        public float rumbleMinIntensity;
        public float rumbleMaxIntensity;
        public float rumbleMinFrequency;
        public float rumbleMaxFrequency;
        public float rumbleMaxVehicleSpeed;

        //SUSPENSION RUMBLE
        public float rumbleSuspensionGain;
        public float rumbleSuspensionCutSpeed;
        public float rumbleSuspensionMaxSpeed;

        //STALL RUMBLE
        public bool stallRumbleEffect;
        public float stallMaxIntensity;
        public float stallIntensityRpmRatio;
        public float stallFrequencyRpmRatio;

        /// TEST MODE
        public bool enableTestEffects;
        /// FORCE EFFECT
        public bool enableForce;
        /// <summary>
        /// Effect settings from here down are integers, except the two sine frequency values.
        /// </summary>
        public int force;

        /// SPRING EFFECT
        public bool enableSpring;
        public int springSlopeSummand;
        public int springSlopeFactor;
        public int springSaturationSummand;
        public int springSaturationFactor;

        /// DAMPER EFFECT
        public bool enableDamper;
        public int damperCoefficientSummand;
        public int damperCoefficientFactor;

        /// FRICTION EFFECT
        public bool enableFriction;
        public int frictionCoefficientSummand;
        public int frictionCoefficientFactor;

        /// INERTIA EFFECT
        public bool enableInertia;
        public int inertiaCoefficientSummand;
        public int inertiaCoefficientFactor;

        /// SINE EFFECT
        public bool enableSine;
        public int sineMagnitudeSummand;
        public int sineMagnitudeFactor;
        /// <summary>
        /// These two are floats, the only non-integer values among the test effects.
        /// </summary>
        public float sineFrequencySummand;
        public float sineFrequencyFactor;
    }

    public static void LoadFromJSON(string fileName, JALTALOR_VPWheelDeviceInput vpWheelDeviceInput)
    {
        // The file's directory is created before reading; File.ReadAllText still throws if the
        // file itself is absent.
        WriteTempFileUtils.CreateDirectory(WriteTempFileUtils.ExtractDirectory(fileName));
        // A fresh object on each call, so nothing carries over from an earlier load; JsonUtility
        // leaves a key missing from the file at 0 or false, which then resets the matching device
        // value.
        SimucubeFileSettings simufileSettings = JsonUtility.FromJson<SimucubeFileSettings>(File.ReadAllText(fileName));

        /// SIMUCUBE WHEEL PARAMETERS
        vpWheelDeviceInput.configuredWheelRange = simufileSettings.configuredWheelRange;
        vpWheelDeviceInput.logicalTireWidth = simufileSettings.logicalTireWidth;

        /// SIMUCUBE FORCE PARAMETERS
        vpWheelDeviceInput.forceIntensity = simufileSettings.forceIntensity;
        vpWheelDeviceInput.weightIntensity = simufileSettings.weightIntensity;
        vpWheelDeviceInput.nonLinearBias = simufileSettings.nonLinearBias;
        vpWheelDeviceInput.reverseMultiplier = simufileSettings.reverseMultiplier;

        /// SIMUCUBE TACTILE PARAMETERS
        vpWheelDeviceInput.frictionIntensity = simufileSettings.frictionIntensity;
        vpWheelDeviceInput.damperEffect = simufileSettings.damperEffect;
        vpWheelDeviceInput.frictionEffect = simufileSettings.frictionEffect;
        vpWheelDeviceInput.frictionMaxSpeed = simufileSettings.frictionMaxSpeed;

        /// SIMUCUBE RUMBLE PARAMETERS
        vpWheelDeviceInput.enableRumble = simufileSettings.enableRumble;
        vpWheelDeviceInput.rumbleIdleIntensity = simufileSettings.rumbleIdleIntensity;
        vpWheelDeviceInput.rumbleMinIntensity = simufileSettings.rumbleMinIntensity;
        vpWheelDeviceInput.rumbleMaxIntensity = simufileSettings.rumbleMaxIntensity;
        vpWheelDeviceInput.rumbleMinFrequency = simufileSettings.rumbleMinFrequency;
        vpWheelDeviceInput.rumbleMaxFrequency = simufileSettings.rumbleMaxFrequency;
        vpWheelDeviceInput.rumbleMaxVehicleSpeed = simufileSettings.rumbleMaxVehicleSpeed;

        //SUSPENSION RUMBLE
        vpWheelDeviceInput.rumbleSuspensionGain = simufileSettings.rumbleSuspensionGain;
        vpWheelDeviceInput.rumbleSuspensionCutSpeed = simufileSettings.rumbleSuspensionCutSpeed;
        vpWheelDeviceInput.rumbleSuspensionMaxSpeed = simufileSettings.rumbleSuspensionMaxSpeed;

        //STALL RUMBLE
        vpWheelDeviceInput.stallRumbleEffect = simufileSettings.stallRumbleEffect;
        vpWheelDeviceInput.stallMaxIntensity = simufileSettings.stallMaxIntensity;
        vpWheelDeviceInput.stallIntensityRpmRatio = simufileSettings.stallIntensityRpmRatio;
        vpWheelDeviceInput.stallFrequencyRpmRatio = simufileSettings.stallFrequencyRpmRatio;

        // TEST MODE
        vpWheelDeviceInput.enableTestEffects = simufileSettings.enableTestEffects;
        // FORCE EFFECT
        vpWheelDeviceInput.enableForce = simufileSettings.enableForce;
        vpWheelDeviceInput.force = simufileSettings.force;

        // SPRING EFFECT
        vpWheelDeviceInput.enableSpring = simufileSettings.enableSpring;
        vpWheelDeviceInput.springSlopeSummand = simufileSettings.springSlopeSummand;
        vpWheelDeviceInput.springSlopeFactor = simufileSettings.springSlopeFactor;
        vpWheelDeviceInput.springSaturationSummand = simufileSettings.springSaturationSummand;
        vpWheelDeviceInput.springSaturationFactor = simufileSettings.springSaturationFactor;

        // DAMPER EFFECT
        vpWheelDeviceInput.enableDamper = simufileSettings.enableDamper;
        vpWheelDeviceInput.damperCoefficientSummand = simufileSettings.damperCoefficientSummand;
        vpWheelDeviceInput.damperCoefficientFactor = simufileSettings.damperCoefficientFactor;

        // FRICTION EFFECT
        vpWheelDeviceInput.enableFriction = simufileSettings.enableFriction;
        vpWheelDeviceInput.frictionCoefficientSummand = simufileSettings.frictionCoefficientSummand;
        vpWheelDeviceInput.frictionCoefficientFactor = simufileSettings.frictionCoefficientFactor;

        // INERTIA EFFECT
        vpWheelDeviceInput.enableInertia = simufileSettings.enableInertia;
        vpWheelDeviceInput.inertiaCoefficientSummand = simufileSettings.inertiaCoefficientSummand;
        vpWheelDeviceInput.inertiaCoefficientFactor = simufileSettings.inertiaCoefficientFactor;

        // SINE EFFECT
        vpWheelDeviceInput.enableSine = simufileSettings.enableSine;
        vpWheelDeviceInput.sineMagnitudeSummand = simufileSettings.sineMagnitudeSummand;
        vpWheelDeviceInput.sineMagnitudeFactor = simufileSettings.sineMagnitudeFactor;
        vpWheelDeviceInput.sineFrequencySummand = simufileSettings.sineFrequencySummand;
        vpWheelDeviceInput.sineFrequencyFactor = simufileSettings.sineFrequencyFactor;
    }
}
