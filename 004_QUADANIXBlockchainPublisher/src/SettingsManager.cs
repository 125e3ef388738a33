/*
 * Stores application state in two places. AppSettings and the publish history are saved as
 * indented JSON under the user's roaming application-data folder. The wallet private key and the
 * Pinata keys go to the Windows Credential Manager through the CredentialManagement library.
 * Loading does not throw for a missing or unreadable file; it falls back to defaults or an empty
 * list. History is read, changed and fully rewritten on each update, kept newest first and capped
 * at 100 entries.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using CredentialManagement;

namespace QUADANIX.BlockchainPublisher
{
    public class SettingsManager
    {
        private const string APP_NAME = "QUADANIX_BlockchainPublisher";
        private static readonly string SETTINGS_FILE = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QUADANIX", "BlockchainPublisher", "settings.json");
        private static readonly string HISTORY_FILE = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QUADANIX", "BlockchainPublisher", "history.json");

        public AppSettings Load()
        {
            // Any %VAR% tokens in the path are expanded before the file check.
            string path = Environment.ExpandEnvironmentVariables(SETTINGS_FILE);
            if (!File.Exists(path))
                return new AppSettings();

            // Any read or parse error gives default settings. A corrupt file therefore resets the
            // options in memory until the next Save overwrites it.
            try
            {
                string json = File.ReadAllText(path);
                return JsonConvert.DeserializeObject<AppSettings>(json) ?? new AppSettings();
            }
            catch
            {
                return new AppSettings();
            }
        }

        public void Save(AppSettings settings)
        {
            string path = Environment.ExpandEnvironmentVariables(SETTINGS_FILE);
            // This creates the QUADANIX\BlockchainPublisher folders on the first save, because
            // WriteAllText does not create missing directories.
            Directory.CreateDirectory(Path.GetDirectoryName(path));

            string json = JsonConvert.SerializeObject(settings, Formatting.Indented);
            File.WriteAllText(path, json);
        }

        public void SavePrivateKeyEncrypted(string privateKey)
        {
            // The target name is fixed, so each save replaces the key stored before it.
            var credential = new Credential
            {
                Target = "QUADANIX_BlockchainPublisher_PrivateKey",
                Username = Environment.UserName,
                Password = privateKey,
                Type = CredentialType.Generic,
                PersistanceType = PersistanceType.LocalComputer
            };
            credential.Save();
        }

        public string GetPrivateKeyDecrypted()
        {
            var credential = new Credential { Target = "QUADANIX_BlockchainPublisher_PrivateKey" };
            // Load returns false when no credential exists for this target, and the caller then
            // gets null.
            if (credential.Load())
                return credential.Password;
            return null;
        }

        public void SavePinataKeysEncrypted(string apiKey, string secretKey)
        {
            var credential = new Credential
            {
                Target = "QUADANIX_BlockchainPublisher_PinataApiKey",
                Username = Environment.UserName,
                Password = apiKey,
                Type = CredentialType.Generic
            };
            credential.Save();

            var credential2 = new Credential
            {
                Target = "QUADANIX_BlockchainPublisher_PinataSecretKey",
                Username = Environment.UserName,
                Password = secretKey,
                Type = CredentialType.Generic
            };
            credential2.Save();
        }

        public Tuple<string, string> GetPinataKeysDecrypted()
        {
            var apiKey = new Credential { Target = "QUADANIX_BlockchainPublisher_PinataApiKey" };
            var secretKey = new Credential { Target = "QUADANIX_BlockchainPublisher_PinataSecretKey" };

            // Both credentials must load. If either one is missing, the pair counts as absent and
            // null is returned.
            if (apiKey.Load() && secretKey.Load())
                return Tuple.Create(apiKey.Password, secretKey.Password);

            return null;
        }

        public List<PublishHistoryItem> GetHistory()
        {
            string path = Environment.ExpandEnvironmentVariables(HISTORY_FILE);
            if (!File.Exists(path))
                return new List<PublishHistoryItem>();

            // A corrupt history file reads as an empty list. The next AddToHistory then replaces
            // it with only the new item.
            try
            {
                string json = File.ReadAllText(path);
                return JsonConvert.DeserializeObject<List<PublishHistoryItem>>(json) ?? new List<PublishHistoryItem>();
            }
            catch
            {
                return new List<PublishHistoryItem>();
            }
        }

        public void AddToHistory(PublishHistoryItem item)
        {
            var history = GetHistory();
            // The newest item goes to index 0. With 100 items stored, adding one gives 101, and
            // the oldest item at the end is removed to get back to 100.
            history.Insert(0, item);
            if (history.Count > 100)
                history.RemoveAt(history.Count - 1);
            SaveHistory(history);
        }

        public void UpdateHistoryStatus(PublishHistoryItem updatedItem)
        {
            var history = GetHistory();
            // Items are matched by TransactionHash only, and the first match wins. The file is
            // rewritten even when nothing matched.
            var existingItem = history.FirstOrDefault(h => h.TransactionHash == updatedItem.TransactionHash);
            if (existingItem != null)
            {
                existingItem.Status = updatedItem.Status;
            }
            SaveHistory(history);
        }

        private void SaveHistory(List<PublishHistoryItem> history)
        {
            string path = Environment.ExpandEnvironmentVariables(HISTORY_FILE);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            string json = JsonConvert.SerializeObject(history, Formatting.Indented);
            File.WriteAllText(path, json);
        }

        public void ClearMemory()
        {
            // Không cần làm gì vì bỏ remember
        }
        public void DeletePrivateKey()
        {
            // Only the private key target is deleted; the two Pinata key credentials are left in
            // place.
            var credential = new Credential { Target = "QUADANIX_BlockchainPublisher_PrivateKey" };
            credential.Delete();
        }
    }
}
