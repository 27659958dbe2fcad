/*
 * Track inputs pass through only while the vehicle's engine works and no blocker is registered;
 * otherwise both are stored as zero. SetVehicle must run before SetTracksInput, which reads the
 * engine. AreTracksMoving reports whether either stored input is nonzero.
 */
namespace VehicleDynamics
{
    public class Tracks : ITracks, IVehicleReliant
    {
        /// <summary>
        /// A blocker added twice counts once, so one SetBlocked(blocker, false) releases it.
        /// </summary>
        private System.Collections.Generic.HashSet<object> blockers = new System.Collections.Generic.HashSet<object>();
        private IEngine engine;
        private float leftInput;
        private float rightInput;

        public void SetVehicle(Vehicle vehicle)
        {
            this.engine = vehicle.GetInteriorComponent<IEngine>();
        }

        public void SetBlocked(object blocker, bool blocked)
        {
            if (blocked)
                this.blockers.Add(blocker);
            else
                this.blockers.Remove(blocker);
        }

        public void SetTracksInput(float left, float right)
        {
            // The check runs only when input arrives: a later engine start or unblock leaves
            // stored zeros in place until the input is sent again.
            bool canMove = this.engine.IsWorking() && this.blockers.Count == 0;
            this.leftInput = canMove ? left : 0.0f;
            this.rightInput = canMove ? right : 0.0f;
        }

        public bool AreTracksMoving()
        {
            return this.leftInput != 0f || this.rightInput != 0f;
        }
    }
}
