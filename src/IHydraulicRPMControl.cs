/*
 * Sets, reads and caps the accelerator that the engine rpm follows.
 */
namespace VehicleDynamics
{
    public interface IHydraulicRPMControl
    {
        void SetAccelerator(float value);

        float GetAccelerator();

        void CapAcceleratorToValue(float cap);
    }
}
