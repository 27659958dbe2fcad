/*
 * Switches a given ignition failure cause on or off.
 */
namespace VehicleDynamics
{
    public interface IExcavatorIgnitionFailure
    {
        void SetIgnitionFailure(ExcavatorIgnitionFailure.Cause cause, bool enable);
    }
}
