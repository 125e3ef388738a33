/*
 * Names the statistic kept for a parameter: maximum, average or minimum.
 */
namespace QUADANIX.iEnergyTools.Parameter
{
    public enum ParameterDataType
    {
        Maximum,
        Average,
        Minimum,
    }
}
