namespace QUADANIX.iWinTools.Logger
{
    /// <summary>
    /// When a data logger writes its row.
    /// </summary>
    public enum UpdateType
    {
        OnDemand
    }
}
