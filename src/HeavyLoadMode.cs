/*
 * Switches a heavy-load mode that slows the excavator by registering itself as one of its overall
 * speed modifiers.
 */
namespace VehicleDynamics
{
    public class HeavyLoadMode : IHeavyLoadMode, IVehicleReliant
    {
        private IExcavator excavator;

        public bool IsActive { get; private set; }

        public void SetActive(bool _enable)
        {
            if (this.IsActive == _enable)
                return;
            this.IsActive = _enable;
            // The entry keyed by this object is overwritten each time, so switching off
            // neutralizes it. With no other modifiers, a boom base rate of 2 runs at 1.7 and then
            // at 2 again.
            float rate = this.IsActive ? 0.85f : 1f;
            this.excavator.SetOverallSpeedRate(this, rate);
        }

        public void SetVehicle(Vehicle vehicle)
        {
            this.excavator = vehicle.GetInteriorComponent<IExcavator>();
        }
    }
}
