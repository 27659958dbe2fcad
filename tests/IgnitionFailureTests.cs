/*
 * Checks how ignition failure causes act on a vehicle whose engine is not yet running.
 * UnlockedHydraulics either stops the key from starting the engine (NoIgnition lock type) or lets
 * the engine start while tracks and arm stay blocked (default settings). EnabledAutoIdle and
 * EnabledAccelerator cap the accelerator reading. Clearing a cause lifts its effect, and no cause
 * changes anything once the engine already works.
 */
using VehicleDynamics;
using VehiclePhysics.Specialized;
using Xunit;

public class IgnitionFailureTests
{
    [Fact]
    public void UnlockedHydraulicsWithNoIgnitionBlocksTheKeyUntilCleared()
    {
        // The NoIgnition lock type turns the UnlockedHydraulics cause into a failure to start.
        Vehicle vehicle = Scene.Build(new ExcavatorLoaderSettings { ignitionLockType = ExcavatorSettings.IgnitionLockType.NoIgnition }, false);
        IExcavatorIgnitionFailure failure = vehicle.GetInteriorComponent<IExcavatorIgnitionFailure>();
        IIgnitionController ignition = vehicle.GetInteriorComponent<IIgnitionController>();

        failure.SetIgnitionFailure(ExcavatorIgnitionFailure.Cause.UnlockedHydraulics, true);
        ignition.SetIgnition(true);
        Assert.False(vehicle.GetInteriorComponent<IEngine>().IsWorking());

        // Clearing does not start the engine by itself; the key must be turned again.
        failure.SetIgnitionFailure(ExcavatorIgnitionFailure.Cause.UnlockedHydraulics, false);
        ignition.SetIgnition(true);
        Assert.True(vehicle.GetInteriorComponent<IEngine>().IsWorking());
    }

    [Fact]
    public void UnlockedHydraulicsWithLockHydraulicsBlocksTracksAndExcavatorUntilCleared()
    {
        Vehicle vehicle = Scene.Build(new ExcavatorLoaderSettings(), false);
        IExcavatorIgnitionFailure failure = vehicle.GetInteriorComponent<IExcavatorIgnitionFailure>();
        IIgnitionController ignition = vehicle.GetInteriorComponent<IIgnitionController>();
        ITracks tracks = vehicle.GetInteriorComponent<ITracks>();
        IExcavator excavator = vehicle.GetInteriorComponent<IExcavator>();
        ExcavatorLoaderControl control = vehicle.VehicleBase.GetComponent<ExcavatorLoaderControl>();

        // With default settings the same cause lets the engine start but keeps tracks and swing at
        // zero.
        failure.SetIgnitionFailure(ExcavatorIgnitionFailure.Cause.UnlockedHydraulics, true);
        ignition.SetIgnition(true);
        tracks.SetTracksInput(1f, 1f);
        excavator.SetSwingInput(0.5f);
        Assert.True(vehicle.GetInteriorComponent<IEngine>().IsWorking());
        Assert.False(tracks.AreTracksMoving());
        Assert.Equal(0f, control.swingInput);

        // The engine is switched off before clearing, so the next track input is zeroed by the
        // engine check alone.
        ignition.SetIgnition(false);
        failure.SetIgnitionFailure(ExcavatorIgnitionFailure.Cause.UnlockedHydraulics, false);
        tracks.SetTracksInput(1f, 1f);
        Assert.False(tracks.AreTracksMoving());
        // Tracks store input only when it arrives, so track and swing input are sent again after
        // the restart to show both now pass.
        ignition.SetIgnition(true);
        tracks.SetTracksInput(1f, 1f);
        excavator.SetSwingInput(0.5f);
        Assert.True(tracks.AreTracksMoving());
        Assert.Equal(0.5f, control.swingInput);
    }

    [Fact]
    public void AutoIdleCapsTheAcceleratorAtZeroAndClearingLiftsIt()
    {
        Vehicle vehicle = Scene.Build(new ExcavatorBackhoeSettings(), true);
        IExcavatorIgnitionFailure failure = vehicle.GetInteriorComponent<IExcavatorIgnitionFailure>();
        IHydraulicRPMControl dial = vehicle.GetInteriorComponent<IHydraulicRPMControl>();
        // The failure is set before any ignition, since failures set while the engine works have
        // no effect (see the last test).
        dial.SetAccelerator(0.7f);

        failure.SetIgnitionFailure(ExcavatorIgnitionFailure.Cause.EnabledAutoIdle, true);
        // Auto idle caps the reading at 0 whatever the dial was set to.
        Assert.Equal(0f, dial.GetAccelerator());

        failure.SetIgnitionFailure(ExcavatorIgnitionFailure.Cause.EnabledAutoIdle, false);
        // The dial's 0.7 was kept under the cap and returns once it is cleared.
        Assert.Equal(0.7f, dial.GetAccelerator());
    }

    [Fact]
    public void AcceleratorFailureCapsTheAcceleratorWhereItStandsAndClearingLiftsIt()
    {
        Vehicle vehicle = Scene.Build(new ExcavatorLoaderSettings(), false);
        IExcavatorIgnitionFailure failure = vehicle.GetInteriorComponent<IExcavatorIgnitionFailure>();
        IHydraulicRPMControl dial = vehicle.GetInteriorComponent<IHydraulicRPMControl>();
        dial.SetAccelerator(0.3f);

        // The accelerator failure freezes the reading at its current 0.3, so the later request for
        // 1 reads as 0.3.
        failure.SetIgnitionFailure(ExcavatorIgnitionFailure.Cause.EnabledAccelerator, true);
        dial.SetAccelerator(1f);
        Assert.Equal(0.3f, dial.GetAccelerator());

        failure.SetIgnitionFailure(ExcavatorIgnitionFailure.Cause.EnabledAccelerator, false);
        // The later request of 1 was kept and shows once the failure clears.
        Assert.Equal(1f, dial.GetAccelerator());
    }

    [Fact]
    public void NoFailureChangesWhileTheEngineWorks()
    {
        Vehicle vehicle = Scene.Build(new ExcavatorLoaderSettings(), false);
        IExcavatorIgnitionFailure failure = vehicle.GetInteriorComponent<IExcavatorIgnitionFailure>();
        vehicle.GetInteriorComponent<IIgnitionController>().SetIgnition(true);
        vehicle.GetInteriorComponent<IHydraulicRPMControl>().SetAccelerator(1f);

        // Both causes are set after the engine is running at full accelerator, and neither has an
        // effect: the accelerator stays 1 and swing passes 0.5.
        failure.SetIgnitionFailure(ExcavatorIgnitionFailure.Cause.EnabledAutoIdle, true);
        failure.SetIgnitionFailure(ExcavatorIgnitionFailure.Cause.UnlockedHydraulics, true);
        vehicle.GetInteriorComponent<IExcavator>().SetSwingInput(0.5f);

        Assert.Equal(1f, vehicle.GetInteriorComponent<IHydraulicRPMControl>().GetAccelerator());
        Assert.Equal(0.5f, vehicle.VehicleBase.GetComponent<ExcavatorLoaderControl>().swingInput);
    }
}
