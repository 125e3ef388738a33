namespace QUADANIX.iWinTools.Trend
{
    /// <summary>
    /// How a real-time trend goes on once it holds SampleNumInTrend samples: Scroll drops the oldest sample and
    /// moves the time axis on; Wipe clears the trend and draws the next sweep from the left again.
    /// </summary>
    public enum UpdateType
    {
        Scroll,
        Wipe
    }
}
