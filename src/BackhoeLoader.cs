/*
 * Pairs a wheel-loader front arm and an excavator backhoe on one vehicle so that only the arm at
 * the driver's current seat is active. A factory builds the object only when both interior
 * components exist. Construction finds the cargo manager and the two cargo anchors, ordered front
 * to back, and starts with the backhoe disabled. Changing seat enables one arm, disables the other
 * and moves the cargo from the released anchor to the new one.
 */
using System;

namespace VehicleDynamics
{
    public class BackhoeLoader : IBackhoeLoader
    {
        private BackhoeLoader.SeatPositionType seatPosition;
        private IWheelLoader frontArm;
        private IExcavatorBackhoe backArm;
        private CargoAnchorSwitcher frontCargoAnchor;
        private CargoAnchorSwitcher backCargoAnchor;
        private CargoManager cargoManager;
        private Vehicle vehicle;

        /// <summary>
        /// Returns null unless the vehicle has both an IWheelLoader and an IExcavatorBackhoe
        /// interior component.
        /// </summary>
        public static BackhoeLoader CreateIfBackhoeLoader(Vehicle v)
        {
            IWheelLoader wheelLoader = v.GetInteriorComponent<IWheelLoader>();
            IExcavatorBackhoe excavatorBackhoe = v.GetInteriorComponent<IExcavatorBackhoe>();

            if (wheelLoader != null && excavatorBackhoe != null)
                return new BackhoeLoader(v, wheelLoader, excavatorBackhoe);

            return null;
        }

        private BackhoeLoader(Vehicle v, IWheelLoader frontArm, IExcavatorBackhoe backArm)
        {
            this.vehicle = v;
            this.frontArm = frontArm;
            this.backArm = backArm;
            this.cargoManager = v.GetComponentInChildren<CargoManager>();
            this.FindCargoAndAnchors(v);
            // seatPosition keeps its default value, front, so the backhoe is switched off to match
            // it.
            backArm.Enabled = false;
        }

        private void FindCargoAndAnchors(Vehicle v)
        {
            cargoManager = v.GetComponentInChildren<CargoManager>();
            CargoAnchorSwitcher[] anchors = v.GetComponentsInChildren<CargoAnchorSwitcher>();
            // The comparer returns 1 when a is not ahead of b, so the array ends up in descending
            // local z and index 0 is the anchor farthest forward in the vehicle's frame. At least
            // two anchors are needed, or the indexing below throws.
            Array.Sort(anchors, this.SortCargoAnchorSwitcher);
            frontCargoAnchor = anchors[0];
            backCargoAnchor = anchors[1];
        }

        private int SortCargoAnchorSwitcher(CargoAnchorSwitcher a, CargoAnchorSwitcher b)
        {
            float aForward = this.vehicle.transform.InverseTransformPoint(a.transform.position).z;
            float bForward = this.vehicle.transform.InverseTransformPoint(b.transform.position).z;
            return aForward <= bForward ? 1 : -1;
        }

        public BackhoeLoader.SeatPositionType SeatPosition => this.seatPosition;

        public void SetSeatPosition(BackhoeLoader.SeatPositionType position)
        {
            // Because the field starts as front, a first call with front returns here without
            // touching the arms or the anchors.
            if (this.seatPosition == position)
                return;
            switch (position)
            {
                case BackhoeLoader.SeatPositionType.front:
                    this.frontArm.ArmEnabled = true;
                    this.backArm.Enabled = false;
                    this.SetFrontCargoAnchor();
                    break;
                case BackhoeLoader.SeatPositionType.back:
                    this.frontArm.ArmEnabled = false;
                    this.backArm.Enabled = true;
                    this.SetBackCargoAnchor();
                    break;
            }
            this.seatPosition = position;
        }

        private void SetFrontCargoAnchor()
        {
            this.SwitchCargoAnchor(this.frontCargoAnchor, this.backCargoAnchor);
        }

        private void SetBackCargoAnchor()
        {
            this.SwitchCargoAnchor(this.backCargoAnchor, this.frontCargoAnchor);
        }

        /// <summary>
        /// Releases the cargo manager from the old anchor first, then anchors it to the new one.
        /// </summary>
        private void SwitchCargoAnchor(
          CargoAnchorSwitcher newAnchor,
          CargoAnchorSwitcher anchorToBeReleased)
        {
            anchorToBeReleased.Release(this.cargoManager);
            newAnchor.Anchor(this.cargoManager);
        }

        public enum SeatPositionType
        {
            front,
            back,
        }
    }
}
