// Stand-in for Vehicle Physics Pro's DumperControl: the fields that VPP's physics reads to move
// the dump body and writes back as it moves. It does not simulate. Not VPP.
using UnityEngine;

namespace VehiclePhysics.Specialized
{
    public class DumperControl : MonoBehaviour
    {
        public float input;
        public float extendRate;
        public float contractRate;
        public float position;
        public Transform dumpBodyJoint;
    }
}
