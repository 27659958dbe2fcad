/*
 * Applies swing priority modes by rewriting the excavator's swing speed modifier from the current
 * boom and arm inputs. N1 lowers the swing rate with boom input, N3 raises it with arm input, and
 * N2 restores it to 1.
 */
using UnityEngine;

namespace VehicleDynamics
{
    public class ExcavatorPriorityModes : IExcavatorPriorityModes, IVehicleReliant
    {
        private IExcavator excavator;

        public ExcavatorPriorityModes.Mode PriorityMode { get; private set; }

        public void SetPriorityMode(
          ExcavatorPriorityModes.Mode mode,
          float swing,
          float boom,
          float arm)
        {
            this.PriorityMode = mode;
            switch (mode)
            {
                case ExcavatorPriorityModes.Mode.N1:
                    // MathUtils.Scale maps a boom magnitude of 0 to 1 and a magnitude of 1 to 0.8;
                    // the sign of the input is dropped.
                    this.excavator.SetSwingSpeedRate(MathUtils.Scale(Mathf.Abs(boom), 0.0f, 1f, 1f, 0.8f));
                    break;
                case ExcavatorPriorityModes.Mode.N2:
                    this.excavator.SetSwingSpeedRate(1f);
                    break;
                case ExcavatorPriorityModes.Mode.N3:
                    this.excavator.SetSwingSpeedRate(MathUtils.Scale(Mathf.Abs(arm), 0.0f, 1f, 1f, 1.2f));
                    break;
            }
        }

        public void SetVehicle(Vehicle vehicle)
        {
            // Must run before SetPriorityMode, which calls through this reference.
            this.excavator = vehicle.GetInteriorComponent<IExcavator>();
        }

        public enum Mode
        {
            N1,
            N2,
            N3,
        }
    }
}
