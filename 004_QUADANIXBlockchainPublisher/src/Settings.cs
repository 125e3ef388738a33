/*
 * Plain JSON models. AppSettings holds connection and publishing options, and its defaults apply
 * when a field is missing from the loaded JSON. PublishHistoryItem records one publish entry in
 * the history list.
 */
using System;
using Newtonsoft.Json;

namespace QUADANIX.BlockchainPublisher
{
    public class AppSettings
    {
        /// <summary>
        /// Keys and addresses start as empty strings, not null, until the user fills them in.
        /// </summary>
        public string PinataApiKey { get; set; } = "";
        public string PinataSecretApiKey { get; set; } = "";
        public string PinataApiUrl { get; set; } = "https://api.pinata.cloud";
        public string RpcUrl { get; set; } = "https://rpc.sepolia.org";
        public string ContractAddress { get; set; } = "";
        public string WalletAddress { get; set; } = "";
        public bool SavePrivateKeyEncrypted { get; set; } = false;
        public bool AutoPublishEnabled { get; set; } = false;
    }

    public class PublishHistoryItem
    {
        public DateTime Timestamp { get; set; }
        public string DataType { get; set; }
        public string FilePath { get; set; }
        public string Cid { get; set; }
        public string LastHash { get; set; }
        public string TransactionHash { get; set; }
        public string Status { get; set; }
    }
}
