using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using AltaVo.Models;

namespace AltaVo.Services;

/// <summary>
/// Keeps the deployment records as JSON in deploy_history.json beside the program, newest first. The window and the
/// agent write from different threads, so every read and write holds one lock.
/// </summary>
public static class DeployHistoryManager
{
    private static readonly object _lock = new object();

    public static string HistoryFilePath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "deploy_history.json");

    /// <summary>
    /// A missing or unreadable file gives an empty history.
    /// </summary>
    public static List<DeployRecord> LoadHistory()
    {
        lock (_lock)
        {
            try
            {
                if (File.Exists(HistoryFilePath))
                {
                    return JsonSerializer.Deserialize<List<DeployRecord>>(File.ReadAllText(HistoryFilePath)) ?? new List<DeployRecord>();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error reading deployment history: " + ex.Message);
            }
            return new List<DeployRecord>();
        }
    }

    public static DeployRecord? GetRecord(string id)
    {
        return LoadHistory().FirstOrDefault(r => r.Id == id);
    }

    public static void AddRecord(DeployRecord record)
    {
        lock (_lock)
        {
            List<DeployRecord> history = LoadHistory();
            history.Insert(0, record);
            Save(history);
        }
    }

    /// <summary>
    /// Replaces the record with the same Id.
    /// </summary>
    public static void UpdateRecord(DeployRecord record)
    {
        lock (_lock)
        {
            List<DeployRecord> history = LoadHistory();
            int index = history.FindIndex(r => r.Id == record.Id);
            if (index >= 0)
            {
                history[index] = record;
                Save(history);
            }
        }
    }

    private static void Save(List<DeployRecord> history)
    {
        File.WriteAllText(HistoryFilePath, JsonSerializer.Serialize(history, new JsonSerializerOptions { WriteIndented = true }));
    }
}
