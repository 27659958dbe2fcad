/*
 * Ignition switch that callers can hold off by registering as blockers.
 */
namespace VehicleDynamics
{
    public interface IIgnitionController
    {
        void SetBlocked(object blocker, bool blocked);

        void SetIgnition(bool on);
    }
}
