/*
 * Drives excavator arms on Scene-built vehicles and reads what reaches the ExcavatorLoaderControl
 * component, which stores inputs, rates and positions for the physics. The tests cover several
 * rules: the engine gate, the Enabled switch and the front bucket pedals. They also cover tracks
 * refusing the front bucket, the backhoe bucket being sent inverted to the front channel, and
 * collisions. Collisions are simulated by delivering collision messages with one contact normal.
 * The tests check which input signs are then refused, how the gravity fields change, boom creep
 * and the level cylinder setting.
 */
using UnityEngine;
using VehicleDynamics;
using VehiclePhysics.Specialized;
using Xunit;

public class ExcavatorTests
{
    /// <summary>
    /// Most tests need a running engine, because inputs given while it is off reach the control as
    /// zero.
    /// </summary>
    private static Vehicle Started(ExcavatorSettings settings, bool hasWheelLoader = false)
    {
        Vehicle vehicle = Scene.Build(settings, hasWheelLoader);
        vehicle.GetInteriorComponent<IIgnitionController>().SetIgnition(true);
        return vehicle;
    }

    private static void Collide(Vehicle vehicle, Vector3 normal)
    {
        // Delivers OnCollisionStay with a single contact whose normal is given; the contact stays
        // until OnCollisionExit is sent.
        vehicle.GetComponentInChildren<CollisionChecker>().SendMessage("OnCollisionStay", new Collision(new ContactPoint(normal)));
    }

    [Fact]
    public void LoaderArmReachesTheControlOnlyOnceTheEngineWorks()
    {
        Vehicle vehicle = Scene.Build(new ExcavatorLoaderSettings(), false);
        IExcavatorLoader loader = vehicle.GetInteriorComponent<IExcavatorLoader>();
        ExcavatorLoaderControl control = vehicle.VehicleBase.GetComponent<ExcavatorLoaderControl>();
        // With the key off, the input is withheld, so the control reads 0 and the joint is not
        // working.
        loader.SetSwingInput(0.5f);
        Assert.Equal(0f, control.swingInput);
        Assert.False(loader.IsSwingWorking());

        vehicle.GetInteriorComponent<IIgnitionController>().SetIgnition(true);
        loader.SetSwingInput(0.5f);
        loader.SetBoomInput(-0.4f);
        loader.SetArmInput(0.3f);
        loader.SetBucketInput(-0.2f);
        // Written straight onto the control to show that BoomPosition is read back from it.
        control.boomPosition = 0.25f;

        // Once the engine works, each signed input reaches its channel unchanged, with the bucket
        // on rearBucketInput.
        Assert.Equal(new[] { 0.5f, -0.4f, 0.3f, -0.2f }, new[] { control.swingInput, control.boomInput, control.armInput, control.rearBucketInput });
        Assert.Equal(new[] { 0.5f, -0.4f, 0.3f, -0.2f }, new[] { loader.GetSwingInput(), loader.GetBoomInput(), loader.GetArmInput(), loader.GetBucketInput() });
        Assert.True(loader.IsSwingWorking() && loader.IsBoomWorking() && loader.IsArmWorking() && loader.IsBucketWorking());
        Assert.Equal(0.25f, loader.BoomPosition);
    }

    [Fact]
    public void DisabledArmGivesNothing()
    {
        Vehicle vehicle = Started(new ExcavatorLoaderSettings());
        IExcavator excavator = vehicle.GetInteriorComponent<IExcavator>();
        ExcavatorLoaderControl control = vehicle.VehicleBase.GetComponent<ExcavatorLoaderControl>();

        // Disabling the arm zeroes any later input even with the engine running.
        excavator.Enabled = false;
        excavator.SetBoomInput(0.5f);
        Assert.Equal(0f, control.boomInput);
        Assert.False(excavator.IsBoomWorking());
    }

    [Fact]
    public void FrontBucketOpensAndClosesWithThePedals()
    {
        Vehicle vehicle = Started(new ExcavatorLoaderSettings());
        IExcavatorLoader loader = vehicle.GetInteriorComponent<IExcavatorLoader>();

        loader.SetFrontBucketInput(0.8f);
        Assert.Equal(0.8f, vehicle.VehicleBase.GetComponent<ExcavatorLoaderControl>().frontBucketInput);
        // The sign of one front bucket input picks the pedal: 0.8 opens by 0.8, and -0.6 closes by
        // 0.6 with the open pedal back at 0.
        Assert.Equal((0.8f, 0f), (loader.GetOpenBucketPedal(), loader.GetCloseBucketPedal()));
        Assert.True(loader.IsBucketOpeningWorking());

        loader.SetFrontBucketInput(-0.6f);
        Assert.Equal((0f, 0.6f), (loader.GetOpenBucketPedal(), loader.GetCloseBucketPedal()));
    }

    /// <summary>
    /// Tracks driven (1, 0) are moving; the front bucket's 1 reaches the control as 0 only when the
    /// setting says tracks block its opening.
    /// </summary>
    [Theory]
    [InlineData(true, 0f)]
    [InlineData(false, 1f)]
    public void MovingTracksRefuseTheFrontBucketOnlyWhenTheyBlockItsOpening(bool areTracksBlockingBucketOpening, float expected)
    {
        Vehicle vehicle = Started(new ExcavatorLoaderSettings { areTracksBlockingBucketOpening = areTracksBlockingBucketOpening });
        vehicle.GetInteriorComponent<ITracks>().SetTracksInput(1f, 0f);

        vehicle.GetInteriorComponent<IExcavatorLoader>().SetFrontBucketInput(1f);

        Assert.Equal(expected, vehicle.VehicleBase.GetComponent<ExcavatorLoaderControl>().frontBucketInput);
    }

    [Fact]
    public void BackhoeBucketIsInvertedOntoTheFrontBucketChannel()
    {
        Vehicle vehicle = Started(new ExcavatorBackhoeSettings(), true);
        // The back seat is chosen because the backhoe arm starts disabled on this machine, as
        // MachineTests shows.
        vehicle.GetInteriorComponent<IBackhoeLoader>().SetSeatPosition(BackhoeLoader.SeatPositionType.back);
        IExcavatorBackhoe backhoe = vehicle.GetInteriorComponent<IExcavatorBackhoe>();
        ExcavatorLoaderControl control = vehicle.VehicleBase.GetComponent<ExcavatorLoaderControl>();

        backhoe.SetSwingInput(-0.5f);
        backhoe.SetBoomInput(0.4f);
        backhoe.SetArmInput(-0.3f);
        backhoe.SetBucketInput(0.2f);

        // Swing, boom and arm pass as given, but the bucket's 0.2 lands on frontBucketInput as
        // -0.2 and rearBucketInput stays 0.
        Assert.Equal(new[] { -0.5f, 0.4f, -0.3f, -0.2f, 0f }, new[] { control.swingInput, control.boomInput, control.armInput, control.frontBucketInput, control.rearBucketInput });
        // The getter reports the inverted -0.2 that was sent, not the 0.2 given.
        Assert.Equal(-0.2f, backhoe.GetBucketInput());
    }

    [Fact]
    public void CollisionStopsMotionIntoTheObstacleAndHoldsTheJointsUntilItClears()
    {
        Vehicle vehicle = Started(new ExcavatorLoaderSettings());
        IExcavator excavator = vehicle.GetInteriorComponent<IExcavator>();
        ExcavatorLoaderControl control = vehicle.VehicleBase.GetComponent<ExcavatorLoaderControl>();

        // A contact normal of (-1, 0, 0) refuses positive swing (0.5 becomes 0) but lets negative
        // swing (-0.5) through.
        Collide(vehicle, new Vector3(-1f, 0f, 0f));
        excavator.SetSwingInput(0.5f);
        Assert.Equal(0f, control.swingInput);
        excavator.SetSwingInput(-0.5f);
        Assert.Equal(-0.5f, control.swingInput);
        // While the contact lasts, all five input gravity fields are expected at 100.
        Assert.All(new[] { control.swingInputGravity, control.boomInputGravity, control.armInputGravity, control.rearBucketInputGravity, control.frontBucketInputGravity }, gravity => Assert.Equal(100f, gravity));

        // After the exit, positive swing passes again and the gravity fields read 2.
        vehicle.GetComponentInChildren<CollisionChecker>().SendMessage("OnCollisionExit", null);
        excavator.SetSwingInput(0.5f);
        Assert.Equal(0.5f, control.swingInput);
        Assert.Equal(2f, control.swingInputGravity);
        Assert.Equal(2f, control.frontBucketInputGravity);
    }

    [Fact]
    public void BoomAgainstAnObstacleCreepsByCompressionButNotInAguilonMode()
    {
        Vehicle vehicle = Started(new ExcavatorLoaderSettings());
        // A second vehicle, whose aguilon mode is always on, gets the same downward contact for
        // comparison.
        Vehicle alwaysAguilon = Started(new ExcavatorLoaderSettings { isAguilonModeAlwaysActive = true });
        IExcavator excavator = vehicle.GetInteriorComponent<IExcavator>();
        ExcavatorLoaderControl control = vehicle.VehicleBase.GetComponent<ExcavatorLoaderControl>();
        Collide(vehicle, new Vector3(0f, -1f, 0f));
        Collide(alwaysAguilon, new Vector3(0f, -1f, 0f));

        excavator.SetBoomInput(1f);
        float first = control.boomInput;
        excavator.SetBoomInput(1f);
        // Against a (0, -1, 0) normal, boom input 1 is not fully refused: a small value between
        // 1e-6 and 0.01 gets through.
        Assert.InRange(first, 1E-06f, 0.01f);
        // A second identical call at least doubles that value yet stays at or below 0.01, so the
        // boom creeps more with each call.
        Assert.InRange(control.boomInput, first * 2f, 0.01f);

        // Turning aguilon mode on, like the always-on setting below, stops the creep and leaves
        // boom input at 0.
        excavator.SetAguilonMode(true);
        excavator.SetBoomInput(1f);
        Assert.Equal(0f, control.boomInput);
        alwaysAguilon.GetInteriorComponent<IExcavator>().SetBoomInput(1f);
        Assert.Equal(0f, alwaysAguilon.VehicleBase.GetComponent<ExcavatorLoaderControl>().boomInput);
    }

    /// <summary>
    /// With a (0, 0, -1) contact, arm input 0.5 is refused only when the level cylinder is used;
    /// the same setting turns on the control's autoLeveling.
    /// </summary>
    [Theory]
    [InlineData(true, 0f)]
    [InlineData(false, 0.5f)]
    public void LevelCylinderSetsAutoLevelingAndChecksTheArmOnTheSwingsZ(bool usesLevelCylinder, float expected)
    {
        Vehicle vehicle = Started(new ExcavatorLoaderSettings { usesLevelCylinder = usesLevelCylinder });
        ExcavatorLoaderControl control = vehicle.VehicleBase.GetComponent<ExcavatorLoaderControl>();
        Collide(vehicle, new Vector3(0f, 0f, -1f));

        vehicle.GetInteriorComponent<IExcavator>().SetArmInput(0.5f);

        Assert.Equal(usesLevelCylinder, control.autoLeveling);
        Assert.Equal(expected, control.armInput);
    }
}
