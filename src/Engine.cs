/*
 * Tracks whether the engine runs and derives its rpm from the accelerator of the vehicle's
 * IHydraulicRPMControl, which SetVehicle looks up; a stopped engine reads 0.
 */
namespace VehicleDynamics
{
    public class Engine : IEngine, IVehicleReliant
    {
        private IHydraulicRPMControl RPMControl;
        private bool isWorking;

        public Engine(float _idleRpm, float _maxRpm)
        {
            this.IdleRpm = _idleRpm;
            this.MaxRpm = _maxRpm;
        }

        public float IdleRpm { get; private set; }

        public float MaxRpm { get; private set; }

        public void SetVehicle(Vehicle vehicle)
        {
            this.RPMControl = vehicle.GetInteriorComponent<IHydraulicRPMControl>();
        }

        public void SetWorking(bool working)
        {
            this.isWorking = working;
        }

        public bool IsWorking()
        {
            return this.isWorking;
        }

        public float Rpm()
        {
            if (!this.isWorking)
                return 0.0f;
            // Needs SetVehicle to have run first; the capped accelerator, ranging 0 to 1, is
            // scaled onto IdleRpm to MaxRpm.
            return MathUtils.Scale(this.RPMControl.GetAccelerator(), 0.0f, 1f, this.IdleRpm, this.MaxRpm);
        }
    }
}
