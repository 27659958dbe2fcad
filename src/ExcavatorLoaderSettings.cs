/*
 * Loader settings that add a track interlock for front bucket opening and a level-cylinder switch.
 */
namespace VehicleDynamics
{
    public class ExcavatorLoaderSettings : ExcavatorSettings
    {
        public bool areTracksBlockingBucketOpening;
        public bool usesLevelCylinder;
    }
}
