/*
 * Lists the kinds of data value; only Float is defined.
 */
namespace QUADANIX.iEnergyTools.Core
{
    public enum DataType
    {
        Float
    }
}
