/*
 * Energy units whose values equal the matching power units' size in watts.
 */
namespace QUADANIX.iEnergyTools.Power
{
    public enum EnergyUnit
    {
        Wh = (int)PowerUnit.W,
        kWh = (int)PowerUnit.kW,
        MWh = (int)PowerUnit.MW
    }
}
