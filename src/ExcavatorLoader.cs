/*
 * Implements the loader-excavator on top of Excavator, with a rear bucket plus a front bucket and
 * pedal readouts. Most input methods require non-zero input, a working engine, Enabled and no
 * blockers. They then compare the input's sign with the collision direction in a joint's local
 * frame. The front bucket instead checks whether track motion forbids opening it. SetVehicle must
 * run before any input: it binds the base, applies the level-cylinder setting to the control and
 * finds the tracks.
 */
using UnityEngine;

namespace VehicleDynamics
{
    public class ExcavatorLoader : Excavator, IExcavatorLoader, IExcavator, IVehicleReliant
    {
        private ExcavatorLoaderSettings settings;
        private ITracks tracks;

        public ExcavatorLoader(ExcavatorLoaderSettings _settings)
        {
            this.settings = _settings;
            this.SetSettings(_settings);
        }

        public void SetVehicle(Vehicle vehicle)
        {
            this.SetVehicleInParent(vehicle);
            // With a level cylinder the control auto-levels, and SetArmInput then checks
            // collisions along a different axis.
            this.excavatorControl.autoLeveling = this.settings.usesLevelCylinder;
            this.tracks = vehicle.GetInteriorComponent<ITracks>();
        }

        public void SetSwingInput(float input)
        {
            if (input != 0f && this.IsOn() && (this.Enabled && !this.isBlocked))
            {
                this.SwingValues.isWorking = true;
                Vector3 localDirection = this.RoundToZero(this.SwingValues.orientationTransform.InverseTransformDirection(this.collisionDirection));
                if (input > 0f && localDirection.x >= 0f || input < 0f && localDirection.x <= 0f || input == 0f)
                {
                    this.excavatorControl.swingInput = input;
                    return;
                }
                this.excavatorControl.swingInput = 0.0f;
            }
            else
            {
                this.SwingValues.isWorking = false;
                this.excavatorControl.swingInput = 0.0f;
            }
        }

        public void SetBoomInput(float input)
        {
            if (input != 0f && this.IsOn() && (this.Enabled && !this.isBlocked))
            {
                this.BoomValues.isWorking = true;
                // Only the y component, in the boom's frame, of the dead-zoned collision direction
                // matters here.
                float y = this.RoundToZero(this.BoomValues.orientationTransform.InverseTransformDirection(this.collisionDirection)).y;
                if (input < 0f && y <= 0f || input > 0f && y >= 0f || input == 0f)
                {
                    this.excavatorControl.boomInput = input;
                }
                else
                {
                    // Against a collision, Aguilon mode stops the boom. Otherwise the input is let
                    // through, scaled by hydraulic compression that grows while the input is held.
                    if (this.IsAguilonModeResolve())
                    {
                        this.excavatorControl.boomInput = 0.0f;
                        return;
                    }
                    this.excavatorControl.boomInput = input * this.HydraulicCompresionFactor(input, ref this.BoomValues);
                }
            }
            else
            {
                this.BoomValues.isWorking = false;
                this.excavatorControl.boomInput = 0.0f;
            }
        }

        public void SetArmInput(float input)
        {
            if (input != 0f && this.IsOn() && (this.Enabled && !this.isBlocked))
            {
                this.ArmValues.isWorking = true;
                // With a level cylinder the arm is tested against z in the swing frame; otherwise
                // it is tested against y in the arm frame.
                float collisionAxis = !this.settings.usesLevelCylinder ? this.RoundToZero(this.ArmValues.orientationTransform.InverseTransformDirection(this.collisionDirection)).y : this.RoundToZero(this.SwingValues.orientationTransform.InverseTransformDirection(this.collisionDirection)).z;
                if (input < 0f && collisionAxis <= 0f || input > 0f && collisionAxis >= 0f || input == 0f)
                {
                    this.excavatorControl.armInput = input;
                    return;
                }
                this.excavatorControl.armInput = 0.0f;
            }
            else
            {
                this.ArmValues.isWorking = false;
                this.excavatorControl.armInput = 0.0f;
            }
        }

        public void SetBucketInput(float input)
        {
            if (input != 0f && this.IsOn() && (this.Enabled && !this.isBlocked))
            {
                this.RearBucketValues.isWorking = true;
                Vector3 localDirection = this.RoundToZero(this.RearBucketValues.orientationTransform.InverseTransformDirection(this.collisionDirection));
                // A negative input needs both y and z to be non-positive, while a positive input
                // needs only y to be non-negative. A collision with positive z therefore blocks
                // only the negative direction.
                if (input < 0f && localDirection.y <= 0f && localDirection.z <= 0f || input > 0f && localDirection.y >= 0f || input == 0f)
                {
                    this.excavatorControl.rearBucketInput = input;
                    return;
                }
                this.excavatorControl.rearBucketInput = 0.0f;
            }
            else
            {
                this.RearBucketValues.isWorking = false;
                this.excavatorControl.rearBucketInput = 0.0f;
            }
        }

        public void SetFrontBucketInput(float input)
        {
            // The front bucket has no collision check; only the tracks can block it, through
            // CanBucketBeOpened.
            if (input != 0f && this.IsOn() && (this.Enabled && this.CanBucketBeOpened() && !this.isBlocked))
            {
                this.FrontBucketValues.isWorking = true;
                this.excavatorControl.frontBucketInput = input;
            }
            else
            {
                this.FrontBucketValues.isWorking = false;
                this.excavatorControl.frontBucketInput = 0.0f;
            }
        }

        public float GetBucketInput()
        {
            return this.excavatorControl.rearBucketInput;
        }

        public float GetFrontBucketInput()
        {
            return this.excavatorControl.frontBucketInput;
        }

        public float BucketPosition => this.excavatorControl.rearBucketPosition;

        public float FrontBucketPosition => this.excavatorControl.frontBucketPosition;

        /// <summary>
        /// Splits the signed front bucket input into two pedals: 0.6 reads as open 0.6, and -0.6
        /// reads as close 0.6 through GetCloseBucketPedal.
        /// </summary>
        public float GetOpenBucketPedal()
        {
            float openBucketPedal = 0.0f;
            if (this.excavatorControl.frontBucketInput > 0f)
                openBucketPedal = this.excavatorControl.frontBucketInput;
            return openBucketPedal;
        }

        public float GetCloseBucketPedal()
        {
            float closeBucketPedal = 0.0f;
            if (this.excavatorControl.frontBucketInput < 0f)
                closeBucketPedal = Mathf.Abs(this.excavatorControl.frontBucketInput);
            return closeBucketPedal;
        }

        public Quaternion BucketLocalRotation => this.excavatorControl.rearBucketJoint.transform.localRotation;

        public Quaternion FrontBucketLocalRotation => this.excavatorControl.frontBucketJoint.transform.localRotation;

        public bool IsBucketOpeningWorking()
        {
            return this.FrontBucketValues.isWorking;
        }

        /// <summary>
        /// When the settings flag is off, the track state is not read at all.
        /// </summary>
        private bool CanBucketBeOpened()
        {
            return !this.settings.areTracksBlockingBucketOpening || !this.tracks.AreTracksMoving();
        }
    }
}
