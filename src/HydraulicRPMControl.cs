/*
 * Stores an accelerator clamped to 0..1 and reads it back no higher than a cap that starts at 1;
 * 0.8 under a cap of 0.5 reads 0.5.
 */
using UnityEngine;

namespace VehicleDynamics
{
    public class HydraulicRPMControl : IHydraulicRPMControl
    {
        private float accelerator;
        private float accelerationCap = 1f;

        public void SetAccelerator(float value)
        {
            this.accelerator = Mathf.Clamp01(value);
        }

        public float GetAccelerator()
        {
            return System.Math.Min(this.accelerator, this.accelerationCap);
        }

        public void CapAcceleratorToValue(float cap)
        {
            this.accelerationCap = cap;
        }
    }
}
