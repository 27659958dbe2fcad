/*
 * Grill dryer switch and status, tied to a VehicleBase the caller supplies.
 */
using VehiclePhysics;

namespace VehicleDynamics
{
    public interface IGrillDryControl
    {
        bool GrillsAreDrying();

        void SetDryer(bool dryerEnabled);

        void SetVehiclePhysics(VehicleBase vehiclebase);
    }
}
