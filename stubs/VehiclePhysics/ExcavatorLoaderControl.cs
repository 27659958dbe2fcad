// Stand-in for Vehicle Physics Pro's ExcavatorLoaderControl: the fields that VPP's physics reads
// to move the excavator's joints and writes back as they move. It does not simulate. Not VPP.
using UnityEngine;

namespace VehiclePhysics.Specialized
{
    public class ExcavatorLoaderControl : MonoBehaviour
    {
        public bool autoLeveling;

        public float swingInput;
        public float swingInputGravity;
        public float swingPosition;
        public float swingRate;
        public Transform swingJoint;

        public float boomInput;
        public float boomInputGravity;
        public float boomPosition;
        public float boomExtendRate;
        public float boomContractRate;
        public Transform boomJoint;

        public float armInput;
        public float armInputGravity;
        public float armPosition;
        public float armExtendRate;
        public float armContractRate;
        public Transform armJoint;

        public float rearBucketInput;
        public float rearBucketInputGravity;
        public float rearBucketPosition;
        public float rearBucketExtendRate;
        public float rearBucketContractRate;
        public Transform rearBucketJoint;

        public float frontBucketInput;
        public float frontBucketInputGravity;
        public float frontBucketPosition;
        public float frontBucketExtendRate;
        public float frontBucketContractRate;
        public Transform frontBucketJoint;
    }
}
