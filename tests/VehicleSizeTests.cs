/*
 * Checks that a car's size gizmos are drawn only after OnEnable, by capturing what OnDrawGizmos
 * writes to the console as text.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's frame time and console are shared by every scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class VehicleSizeTests
{
    [Fact]
    public void OnceEnabledDrawsTheDefaultLayerBoxInVehicleSpaceAndItsFrontAndBack()
    {
        GameObject car = Scene.Car();
        string before = DrawGizmos(car);
        car.SendMessage("OnEnable");
        string after = DrawGizmos(car);

        // An empty capture shows nothing is drawn before OnEnable.
        Assert.Equal("", before);
        // The two spheres lie 2 units either side of the world center (10, 1.50, 5.00), half of
        // the 4 size.
        Assert.Contains("sphere at (12.00, 1.50, 5.00)", after);
        Assert.Contains("sphere at (8.00, 1.50, 5.00)", after);
        Assert.Contains("cube center (0.00, 1.50, 0.00) size (2.00, 3.00, 4.00), world center (10.00, 1.50, 5.00)", after);
    }

    private static string DrawGizmos(GameObject car)
    {
        // Console.Out is restored in finally so a throwing OnDrawGizmos cannot leave later output
        // going to this writer.
        TextWriter console = Console.Out;
        StringWriter drawn = new StringWriter();
        Console.SetOut(drawn);
        try
        {
            car.SendMessage("OnDrawGizmos");
        }
        finally
        {
            Console.SetOut(console);
        }
        return drawn.ToString();
    }
}
