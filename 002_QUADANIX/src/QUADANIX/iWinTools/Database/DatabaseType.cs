namespace QUADANIX.iWinTools.Database
{
    /// <summary>
    /// The database server a setting points at.
    /// </summary>
    public enum DatabaseType
    {
        MySQL
    }
}
