/*
 * Extension helpers turn a LogEntry's CID hash and status string into display values: a shortened
 * CID, a color and an icon. Status matching is exact and case-sensitive, and any other status gets
 * the gray or question-mark fallback.
 */
using System.Drawing;

namespace QUADANIX.BlockchainPublisher
{
    public static class LogEntryExtensions
    {
        public static string GetShortCid(this BlockchainPublisher.LogEntry log)
        {
            // A null CidHash makes this comparison false, so null is returned. A 20-character hash
            // becomes its first 12 characters plus "...".
            if (log.CidHash?.Length > 12)
                return log.CidHash.Substring(0, 12) + "...";
            return log.CidHash;
        }

        public static Color GetStatusColor(this BlockchainPublisher.LogEntry log)
        {
            switch (log.Status)
            {
                case "VERIFIED": return Color.Green;
                case "INVALID": return Color.Red;
                case "PENDING": return Color.Orange;
                default: return Color.Gray;
            }
        }

        public static string GetStatusIcon(this BlockchainPublisher.LogEntry log)
        {
            switch (log.Status)
            {
                case "VERIFIED": return "✅";
                case "INVALID": return "❌";
                case "PENDING": return "⏳";
                default: return "❓";
            }
        }
    }
}
