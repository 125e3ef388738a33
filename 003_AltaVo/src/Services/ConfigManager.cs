using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using AltaVo.Models;

namespace AltaVo.Services;

/// <summary>
/// Loads and saves the AppConfig as JSON in config.json beside the program.
/// </summary>
public static class ConfigManager
{
    public static string ConfigFilePath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.json");

    /// <summary>
    /// A missing or unreadable file gives the defaults.
    /// </summary>
    public static AppConfig LoadConfig()
    {
        try
        {
            if (File.Exists(ConfigFilePath))
            {
                AppConfig config = JsonSerializer.Deserialize<AppConfig>(File.ReadAllText(ConfigFilePath)) ?? new AppConfig();
                // The deserializer builds the dictionary with the default comparer; user names stay case-insensitive.
                config.AgentUsers = new Dictionary<string, string>(config.AgentUsers ?? new Dictionary<string, string>(), StringComparer.OrdinalIgnoreCase);
                return config;
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("Error reading configuration: " + ex.Message);
        }
        return new AppConfig();
    }

    public static bool SaveConfig(AppConfig config)
    {
        try
        {
            File.WriteAllText(ConfigFilePath, JsonSerializer.Serialize(config, new JsonSerializerOptions { WriteIndented = true }));
            return true;
        }
        catch (Exception ex)
        {
            Console.WriteLine("Error saving configuration: " + ex.Message);
            return false;
        }
    }
}
