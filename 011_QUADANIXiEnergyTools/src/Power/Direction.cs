/*
 * Sign of a flow, with the values -1, 0 and 1.
 */
namespace QUADANIX.iEnergyTools.Power
{
    public enum Direction
    {
        Negative = -1,
        Zero = 0,
        Positive = 1,
    }
}
