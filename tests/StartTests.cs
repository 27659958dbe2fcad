/*
 * Builds three machines and checks each one's interior components. The loader with both option
 * flags has the loader arm, priority modes and heavy load mode. The backhoe loader has its seat
 * control but no loader arm or heavy load mode. The dumper has neither an excavator arm nor a
 * wheel loader. After the key is turned on, one input per machine must reach its physics control.
 */
using VehicleDynamics;
using VehiclePhysics.Specialized;
using Xunit;

public class StartTests
{
    [Fact]
    public void EachMachineWakesWithItsOwnInteriorComponentsJoined()
    {
        Vehicle loader = Scene.Build(new ExcavatorLoaderSettings { hasPriorityModes = true, hasPowerModes = true }, false);
        Vehicle backhoeLoader = Scene.Build(new ExcavatorBackhoeSettings(), true);
        Vehicle dumper = Scene.Build(null, false);

        Assert.NotNull(loader.GetInteriorComponent<IExcavatorLoader>());
        Assert.NotNull(loader.GetInteriorComponent<IExcavatorPriorityModes>());
        Assert.NotNull(loader.GetInteriorComponent<IHeavyLoadMode>());
        // A component the machine lacks comes back as null rather than failing the lookup.
        Assert.Null(loader.GetInteriorComponent<IBackhoeLoader>());
        Assert.Null(loader.GetInteriorComponent<IDumper>());
        Assert.NotNull(backhoeLoader.GetInteriorComponent<IBackhoeLoader>());
        Assert.Null(backhoeLoader.GetInteriorComponent<IExcavatorLoader>());
        Assert.Null(backhoeLoader.GetInteriorComponent<IHeavyLoadMode>());
        Assert.Null(dumper.GetInteriorComponent<IExcavator>());
        Assert.Null(dumper.GetInteriorComponent<IWheelLoader>());
        foreach (Vehicle vehicle in new[] { loader, backhoeLoader, dumper })
            vehicle.GetInteriorComponent<IIgnitionController>().SetIgnition(true);

        loader.GetInteriorComponent<IExcavator>().SetSwingInput(0.5f);
        // The backhoe arm starts disabled, so the seat is moved to the back before its arm input
        // is sent.
        backhoeLoader.GetInteriorComponent<IBackhoeLoader>().SetSeatPosition(BackhoeLoader.SeatPositionType.back);
        backhoeLoader.GetInteriorComponent<IExcavator>().SetArmInput(0.5f);
        dumper.GetInteriorComponent<IDumper>().SetDumpInput(0.5f);
        // Each machine's input lands on its own VehicleBase control, so the three vehicles share
        // no state.
        Assert.Equal(0.5f, loader.VehicleBase.GetComponent<ExcavatorLoaderControl>().swingInput);
        Assert.Equal(0.5f, backhoeLoader.VehicleBase.GetComponent<ExcavatorLoaderControl>().armInput);
        Assert.Equal(0.5f, dumper.VehicleBase.GetComponent<DumperControl>().input);
    }
}
