using Xunit;

public class ForkPalletControllerTests
{
    [Fact]
    public void TrackedPalletReportsInDamageOnceStopAndOut()
    {
        var (forks, pallet, floor, _, _, events) = Scene.Forklift();
        Scene.Collide("OnCollisionEnter", forks, pallet);
        Scene.Collide("OnCollisionEnter", pallet, floor);
        Scene.Collide("OnCollisionExit", pallet, floor);
        Scene.Collide("OnCollisionEnter", pallet, floor);
        Scene.Collide("OnCollisionExit", forks, pallet);

        Assert.Equal(new[] { "OnPalletIn(Pallet)", "OnDamagedLoad", "OnStopMovement(Floor, (0.00, 0.00, 0.00))", "OnPalletOut" }, events);
    }

    [Fact]
    public void ReenteredPalletStaysTrackedPastOtherContactsAndReportsDamageOnce()
    {
        var (forks, pallet, floor, _, crate, events) = Scene.Forklift();
        Scene.Collide("OnCollisionEnter", forks, pallet);
        Scene.Collide("OnCollisionExit", forks, pallet);
        Scene.Collide("OnCollisionEnter", forks, pallet);
        Scene.Collide("OnCollisionEnter", forks, crate);
        Scene.Collide("OnCollisionEnter", pallet, floor);
        Scene.Collide("OnCollisionExit", forks, pallet);
        Scene.Collide("OnCollisionExit", pallet, floor);

        Assert.Equal(new[] { "OnPalletIn(Pallet)", "OnPalletOut", "OnPalletIn(Pallet)", "OnDamagedLoad", "OnPalletOut" }, events);
    }

    [Fact]
    public void ObstacleUnderTaggedParentDamagesAndStopsWhileUntaggedOneRaisesNothing()
    {
        var (forks, _, _, shelfBoard, crate, events) = Scene.Forklift();
        Scene.Collide("OnCollisionEnter", forks, shelfBoard);
        Scene.Collide("OnCollisionExit", forks, shelfBoard);
        Scene.Collide("OnCollisionEnter", forks, crate);
        Scene.Collide("OnCollisionExit", forks, crate);

        Assert.Equal(new[] { "OnDamagedLoad", "OnStopMovement(ShelfBoard, (0.00, 0.00, 0.00))" }, events);
    }
}
