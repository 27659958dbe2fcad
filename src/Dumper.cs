/*
 * Wraps a DumperControl so that dump input and dump speed follow the engine. Each SetDumpInput
 * call rescales the contract and extend rates from the values captured at construction by an
 * RPM-based factor. It passes the input on only while the engine is working, and the remaining
 * properties read the control's state or hold flags.
 */
using UnityEngine;
using VehiclePhysics.Specialized;

namespace VehicleDynamics
{
    public class Dumper : IDumper
    {
        private DumperControl dumperControl;
        private IEngine engine;
        private bool floatingDump;
        private float initialDumpContractRate;
        private float initialDumpExtendRate;
        private const float MaxRpmPowerBoostModifier = 1.4f;

        /// <summary>
        /// Returns null when the vehicle base has no DumperControl.
        /// </summary>
        public static Dumper CreateIfDumper(Vehicle vehicle)
        {
            DumperControl dumperControl = vehicle.VehicleBase.GetComponent<DumperControl>();
            if (dumperControl != null)
            {
                return new Dumper(dumperControl, vehicle.GetInteriorComponent<IEngine>());
            }
            return null;
        }

        private Dumper(DumperControl dumperControl, IEngine engine)
        {
            this.engine = engine;
            this.dumperControl = dumperControl;
            // The base rates are cached once so that each call scales from them instead of
            // compounding on the previous result.
            this.initialDumpExtendRate = dumperControl.extendRate;
            this.initialDumpContractRate = dumperControl.contractRate;
        }

        public void SetDumpInput(float input)
        {
            // MathUtils.Scale is given idle RPM mapped to 1 and max RPM mapped to 1.4, so a base
            // extend rate of 0.5 becomes 0.7 at max RPM.
            float factor = MathUtils.Scale(this.engine.Rpm(), this.engine.IdleRpm, this.engine.MaxRpm, 1f, MaxRpmPowerBoostModifier);
            this.dumperControl.contractRate = this.initialDumpContractRate * factor;
            this.dumperControl.extendRate = this.initialDumpExtendRate * factor;
            // With the engine off the control gets zero input, although the rates are still
            // updated.
            this.dumperControl.input = this.engine.IsWorking() ? input : 0.0f;
        }

        public Quaternion DumpLocalRotation => this.dumperControl.dumpBodyJoint.transform.localRotation;

        public float DumpPosition => this.dumperControl.position;

        public bool FloatingDump
        {
            get => this.floatingDump;
            set => this.floatingDump = value;
        }

        public bool FixedDump { get; set; }

        public bool IsDumpGoingUp { get; set; }

        public bool IsDumpGoingDown { get; set; }
    }
}
