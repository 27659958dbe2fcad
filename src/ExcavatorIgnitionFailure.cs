/*
 * Applies ignition faults to an excavator while its engine is off. Each Cause keeps its own flag,
 * so repeated calls with the same value do nothing. Unlocked hydraulics blocks either the ignition
 * or the tracks and arm, depending on the configured lock type. The two accelerator causes cap the
 * hydraulic RPM control through one shared cap value. SetVehicle must run before
 * SetIgnitionFailure, because the engine and the controllers are looked up there.
 */
namespace VehicleDynamics
{
    public class ExcavatorIgnitionFailure : IExcavatorIgnitionFailure, IVehicleReliant
    {
        private float accelerationCap = 1f;
        private IIgnitionController ignitionController;
        private ITracks tracks;
        private IExcavator excavator;
        private IHydraulicRPMControl RPMControl;
        private IEngine engine;
        private bool unlockedHydraulicsFailure;
        private bool enabledAutoIdleFailure;
        private bool enabledAcceleratorFailure;
        /// <summary>
        /// Read once from the settings at construction.
        /// </summary>
        private ExcavatorSettings.IgnitionLockType vehicleLockType;

        public ExcavatorIgnitionFailure(IExcavator _excavator, ExcavatorSettings _settings)
        {
            this.excavator = _excavator;
            this.vehicleLockType = _settings.ignitionLockType;
        }

        public void SetVehicle(Vehicle vehicle)
        {
            this.ignitionController = vehicle.GetInteriorComponent<IIgnitionController>();
            this.tracks = vehicle.GetInteriorComponent<ITracks>();
            this.RPMControl = vehicle.GetInteriorComponent<IHydraulicRPMControl>();
            this.engine = vehicle.GetInteriorComponent<IEngine>();
        }

        public void SetIgnitionFailure(ExcavatorIgnitionFailure.Cause cause, bool enable)
        {
            // Changes requested while the engine is running are dropped, not queued.
            if (this.engine.IsWorking())
                return;
            switch (cause)
            {
                case ExcavatorIgnitionFailure.Cause.UnlockedHydraulics:
                    if (this.unlockedHydraulicsFailure == enable)
                        break;
                    this.unlockedHydraulicsFailure = enable;
                    // This object serves as the blocker identity, so clearing the same cause
                    // removes exactly its own entry.
                    switch (this.vehicleLockType)
                    {
                        case ExcavatorSettings.IgnitionLockType.NoIgnition:
                            this.ignitionController.SetBlocked(this, enable);
                            break;
                        case ExcavatorSettings.IgnitionLockType.LockHydraulics:
                            this.tracks.SetBlocked(this, enable);
                            this.excavator.SetBlocked(this, enable);
                            break;
                    }
                    break;
                case ExcavatorIgnitionFailure.Cause.EnabledAutoIdle:
                    if (this.enabledAutoIdleFailure == enable)
                        break;
                    this.enabledAutoIdleFailure = enable;
                    if (enable)
                    {
                        // A cap of 0 holds the accelerator at zero while auto idle is flagged.
                        this.accelerationCap = 0.0f;
                    }
                    else
                        this.accelerationCap = 1f;
                    this.RPMControl.CapAcceleratorToValue(this.accelerationCap);
                    break;
                case ExcavatorIgnitionFailure.Cause.EnabledAccelerator:
                    if (this.enabledAcceleratorFailure == enable)
                        break;
                    this.enabledAcceleratorFailure = enable;
                    if (enable)
                        this.accelerationCap = this.RPMControl.GetAccelerator();
                    else
                        this.accelerationCap = 1f;
                    this.RPMControl.CapAcceleratorToValue(this.accelerationCap);
                    break;
            }
        }

        public enum Cause
        {
            UnlockedHydraulics,
            EnabledAutoIdle,
            EnabledAccelerator,
        }
    }
}
