/*
 * Covers behaviour that belongs to each machine. On the backhoe loader, the seat position picks
 * which arm is enabled and which end of the vehicle holds the cargo anchor. The dumper's input is
 * gated by the engine, and its rates grow with the accelerator. The grill dryer's interior
 * component is the scene component itself.
 */
using UnityEngine;
using VehicleDynamics;
using VehiclePhysics.Specialized;
using Xunit;

public class MachineTests
{
    [Fact]
    public void BackhoeLoaderSeatSwitchesArmsAndLoadAnchor()
    {
        Vehicle vehicle = Scene.Build(new ExcavatorBackhoeSettings(), true);
        IBackhoeLoader backhoeLoader = vehicle.GetInteriorComponent<IBackhoeLoader>();
        IWheelLoader frontArm = vehicle.GetInteriorComponent<IWheelLoader>();
        IExcavatorBackhoe backArm = vehicle.GetInteriorComponent<IExcavatorBackhoe>();
        CargoManager cargo = vehicle.GetComponentInChildren<CargoManager>();
        // At build the front arm is enabled and the backhoe arm is not.
        Assert.True(frontArm.ArmEnabled && !backArm.Enabled);

        backhoeLoader.SetSeatPosition(BackhoeLoader.SeatPositionType.back);
        Assert.True(!frontArm.ArmEnabled && backArm.Enabled);
        // InverseTransformPoint puts the anchor in vehicle space, so negative z means behind the
        // vehicle's origin and positive z means ahead of it.
        Assert.True(vehicle.transform.InverseTransformPoint(cargo.anchor.position).z < 0f);

        backhoeLoader.SetSeatPosition(BackhoeLoader.SeatPositionType.front);
        Assert.True(frontArm.ArmEnabled && !backArm.Enabled);
        Assert.True(vehicle.transform.InverseTransformPoint(cargo.anchor.position).z > 0f);
    }

    [Fact]
    public void DumperMovesOnlyWhileTheEngineWorksAndFasterWithRpm()
    {
        Vehicle vehicle = Scene.Build(null, false);
        IDumper dumper = vehicle.GetInteriorComponent<IDumper>();
        DumperControl control = vehicle.VehicleBase.GetComponent<DumperControl>();
        dumper.SetDumpInput(1f);
        // With the key off, the input reads 0 while extendRate already reads 0.5, so only the
        // input is withheld.
        Assert.Equal((0f, 0.5f), (control.input, control.extendRate));

        vehicle.GetInteriorComponent<IIgnitionController>().SetIgnition(true);
        dumper.SetDumpInput(1f);
        Assert.Equal((1f, 0.5f, 0.25f), (control.input, control.extendRate, control.contractRate));

        // Full accelerator scales both rates by 1.4: 0.5 to 0.7 for extending and 0.25 to 0.35 for
        // contracting, checked within 1e-6.
        vehicle.GetInteriorComponent<IHydraulicRPMControl>().SetAccelerator(1f);
        dumper.SetDumpInput(-1f);
        Assert.Equal(-1f, control.input);
        Assert.Equal(0.5f * 1.4f, control.extendRate, 1E-06f);
        Assert.Equal(0.25f * 1.4f, control.contractRate, 1E-06f);

        // Position and joint rotation are written on the control to show that DumpPosition and
        // DumpLocalRotation read them back.
        control.position = 0.6f;
        control.dumpBodyJoint.localRotation = Quaternion.AngleAxis(30f, new Vector3(1f, 0f, 0f));
        Assert.Equal(0.6f, dumper.DumpPosition);
        Assert.Equal(control.dumpBodyJoint.localRotation, dumper.DumpLocalRotation);
    }

    [Fact]
    public void GrillDryerOfTheVehicleDriesWhileSet()
    {
        Vehicle vehicle = Scene.Build(new ExcavatorLoaderSettings(), false);
        IGrillDryControl dryer = vehicle.GetInteriorComponent<IGrillDryControl>();
        // The interior component is expected to be the very GrillDryControl component found among
        // the vehicle's children.
        Assert.Same(vehicle.GetComponentInChildren<GrillDryControl>(), dryer);

        dryer.SetDryer(true);
        Assert.True(dryer.GrillsAreDrying());
        dryer.SetDryer(false);
        Assert.False(dryer.GrillsAreDrying());
    }
}
