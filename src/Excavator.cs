/*
 * Holds the shared core of the excavator arms. It binds to the vehicle's engine,
 * ExcavatorLoaderControl and collision checkers, caches each joint's base rates, gravity and
 * orientation transform, and exposes inputs, positions and rotations. A joint's speed is its base
 * rate times a per-joint modifier times an overall rate, which is the product of all registered
 * modifiers. The collision checkers feed an averaged collision direction that subclasses use to
 * refuse motion into an obstacle, and contact also raises input gravity on every joint.
 * SetVehicleInParent must run before any other call, since it creates the collections and cached
 * values that everything else reads.
 */
using UnityEngine;
using VehiclePhysics.Specialized;

namespace VehicleDynamics
{
    public partial class Excavator
    {
        /// <summary>
        /// Checked by the subclasses' input methods; BackhoeLoader switches it through
        /// IExcavatorBackhoe.
        /// </summary>
        public bool Enabled { get; set; } = true;

        protected VehiclePhysics.Specialized.ExcavatorLoaderControl excavatorControl;
        /// <summary>
        /// True while at least one blocker is registered through SetBlocked.
        /// </summary>
        protected bool isBlocked;
        /// <summary>
        /// The averaged, normalized collision direction built by OnCollision; it is zero when no
        /// checker reports contact.
        /// </summary>
        protected Vector3 collisionDirection;
        protected Excavator.JointPhysicsValues SwingValues;
        protected Excavator.JointPhysicsValues BoomValues;
        protected Excavator.JointPhysicsValues ArmValues;
        protected Excavator.JointPhysicsValues RearBucketValues;
        protected Excavator.JointPhysicsValues FrontBucketValues;
        private ExcavatorSettings settings;
        private IEngine engine;
        private CollisionChecker[] collisionCheckers;
        /// <summary>
        /// Distinct objects currently blocking the arm; each one counts only once.
        /// </summary>
        private System.Collections.Generic.List<object> blockersList;
        /// <summary>
        /// Holds one rate per identity, and the product of all of them becomes overallSpeedRate.
        /// </summary>
        private System.Collections.Generic.Dictionary<object, float> rateModifiersDict;
        private float overallSpeedRate = 1f;

        protected void SetVehicleInParent(Vehicle vehicle)
        {
            this.engine = vehicle.GetInteriorComponent<IEngine>();
            this.excavatorControl = vehicle.VehicleBase.GetComponent<ExcavatorLoaderControl>();
            // Passing true includes inactive children, so checkers on disabled objects are
            // subscribed as well.
            this.collisionCheckers = vehicle.VehicleBase.GetComponentsInChildren<CollisionChecker>(true);
            foreach (CollisionChecker collisionChecker in this.collisionCheckers)
                collisionChecker.OnCollision += this.OnCollision;
            this.blockersList = new System.Collections.Generic.List<object>();
            this.rateModifiersDict = new System.Collections.Generic.Dictionary<object, float>();
            // Must follow the excavatorControl lookup, because caching reads the control's current
            // rates.
            this.CacheJointsInfo(vehicle);
        }

        protected void SetSettings(ExcavatorSettings _settings)
        {
            this.settings = _settings;
        }

        public void SetSwingSpeedRate(float value)
        {
            this.SwingValues.modifiedSpeedRate = value;
            // Swing has a single rate, so only its extend base is used. For example, base 2,
            // modifier 0.8 and overall 0.85 give 1.36.
            this.excavatorControl.swingRate = this.SwingValues.baseExtendRate * this.SwingValues.modifiedSpeedRate * this.overallSpeedRate;
        }

        public void SetBoomSpeedRate(float value)
        {
            this.BoomValues.modifiedSpeedRate = value;
            this.excavatorControl.boomContractRate = this.BoomValues.baseContractRate * this.BoomValues.modifiedSpeedRate * this.overallSpeedRate;
            this.excavatorControl.boomExtendRate = this.BoomValues.baseExtendRate * this.BoomValues.modifiedSpeedRate * this.overallSpeedRate;
        }

        public void SetArmSpeedRate(float value)
        {
            this.ArmValues.modifiedSpeedRate = value;
            this.excavatorControl.armContractRate = this.ArmValues.baseContractRate * this.ArmValues.modifiedSpeedRate * this.overallSpeedRate;
            this.excavatorControl.armExtendRate = this.ArmValues.baseExtendRate * this.ArmValues.modifiedSpeedRate * this.overallSpeedRate;
        }

        public bool AguilonMode { get; private set; }

        public void SetAguilonMode(bool _enable)
        {
            this.AguilonMode = _enable;
        }

        /// <summary>
        /// Adding a blocker that is already present, or removing one that is absent, changes
        /// nothing. The arm therefore stays blocked until every blocker that set it has cleared it.
        /// </summary>
        public void SetBlocked(object blocker, bool blocked)
        {
            if (blocked)
            {
                if (!this.blockersList.Contains(blocker))
                    this.blockersList.Add(blocker);
            }
            else if (this.blockersList.Contains(blocker))
                this.blockersList.Remove(blocker);
            if (this.isBlocked == this.blockersList.Count > 0)
                return;
            this.isBlocked = this.blockersList.Count > 0;
        }

        /// <summary>
        /// A repeated identity overwrites its earlier rate instead of stacking with it. The product
        /// is then rebuilt from all entries, so 0.85 and 1.2 give 1.02, and the swing, boom and arm
        /// rates are rewritten with it.
        /// </summary>
        public void SetOverallSpeedRate(object identity, float rate)
        {
            if (!this.rateModifiersDict.ContainsKey(identity))
                this.rateModifiersDict.Add(identity, rate);
            else
                this.rateModifiersDict[identity] = rate;
            this.overallSpeedRate = 1f;
            foreach (float modifier in this.rateModifiersDict.Values)
                this.overallSpeedRate *= modifier;
            this.excavatorControl.swingRate = this.SwingValues.baseExtendRate * this.SwingValues.modifiedSpeedRate * this.overallSpeedRate;
            this.excavatorControl.boomContractRate = this.BoomValues.baseContractRate * this.BoomValues.modifiedSpeedRate * this.overallSpeedRate;
            this.excavatorControl.boomExtendRate = this.BoomValues.baseExtendRate * this.BoomValues.modifiedSpeedRate * this.overallSpeedRate;
            this.excavatorControl.armContractRate = this.ArmValues.baseContractRate * this.ArmValues.modifiedSpeedRate * this.overallSpeedRate;
            this.excavatorControl.armExtendRate = this.ArmValues.baseExtendRate * this.ArmValues.modifiedSpeedRate * this.overallSpeedRate;
        }

        public float GetSwingInput()
        {
            return this.excavatorControl.swingInput;
        }

        public float GetBoomInput()
        {
            return this.excavatorControl.boomInput;
        }

        public float GetArmInput()
        {
            return this.excavatorControl.armInput;
        }

        public float SwingPosition => this.excavatorControl.swingPosition;

        public float BoomPosition => this.excavatorControl.boomPosition;

        public float ArmPosition => this.excavatorControl.armPosition;

        public Quaternion SwingLocalRotation => this.excavatorControl.swingJoint.transform.localRotation;

        public Quaternion BoomLocalRotation => this.excavatorControl.boomJoint.transform.localRotation;

        public Quaternion ArmLocalRotation => this.excavatorControl.armJoint.transform.localRotation;

        public bool IsSwingWorking()
        {
            return this.SwingValues.isWorking;
        }

        public bool IsBoomWorking()
        {
            return this.BoomValues.isWorking;
        }

        public bool IsArmWorking()
        {
            return this.ArmValues.isWorking;
        }

        /// <summary>
        /// Reports the rear bucket's working flag, which both subclasses set in their
        /// SetBucketInput.
        /// </summary>
        public bool IsBucketWorking()
        {
            return this.RearBucketValues.isWorking;
        }

        protected bool IsOn()
        {
            return this.engine.IsWorking();
        }

        /// <summary>
        /// True when the settings force Aguilon mode on or it has been switched on at runtime.
        /// </summary>
        protected bool IsAguilonModeResolve()
        {
            return this.settings.isAguilonModeAlwaysActive || this.AguilonMode;
        }

        protected Vector3 RoundToZero(Vector3 value)
        {
            return new Vector3(this.RoundToZero(value.x), this.RoundToZero(value.y), this.RoundToZero(value.z));
        }

        /// <summary>
        /// The joint is passed by ref because JointPhysicsValues is a struct; without ref the
        /// compression level would change on a copy and be lost.
        /// </summary>
        protected float HydraulicCompresionFactor(
          float input,
          ref Excavator.JointPhysicsValues joint)
        {
            input = Mathf.Abs(input);
            // Below a magnitude of 0.1 the level resets. Otherwise it climbs by input times frame
            // time, clamped to 0..1, and the squared result gives a slow start. For example, input
            // 0.5 with 0.02 s frames adds 0.01 per frame, so after 50 frames the level is 0.5 and
            // the factor is 0.25.
            if (input < 0.1f)
                joint.hydraulicCompressionLevel = 0.0f;
            else
                joint.hydraulicCompressionLevel = Mathf.Clamp01(joint.hydraulicCompressionLevel + input * Time.deltaTime);
            return Mathf.Pow(joint.hydraulicCompressionLevel, 2f);
        }

        private void CacheJointsInfo(Vehicle vehicle)
        {
            // Captures the control's values as authored, before any modifier changes them;
            // CollisionFriction and the speed methods restore from and scale these values.
            this.SwingValues.baseExtendRate = this.excavatorControl.swingRate;
            this.SwingValues.baseGravityFactor = this.excavatorControl.swingInputGravity;
            // miscellaneousTransforms must hold at least four entries, in the order swing, boom,
            // arm, rear bucket.
            this.SwingValues.orientationTransform = vehicle.VehicleBase.GetComponent<VPPIntegration>().miscellaneousTransforms[0];
            // Writes the rate back with modifier 1 while overallSpeedRate still has its initial
            // value of 1.
            this.SetSwingSpeedRate(1f);
            this.BoomValues.baseExtendRate = this.excavatorControl.boomExtendRate;
            this.BoomValues.baseContractRate = this.excavatorControl.boomContractRate;
            this.BoomValues.baseGravityFactor = this.excavatorControl.boomInputGravity;
            this.BoomValues.orientationTransform = vehicle.VehicleBase.GetComponent<VPPIntegration>().miscellaneousTransforms[1];
            this.SetBoomSpeedRate(1f);
            this.ArmValues.baseExtendRate = this.excavatorControl.armExtendRate;
            this.ArmValues.baseContractRate = this.excavatorControl.armContractRate;
            this.ArmValues.baseGravityFactor = this.excavatorControl.armInputGravity;
            this.ArmValues.orientationTransform = vehicle.VehicleBase.GetComponent<VPPIntegration>().miscellaneousTransforms[2];
            this.SetArmSpeedRate(1f);
            this.RearBucketValues.baseExtendRate = this.excavatorControl.rearBucketExtendRate;
            this.RearBucketValues.baseContractRate = this.excavatorControl.rearBucketContractRate;
            this.RearBucketValues.baseGravityFactor = this.excavatorControl.rearBucketInputGravity;
            this.RearBucketValues.orientationTransform = vehicle.VehicleBase.GetComponent<VPPIntegration>().miscellaneousTransforms[3];
            // The front bucket gets rates and gravity but no orientation transform.
            this.FrontBucketValues.baseExtendRate = this.excavatorControl.frontBucketExtendRate;
            this.FrontBucketValues.baseContractRate = this.excavatorControl.frontBucketContractRate;
            this.FrontBucketValues.baseGravityFactor = this.excavatorControl.frontBucketInputGravity;
        }

        /// <summary>
        /// Checkers reporting a zero direction are left out of the count, so the sum is averaged
        /// over the colliding ones only. For example, (1,0,0) and (0,1,0) among three checkers
        /// average to (0.5,0.5,0) and normalize to about (0.71,0.71,0).
        /// </summary>
        private void OnCollision()
        {
            int collidingCheckers = 0;
            this.collisionDirection = Vector3.zero;
            for (int index = 0; index < this.collisionCheckers.Length; ++index)
            {
                if (this.collisionCheckers[index].CollisionDirection != Vector3.zero)
                    ++collidingCheckers;
                this.collisionDirection += this.collisionCheckers[index].CollisionDirection;
            }
            if (collidingCheckers > 0)
                this.collisionDirection /= collidingCheckers;
            // Normalizing a zero vector leaves it zero, so the absence of contact still reads as
            // none below.
            this.collisionDirection.Normalize();
            this.CollisionFriction(this.collisionDirection != Vector3.zero);
        }

        /// <summary>
        /// During contact every joint's input gravity is raised to 100, and the cached base values
        /// are restored once contact ends.
        /// </summary>
        private void CollisionFriction(bool enable)
        {
            this.excavatorControl.swingInputGravity = enable ? 100f : this.SwingValues.baseGravityFactor;
            this.excavatorControl.armInputGravity = enable ? 100f : this.ArmValues.baseGravityFactor;
            this.excavatorControl.boomInputGravity = enable ? 100f : this.BoomValues.baseGravityFactor;
            this.excavatorControl.rearBucketInputGravity = enable ? 100f : this.RearBucketValues.baseGravityFactor;
            this.excavatorControl.frontBucketInputGravity = enable ? 100f : this.FrontBucketValues.baseGravityFactor;
            // On contact the arm, boom and both bucket compression levels restart from zero; the
            // swing level is left as it is.
            if (!enable)
                return;
            this.ArmValues.hydraulicCompressionLevel = 0.0f;
            this.BoomValues.hydraulicCompressionLevel = 0.0f;
            this.RearBucketValues.hydraulicCompressionLevel = 0.0f;
            this.FrontBucketValues.hydraulicCompressionLevel = 0.0f;
        }

        /// <summary>
        /// Acts as a dead zone: magnitudes up to 0.1 become 0, so 0.08 gives 0 and -0.3 stays -0.3.
        /// </summary>
        private float RoundToZero(float value)
        {
            return Mathf.Abs(value) <= 0.1f ? 0.0f : value;
        }

        /// <summary>
        /// Per-joint cache: the base values come from the control at setup, and the remaining
        /// fields change at runtime.
        /// </summary>
        protected struct JointPhysicsValues
        {
            public float baseGravityFactor;
            public float baseContractRate;
            public float baseExtendRate;
            /// <summary>
            /// The per-joint multiplier set through the Set...SpeedRate methods.
            /// </summary>
            public float modifiedSpeedRate;
            public float hydraulicCompressionLevel;
            public bool isWorking;
            public Transform orientationTransform;
        }
    }
}
