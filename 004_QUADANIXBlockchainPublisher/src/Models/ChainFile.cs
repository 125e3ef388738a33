using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using QUADANIX.BlockchainPublisher;

namespace QUADANIX.BlockchainPublisher.Models
{
    /// <summary>
    /// Quản lý file chain .atchain (JSON format)
    /// </summary>
    public class ChainFile<T>
    {
        public string ChainHeadHash { get; set; }
        public List<ChainRecord<T>> Records { get; set; }

        public ChainFile()
        {
            Records = new List<ChainRecord<T>>();
            // An empty chain starts with the all-zero genesis hash, which VerifyIntegrity expects
            // as the head of an empty chain.
            ChainHeadHash = "0x0000000000000000000000000000000000000000000000000000000000000000";
        }

        /// <summary>
        /// Đọc file .atchain từ đĩa
        /// </summary>
        public static ChainFile<T> LoadFromFile(string filePath)
        {
            if (!File.Exists(filePath))
                throw new FileNotFoundException($"File not found: {filePath}");

            string json = File.ReadAllText(filePath);
            // A file containing only "null" deserializes to null and is replaced by an empty
            // chain.
            var chainFile = JsonConvert.DeserializeObject<ChainFile<T>>(json);
            return chainFile ?? new ChainFile<T>();
        }

        /// <summary>
        /// Ghi file .atchain xuống đĩa
        /// </summary>
        public void SaveToFile(string filePath)
        {
            var json = JsonConvert.SerializeObject(this, Formatting.Indented);
            File.WriteAllText(filePath, json);
        }

        /// <summary>
        /// Kiểm tra tính toàn vẹn của chain
        /// </summary>
        public bool VerifyIntegrity()
        {
            // An empty chain is valid only if its head still holds the genesis value.
            if (Records.Count == 0)
                return ChainHeadHash == "0x0000000000000000000000000000000000000000000000000000000000000000";

            // Verify từng record
            for (int i = 0; i < Records.Count; i++)
            {
                var record = Records[i];
                // Each record must link to its predecessor's CurrentHash; the first links to the
                // genesis hash.
                var prevHash = i == 0 ? "0x0000000000000000000000000000000000000000000000000000000000000000" : Records[i - 1].CurrentHash;

                // Check PreviousHash match
                if (record.PreviousHash != prevHash)
                    return false;

                // Recompute CurrentHash and verify
                var computedHash = ComputeRecordHash(JsonConvert.SerializeObject(record.Data, Formatting.None), record.PreviousHash);
                // The hash covers only Data and PreviousHash, so Index and Timestamp can change
                // without failing verification. Data is reserialized compactly, so property order
                // and formatting must match how the hash was first computed.
                if (record.CurrentHash != computedHash)
                    return false;
            }

            // Check ChainHeadHash
            var lastHash = Records[Records.Count - 1].CurrentHash;
            // Catches a head hash that does not match the last record, such as after records were
            // appended without updating the head.
            if (ChainHeadHash != lastHash)
                return false;

            return true;
        }

        /// <summary>
        /// Tính SHA-256 hash cho record
        /// </summary>
        public static string ComputeRecordHash(string jsonData, string previousHash)
        {
            // Hashes the UTF-8 of data, "|" and the previous hash, giving "0x" plus 64 lowercase
            // hex characters, for example "0x" followed by 32 bytes as 64 hex digits.
            using (var sha256 = SHA256.Create())
            {
                string input = jsonData + "|" + previousHash;
                byte[] bytes = Encoding.UTF8.GetBytes(input);
                byte[] hash = sha256.ComputeHash(bytes);
                return "0x" + BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
            }
        }

        /// <summary>
        /// Lấy hash của record cuối cùng (LastHash)
        /// </summary>
        public string GetLastHash()
        {
            // Returns the stored head, not a value recomputed from Records.
            return ChainHeadHash;
        }

        /// <summary>
        /// Lấy số lượng records
        /// </summary>
        public int GetRecordCount()
        {
            return Records.Count;
        }
    }

    /// <summary>
    /// Đại diện cho một record trong chain
    /// </summary>
    public class ChainRecord<T>
    {
        public int Index { get; set; }
        public string Timestamp { get; set; }
        public T Data { get; set; }
        public string PreviousHash { get; set; }
        public string CurrentHash { get; set; }
    }

    /// <summary>
    /// Data Log data structure
    /// </summary>
    public class DataLogData
    {
        public DateTime LogTime { get; set; }
        public string TagName { get; set; }
        public string TagAlias { get; set; }
        public double Value { get; set; }
        public string Status { get; set; }
    }

    /// <summary>
    /// Alarm Log data structure
    /// </summary>
    public class AlarmLogData
    {
        public DateTime AlarmTime { get; set; }
        public string TagName { get; set; }
        public string TagAlias { get; set; }
        public double Value { get; set; }
        public double HighLevel { get; set; }
        public double LowLevel { get; set; }
        public string Status { get; set; }
    }
}
