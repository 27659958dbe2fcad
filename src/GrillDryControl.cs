/*
 * Holds a grill dryer on/off flag on a MonoBehaviour; GrillsAreDrying reports whatever SetDryer
 * last stored.
 */
using UnityEngine;
using VehiclePhysics;

namespace VehicleDynamics
{
    public class GrillDryControl : MonoBehaviour, IGrillDryControl
    {
        /// <summary>
        /// Stays false until SetDryer is called.
        /// </summary>
        private bool isDrying = false;

        public bool GrillsAreDrying()
        {
            return this.isDrying;
        }

        public void SetDryer(bool dryerEnabled)
        {
            this.isDrying = dryerEnabled;
        }

        public void SetVehiclePhysics(VehicleBase vehiclebase)
        {
        }
    }
}
