/*
 * Adds a front bucket to IExcavator: its input, position, rotation and opening check, and the open
 * and close pedal values taken from that input.
 */
using UnityEngine;

namespace VehicleDynamics
{
    public interface IExcavatorLoader : IExcavator
    {
        void SetFrontBucketInput(float input);

        float GetFrontBucketInput();

        float FrontBucketPosition { get; }

        float GetOpenBucketPedal();

        float GetCloseBucketPedal();

        Quaternion FrontBucketLocalRotation { get; }

        bool IsBucketOpeningWorking();
    }
}
