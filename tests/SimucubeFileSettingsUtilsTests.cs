/*
 * Checks SimucubeFileSettingsUtils.LoadFromJSON, which reads a JSON file into the public fields of
 * a wheel input component; each test instance gets its own temp folder name and component.
 */
using System;
using System.IO;
using UnityEngine;
using VehiclePhysics;
using Xunit;

public class SimucubeFileSettingsUtilsTests
{
    /// <summary>
    /// The GUID keeps the folders of separate tests apart; nothing deletes them.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
    private readonly JALTALOR_VPWheelDeviceInput device = new GameObject("WheelDevice").AddComponent<JALTALOR_VPWheelDeviceInput>();

    [Fact]
    public void KeysLandOnTheFieldsOfTheSameNameAndAbsentKeysCopyTheirDefault()
    {
        string file = Path.Combine(folder, "wheel.json");
        Directory.CreateDirectory(folder);
        File.WriteAllText(file, "{ \"configuredWheelRange\": 540.5, \"enableRumble\": true, \"springSlopeFactor\": 3 }");
        // Preset to a nonzero value so the check shows the absent key resets it to 0 instead of
        // leaving it.
        device.forceIntensity = 0.9f;

        SimucubeFileSettingsUtils.LoadFromJSON(file, device);

        // Comparing one tuple checks all four fields in a single assertion.
        Assert.Equal((540.5f, true, 3, 0f), (device.configuredWheelRange, device.enableRumble, device.springSlopeFactor, device.forceIntensity));
    }

    [Fact]
    public void MissingFileThrowsAndLeavesItsFolderCreated()
    {
        Assert.Throws<FileNotFoundException>(() => SimucubeFileSettingsUtils.LoadFromJSON(Path.Combine(folder, "missing.json"), device));
        // The test never creates the folder, so its existence shows the loader made it before
        // failing to find the file.
        Assert.True(Directory.Exists(folder));
    }
}
