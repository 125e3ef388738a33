/*
 * Selects whether power data is treated as energy or as price.
 */
namespace QUADANIX.iEnergyTools.Power
{
    public enum PowerDataType
    {
        Energy, Price
    }
}
