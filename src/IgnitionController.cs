/*
 * Switches the Engine that SetVehicle looks up; while any blocker is registered, turning on is
 * ignored, but turning off always goes through.
 */
namespace VehicleDynamics
{
    public class IgnitionController : IIgnitionController, IVehicleReliant
    {
        /// <summary>
        /// A set, so repeated blocking by one object counts once, and a single unblock with that
        /// object clears it.
        /// </summary>
        private System.Collections.Generic.HashSet<object> blockers = new System.Collections.Generic.HashSet<object>();
        private Engine engine;

        public void SetVehicle(Vehicle vehicle)
        {
            this.engine = vehicle.GetInteriorComponent<Engine>();
        }

        public void SetBlocked(object blocker, bool blocked)
        {
            if (blocked)
                this.blockers.Add(blocker);
            else
                this.blockers.Remove(blocker);
        }

        public void SetIgnition(bool on)
        {
            if (on && this.blockers.Count > 0)
                return;
            this.engine.SetWorking(on);
        }
    }
}
