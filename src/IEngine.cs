/*
 * Read-only view of an engine: its rpm range, current rpm and running state.
 */
namespace VehicleDynamics
{
    public interface IEngine
    {
        float IdleRpm { get; }

        float MaxRpm { get; }

        float Rpm();

        bool IsWorking();
    }
}
