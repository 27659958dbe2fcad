/*
 * Settings type for the backhoe that adds nothing to ExcavatorSettings.
 */
namespace VehicleDynamics
{
    public class ExcavatorBackhoeSettings : ExcavatorSettings
    {
    }
}
