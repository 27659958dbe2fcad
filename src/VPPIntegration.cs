using UnityEngine;

namespace VehicleDynamics
{
    public class VPPIntegration : MonoBehaviour
    {
        // Swing, boom, arm and rear bucket orientation, in that order.
        public Transform[] miscellaneousTransforms;
    }
}
