using UnityEngine;

namespace VehicleDynamics
{
    public class CargoManager : MonoBehaviour
    {
        // Where the load is held.
        public Transform anchor;
    }
}
