/*
 * Holds the outcome of one publish attempt and turns it into display text and links. Callers build
 * instances through SuccessResult or FailedResult. SuccessResult fills the CID, transaction hash,
 * last chain hash, both URLs, data type and file path. FailedResult fills only the error message.
 * The extension methods read these fields afterwards: GetSummary picks success or failure text
 * from Success, and the two URL helpers return an empty string when their source field is empty.
 */
using System;

namespace QUADANIX.BlockchainPublisher.Models
{
    /// <summary>
    /// Kết quả sau khi publish lên blockchain
    /// </summary>
    public class PublishResult
    {
        public bool Success { get; set; }
        public string Cid { get; set; }
        public string TransactionHash { get; set; }
        public string LastHash { get; set; }
        public string GatewayUrl { get; set; }
        public string PinataUrl { get; set; }
        public string ErrorMessage { get; set; }
        /// <summary>
        /// This initializer sets the local creation time, and both factory methods set Timestamp
        /// again to their own DateTime.Now.
        /// </summary>
        public DateTime Timestamp { get; set; } = DateTime.Now;
        public string DataType { get; set; }  // "Data Log" hoặc "Alarm Log"
        public string FilePath { get; set; }  // Đường dẫn file .atchain

        /// <summary>
        /// A bool is already false by default, so a bare instance reads as a failed result with no
        /// error message.
        /// </summary>
        public PublishResult()
        {
            Success = false;
        }

        public static PublishResult SuccessResult(string cid, string txHash, string lastHash, string gatewayUrl, string pinataUrl, string dataType, string filePath)
        {
            return new PublishResult
            {
                Success = true,
                Cid = cid,
                TransactionHash = txHash,
                LastHash = lastHash,
                GatewayUrl = gatewayUrl,
                PinataUrl = pinataUrl,
                DataType = dataType,
                FilePath = filePath,
                Timestamp = DateTime.Now
            };
        }

        public static PublishResult FailedResult(string errorMessage)
        {
            return new PublishResult
            {
                Success = false,
                ErrorMessage = errorMessage,
                Timestamp = DateTime.Now
            };
        }
    }

    /// <summary>
    /// Extension methods cho PublishResult
    /// </summary>
    public static class PublishResultExtensions
    {
        public static string GetSummary(this PublishResult result)
        {
            if (result.Success)
            {
                // The success text shows only the first 12 characters of LastHash, followed by an
                // ellipsis.
                return $"✅ Published successfully!\n" +
                       $"CID: {result.Cid}\n" +
                       $"TxHash: {result.TransactionHash}\n" +
                       $"LastHash: {result.LastHash.Substring(0, 12)}...\n" +
                       $"Gateway: {result.GatewayUrl}";
            }
            else
            {
                return $"❌ Publish failed!\nError: {result.ErrorMessage}";
            }
        }

        public static string GetSepoliaScanUrl(this PublishResult result)
        {
            // Returning an empty string instead of a link lets the caller test for a missing
            // transaction with string.IsNullOrEmpty.
            if (string.IsNullOrEmpty(result.TransactionHash))
                return string.Empty;
            return $"https://sepolia.etherscan.io/tx/{result.TransactionHash}";
        }

        public static string GetIPFSGatewayUrl(this PublishResult result)
        {
            if (string.IsNullOrEmpty(result.Cid))
                return string.Empty;
            return $"https://gateway.pinata.cloud/ipfs/{result.Cid}";
        }
    }
}
