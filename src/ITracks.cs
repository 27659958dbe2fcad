/*
 * Track drive input, with blocking by caller and a moving query.
 */
namespace VehicleDynamics
{
    public interface ITracks
    {
        void SetBlocked(object blocker, bool blocked);

        void SetTracksInput(float left, float right);

        bool AreTracksMoving();
    }
}
