// Stand-in for Vehicle Physics Pro's VehicleBase: the vehicle's physics component. Not VPP.
using UnityEngine;

namespace VehiclePhysics
{
    public class VehicleBase : MonoBehaviour
    {
    }
}
