/*
 * Implements the backhoe arm on top of Excavator. Each input method accepts a value only while it
 * is non-zero, the engine works, the arm is enabled and nothing blocks it. It then passes or drops
 * the value depending on whether it pushes into the current collision direction. Settings reach
 * the base in the constructor, and SetVehicle must bind the vehicle before any input is sent; the
 * bucket is driven through the control's front-bucket channel with its sign flipped.
 */
using UnityEngine;

namespace VehicleDynamics
{
    public class ExcavatorBackhoe : Excavator, IExcavatorBackhoe, IExcavator, IVehicleReliant
    {
        private ExcavatorBackhoeSettings settings;

        public ExcavatorBackhoe(ExcavatorBackhoeSettings _settings)
        {
            this.settings = _settings;
            this.SetSettings(_settings);
        }

        public void SetVehicle(Vehicle vehicle)
        {
            this.SetVehicleInParent(vehicle);
        }

        /// <summary>
        /// The collision direction is taken into the swing transform's frame and dead-zoned, and
        /// motion passes when its sign agrees with local x or x is zero. For example, local x of
        /// -0.5 passes input -0.7 and zeroes 0.7, while the joint still counts as working.
        /// </summary>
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
                Vector3 localDirection = this.RoundToZero(this.BoomValues.orientationTransform.InverseTransformDirection(this.collisionDirection));
                if (input < 0f && localDirection.y <= 0f || input > 0f && localDirection.y >= 0f || input == 0f)
                {
                    this.excavatorControl.boomInput = input;
                }
                else
                {
                    // Against a collision the boom stops outright in Aguilon mode. Otherwise it is
                    // let through, scaled by hydraulic compression, which starts near zero and
                    // grows while the input is held.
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
                // The arm check uses the swing transform's frame and its y axis.
                Vector3 localDirection = this.RoundToZero(this.SwingValues.orientationTransform.InverseTransformDirection(this.collisionDirection));
                if (input < 0f && localDirection.y <= 0f || input > 0f && localDirection.y >= 0f || input == 0f)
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
            // The sign is inverted before every check, so the collision test sees the flipped
            // value.
            input = -input;
            if (input != 0f && this.IsOn() && (this.Enabled && !this.isBlocked))
            {
                this.RearBucketValues.isWorking = true;
                Vector3 localDirection = this.RoundToZero(this.RearBucketValues.orientationTransform.InverseTransformDirection(this.collisionDirection));
                if (input < 0f && localDirection.y <= 0f || input > 0f && localDirection.y >= 0f || input == 0f)
                {
                    // The input goes to the front-bucket channel, while the working state is kept
                    // in RearBucketValues, whose frame is the fourth miscellaneous transform.
                    this.excavatorControl.frontBucketInput = input;
                    return;
                }
                this.excavatorControl.frontBucketInput = 0.0f;
            }
            else
            {
                this.RearBucketValues.isWorking = false;
                this.excavatorControl.frontBucketInput = 0.0f;
            }
        }

        /// <summary>
        /// Returns the already-inverted value stored in the control.
        /// </summary>
        public float GetBucketInput()
        {
            return this.excavatorControl.frontBucketInput;
        }

        public float BucketPosition => this.excavatorControl.frontBucketPosition;

        public Quaternion BucketLocalRotation => this.excavatorControl.frontBucketJoint.transform.localRotation;
    }
}
