/*
 * Authorable asset holding the excavator options read by the backhoe, the loader and the
 * ignition-failure logic.
 */
using UnityEngine;

namespace VehicleDynamics
{
    public class ExcavatorSettings : ScriptableObject
    {
        public bool isAguilonModeAlwaysActive;
        public bool hasPowerModes;
        public bool hasPriorityModes;
        /// <summary>
        /// Defaults to LockHydraulics, under which an unlocked-hydraulics fault blocks the tracks
        /// and the arm instead of the ignition.
        /// </summary>
        public ExcavatorSettings.IgnitionLockType ignitionLockType = ExcavatorSettings.IgnitionLockType.LockHydraulics;

        public enum IgnitionLockType
        {
            NoIgnition,
            LockHydraulics,
        }
    }
}
