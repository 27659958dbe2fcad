/*
 * Checks the rates the excavator writes to ExcavatorLoaderControl. Each joint rate is its base
 * rate times the joint's own speed rate times the overall rate. Heavy load mode scales every rate
 * by 0.85 while active. Priority modes N1, N2 and N3 set the swing rate to 0.8, 1 or 1.2 times its
 * base.
 */
using VehicleDynamics;
using VehiclePhysics.Specialized;
using Xunit;

public class RateTests
{
    [Fact]
    public void JointRatesFollowTheirOwnRateTimesTheOverallRate()
    {
        Vehicle vehicle = Scene.Build(new ExcavatorLoaderSettings(), false);
        IExcavator excavator = vehicle.GetInteriorComponent<IExcavator>();
        ExcavatorLoaderControl control = vehicle.VehicleBase.GetComponent<ExcavatorLoaderControl>();

        excavator.SetSwingSpeedRate(0.5f);
        excavator.SetBoomSpeedRate(0.5f);
        excavator.SetArmSpeedRate(2f);
        // Base rates implied here are swing 0.5, boom 0.4 extending and 0.3 contracting, and arm
        // 0.6 and 0.45. Swing gives 0.5 × 0.5 × 0.5 = 0.125, and boom extend gives 0.4 × 0.5 × 0.5
        // = 0.1. For the arm, its rate of 2 and the overall 0.5 cancel, leaving 0.6 and 0.45.
        excavator.SetOverallSpeedRate(this, 0.5f);

        Assert.Equal(new[] { 0.125f, 0.1f, 0.075f, 0.6f, 0.45f }, new[] { control.swingRate, control.boomExtendRate, control.boomContractRate, control.armExtendRate, control.armContractRate });
    }

    [Fact]
    public void HeavyLoadModeSlowsEveryRateWhileActive()
    {
        // Heavy load mode needs hasPowerModes in the settings, as StartTests shows.
        Vehicle vehicle = Scene.Build(new ExcavatorLoaderSettings { hasPowerModes = true }, false);
        IHeavyLoadMode heavyLoadMode = vehicle.GetInteriorComponent<IHeavyLoadMode>();
        ExcavatorLoaderControl control = vehicle.VehicleBase.GetComponent<ExcavatorLoaderControl>();

        heavyLoadMode.SetActive(true);
        // With the base rates, 0.5, 0.4 and 0.45 each become 0.85 times as large.
        Assert.Equal(new[] { 0.5f * 0.85f, 0.4f * 0.85f, 0.45f * 0.85f }, new[] { control.swingRate, control.boomExtendRate, control.armContractRate });

        heavyLoadMode.SetActive(false);
        // Turning the mode off restores the exact base rates rather than leaving the scaled ones.
        Assert.Equal(new[] { 0.5f, 0.4f, 0.45f }, new[] { control.swingRate, control.boomExtendRate, control.armContractRate });
    }

    [Fact]
    public void PriorityModesSetTheSwingRateFromBoomOrArm()
    {
        Vehicle vehicle = Scene.Build(new ExcavatorBackhoeSettings { hasPriorityModes = true }, true);
        IExcavatorPriorityModes priorityModes = vehicle.GetInteriorComponent<IExcavatorPriorityModes>();
        ExcavatorLoaderControl control = vehicle.VehicleBase.GetComponent<ExcavatorLoaderControl>();

        // With swing 0, boom -1 and arm 1, the base swing rate 0.5 becomes 0.4 in N1, stays 0.5 in
        // N2 and becomes 0.6 in N3; float products are compared within 1e-6.
        priorityModes.SetPriorityMode(ExcavatorPriorityModes.Mode.N1, 0f, -1f, 1f);
        Assert.Equal(0.5f * 0.8f, control.swingRate, 1E-06f);
        priorityModes.SetPriorityMode(ExcavatorPriorityModes.Mode.N2, 0f, -1f, 1f);
        Assert.Equal(0.5f, control.swingRate);
        priorityModes.SetPriorityMode(ExcavatorPriorityModes.Mode.N3, 0f, -1f, 1f);
        Assert.Equal(0.5f * 1.2f, control.swingRate, 1E-06f);
    }
}
