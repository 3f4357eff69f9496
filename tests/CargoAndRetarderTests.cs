using SimuZen.Vehicles;
using UnityEngine;
using VehicleDynamics;
using VehiclePhysics;
using Xunit;

public class CargoAndRetarderTests
{
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void RetarderAndGripFollowTheFillLevelScaledFromTheBaseTorques(bool cargoInDynamics)
    {
        GameObject truck = Scene.Truck(false, 20000f, cargoInDynamics);
        CargoManager cargo = truck.GetComponentInChildren<CargoManager>();

        AssertRetarderAndGrip(truck, 800f, 1200f, 1f);
        cargo.Load = 10000f;
        AssertRetarderAndGrip(truck, 900f, 1350f, 0.825f);
        cargo.Load = 20000f;
        AssertRetarderAndGrip(truck, 1000f, 1500f, 0.65f);
    }

    [Theory]
    [InlineData(true, 20000f)]
    [InlineData(false, 0f)]
    public void InstructorModeOrNoPayloadLeaveRetarderAndGripUntouched(bool instructorMode, float payload)
    {
        GameObject truck = Scene.Truck(instructorMode, payload);
        truck.GetComponentInChildren<CargoManager>().Load = 10000f;

        AssertRetarderAndGrip(truck, 1000f, 1500f, 1f);
    }

    [Fact]
    public void AfterOnDestroyLoadChangesChangeNothing()
    {
        GameObject truck = Scene.Truck(false, 20000f);
        CargoManager cargo = truck.GetComponentInChildren<CargoManager>();
        cargo.gameObject.SendMessage("OnDestroy");
        cargo.Load = 20000f;

        AssertRetarderAndGrip(truck, 800f, 1200f, 1f);
    }

    private static void AssertRetarderAndGrip(GameObject truck, float maxTorque, float peakTorque, float friction)
    {
        IRetarder retarder = truck.GetComponentInChildren<IRetarder>();
        Assert.Equal(maxTorque, retarder.MaxTorque, 3);
        Assert.Equal(peakTorque, retarder.PeakTorque, 3);
        Assert.All(truck.GetComponentInChildren<VehicleBase>().tireFrictionMultiplier, wheel => Assert.Equal(friction, wheel, 3));
    }
}
