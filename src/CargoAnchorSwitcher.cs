/*
 * Sets a CargoManager's anchor to this switcher's transform; Release clears it only while this
 * switcher still holds it, leaving another switcher's anchor in place.
 */
using UnityEngine;

namespace VehicleDynamics
{
    public class CargoAnchorSwitcher : MonoBehaviour
    {
        public void Anchor(CargoManager cargoManager)
        {
            cargoManager.anchor = this.transform;
        }

        public void Release(CargoManager cargoManager)
        {
            if (cargoManager.anchor == this.transform)
                cargoManager.anchor = null;
        }
    }
}
