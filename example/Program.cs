/*
 * Builds three machines with Scene.Build: an excavator loader, a backhoe loader with a front wheel
 * loader arm, and a dumper. Each is driven only through interfaces fetched with
 * GetInteriorComponent. After each round of inputs it prints the fields of the control component
 * on the machine's VehicleBase, so each line shows what the interface calls passed on. Inputs are
 * given before and after a change of ignition, seat or accelerator, so the prints come in pairs
 * that can be compared.
 */
using System;
using VehicleDynamics;
using VehiclePhysics.Specialized;

Vehicle loader = Scene.Build(new ExcavatorLoaderSettings(), false);
ExcavatorLoaderControl loaderControl = loader.VehicleBase.GetComponent<ExcavatorLoaderControl>();
IExcavatorLoader loaderArm = loader.GetInteriorComponent<IExcavatorLoader>();
// Given while the ignition is still off; the same input is repeated once the engine works.
loaderArm.SetSwingInput(0.5f);
Console.WriteLine($"Excavator loader, ignition off: swingInput {loaderControl.swingInput}");
loader.GetInteriorComponent<IIgnitionController>().SetIgnition(true);
// The accelerator starts at 0; this value also sets the rpm that Engine.Rpm prints below.
loader.GetInteriorComponent<IHydraulicRPMControl>().SetAccelerator(0.5f);
loaderArm.SetSwingInput(0.5f);
loaderArm.SetFrontBucketInput(-1f);
Console.WriteLine($"Excavator loader, ignition on at {loader.GetInteriorComponent<IEngine>().Rpm()} rpm: swingInput {loaderControl.swingInput}, frontBucketInput {loaderControl.frontBucketInput} (close pedal {loaderArm.GetCloseBucketPedal()})");

Vehicle backhoeLoader = Scene.Build(new ExcavatorBackhoeSettings(), true);
ExcavatorLoaderControl backhoeControl = backhoeLoader.VehicleBase.GetComponent<ExcavatorLoaderControl>();
IExcavatorBackhoe backhoe = backhoeLoader.GetInteriorComponent<IExcavatorBackhoe>();
backhoeLoader.GetInteriorComponent<IIgnitionController>().SetIgnition(true);
backhoe.SetBucketInput(0.4f);
Console.WriteLine($"Backhoe loader, seat front: backhoe bucket 0.4 gives frontBucketInput {backhoeControl.frontBucketInput}, wheel loader arm enabled {backhoeLoader.GetInteriorComponent<IWheelLoader>().ArmEnabled}");
backhoeLoader.GetInteriorComponent<IBackhoeLoader>().SetSeatPosition(BackhoeLoader.SeatPositionType.back);
backhoe.SetBucketInput(0.4f);
// Scene adds a CargoManager only when a wheel loader is asked for.
CargoManager cargo = backhoeLoader.GetComponentInChildren<CargoManager>();
Console.WriteLine($"Backhoe loader, seat back: backhoe bucket 0.4 gives frontBucketInput {backhoeControl.frontBucketInput}, wheel loader arm enabled {backhoeLoader.GetInteriorComponent<IWheelLoader>().ArmEnabled}, load anchored at z {backhoeLoader.transform.InverseTransformPoint(cargo.anchor.position).z}");

Vehicle dumper = Scene.Build(null, false);
DumperControl dumperControl = dumper.VehicleBase.GetComponent<DumperControl>();
IDumper dump = dumper.GetInteriorComponent<IDumper>();
dumper.GetInteriorComponent<IIgnitionController>().SetIgnition(true);
// Given at idle, since the accelerator still holds its starting 0; it is repeated below at full
// accelerator.
dump.SetDumpInput(1f);
Console.WriteLine($"Dumper at idle: input {dumperControl.input}, extendRate {dumperControl.extendRate}, contractRate {dumperControl.contractRate}");
dumper.GetInteriorComponent<IHydraulicRPMControl>().SetAccelerator(1f);
dump.SetDumpInput(1f);
Console.WriteLine($"Dumper at full accelerator: input {dumperControl.input}, extendRate {dumperControl.extendRate}, contractRate {dumperControl.contractRate}");
