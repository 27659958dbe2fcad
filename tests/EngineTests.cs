/*
 * Checks that the ignition key starts and stops the engine, and that the accelerator dial moves
 * rpm between the scene's idle and maximum values.
 */
using VehicleDynamics;
using Xunit;

public class EngineTests
{
    [Fact]
    public void KeyStartsAndStopsTheEngineAndTheDialRunsRpmFromIdleToMax()
    {
        // Null settings and no wheel loader give the dumper machine, as StartTests expects.
        Vehicle vehicle = Scene.Build(null, false);
        IIgnitionController ignition = vehicle.GetInteriorComponent<IIgnitionController>();
        IEngine engine = vehicle.GetInteriorComponent<IEngine>();

        ignition.SetIgnition(true);
        Assert.True(engine.IsWorking());
        Assert.Equal(Scene.IdleRpm, engine.Rpm());
        // Full accelerator is expected to lift rpm from exactly IdleRpm to exactly MaxRpm.
        vehicle.GetInteriorComponent<IHydraulicRPMControl>().SetAccelerator(1f);
        Assert.Equal(Scene.MaxRpm, engine.Rpm());

        // Switching off is expected to drop rpm to zero, not back to idle.
        ignition.SetIgnition(false);
        Assert.False(engine.IsWorking());
        Assert.Equal(0f, engine.Rpm());
    }
}
