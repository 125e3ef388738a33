namespace QUADANIX.iEnergyTools.Power
{
    /// <summary>
    /// Power units whose values are their size in watts; kW is 1000.
    /// </summary>
    public enum PowerUnit
    {
        W = 1,
        kW = 1000,
        MW = 1000000
    }
}
