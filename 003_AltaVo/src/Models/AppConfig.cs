/*
 * Holds the app's settings for the projects folder, MySQL, tag file, driver executable, local
 * agent and remote client, with defaults set at construction. It builds two MySQL connection
 * strings: one for server-level work and one bound to a named database. IsValid checks only the
 * local paths and database fields.
 */
using System.Collections.Generic;

namespace AltaVo.Models;

public class AppConfig
{
    public string ProjectsRoot { get; set; } = string.Empty;

    // Database
    public string DbServer { get; set; } = "127.0.0.1";
    public int DbPort { get; set; } = 3306;
    public string DbUsername { get; set; } = "root";
    public string DbPassword { get; set; } = string.Empty;

    // Tag configuration
    public string TagFilePath { get; set; } = string.Empty;

    // Driver path
    public string AtDriverExePath { get; set; } = string.Empty;

    // Agent Settings
    public bool IsAgentEnabled { get; set; } = false;
    public int AgentPort { get; set; } = 8085;
    public string AgentToken { get; set; } = "ATPublishCloudSecretKey123";
    /// <summary>
    /// Keys match case-insensitively, so "Admin" and "admin" are the same user; assigning a new
    /// dictionary through the setter drops this comparer.
    /// </summary>
    public Dictionary<string, string> AgentUsers { get; set; } = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
    public bool AllowAutoRunWinExe { get; set; } = false;

    // Remote Client Settings
    public bool IsRemoteMode { get; set; } = false;
    public string RemoteServerUrl { get; set; } = "http://127.0.0.1:8085";
    public string RemoteToken { get; set; } = "<agent-token>";
    public string DefaultDeployer { get; set; } = string.Empty;

    public string GetConnectionString()
    {
        // There is no Database key, so statements must name their schema or switch to it first.
        return $"Server={DbServer};Port={DbPort};Uid={DbUsername};Pwd={DbPassword};SslMode=Disabled;";
    }

    public string GetConnectionStringForDb(string dbName)
    {
        return $"Server={DbServer};Port={DbPort};Database={dbName};Uid={DbUsername};Pwd={DbPassword};SslMode=Disabled;";
    }

    public bool IsValid()
    {
        // DbPassword is not checked, so an empty password passes, while a DbPort of 0 or below
        // fails.
        return !string.IsNullOrWhiteSpace(ProjectsRoot) &&
               !string.IsNullOrWhiteSpace(DbServer) &&
               DbPort > 0 &&
               !string.IsNullOrWhiteSpace(DbUsername) &&
               !string.IsNullOrWhiteSpace(TagFilePath) &&
               !string.IsNullOrWhiteSpace(AtDriverExePath);
    }
}
