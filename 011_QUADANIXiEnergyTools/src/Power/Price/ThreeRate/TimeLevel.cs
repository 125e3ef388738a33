/*
 * Tariff levels for periods under a three-rate price.
 */
namespace QUADANIX.iEnergyTools.Power.Price.ThreeRate
{
    /// <summary>
    /// 时段等级
    /// </summary>
    public enum TimeLevel
    {
        OffPreakHour, StandardHour, PeakHour
    }
}
