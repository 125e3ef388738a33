using Nethereum.ABI.FunctionEncoding.Attributes;
using Nethereum.Contracts;
using Nethereum.Hex.HexTypes;
using Nethereum.RPC.Eth.DTOs;
using Nethereum.Web3;
using Nethereum.Web3.Accounts;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace QUADANIX.BlockchainPublisher
{
    /// <summary>
    /// Wraps one configured account and contract. Configure must run before any call that sends or
    /// reads, since each method checks the fields it sets.
    /// </summary>
    public class BlockchainPublisher
    {
        private string _rpcUrl;
        private string _privateKey;
        private string _contractAddress;
        private Web3 _web3;
        private Contract _contract;
        private string _walletAddress;

        // Contract ABI - IMPORTANT: Must match deployed contract
        private static readonly string ContractAbi = @"[
            {
                'inputs': [
                    {'internalType': 'string', 'name': '_cid', 'type': 'string'},
                    {'internalType': 'string', 'name': '_expectedLastHash', 'type': 'string'},
                    {'internalType': 'uint8', 'name': '_dataType', 'type': 'uint8'}
                ],
                'name': 'submitLog',
                'outputs': [{'internalType': 'uint256', 'name': '', 'type': 'uint256'}],
                'stateMutability': 'nonpayable',
                'type': 'function'
            },
            {
                'inputs': [{'internalType': 'string', 'name': '_cid', 'type': 'string'}],
                'name': 'checkFilePublished',
                'outputs': [{'internalType': 'bool', 'name': '', 'type': 'bool'}],
                'stateMutability': 'view',
                'type': 'function'
            },
            {
                'inputs': [],
                'name': 'getLogCount',
                'outputs': [{'internalType': 'uint256', 'name': '', 'type': 'uint256'}],
                'stateMutability': 'view',
                'type': 'function'
            },
            {
                'inputs': [{'internalType': 'uint256', 'name': '', 'type': 'uint256'}],
                'name': 'logs',
                'outputs': [
                    {'internalType': 'address', 'name': 'logger', 'type': 'address'},
                    {'internalType': 'string', 'name': 'cid', 'type': 'string'},
                    {'internalType': 'bytes32', 'name': 'cidHash', 'type': 'bytes32'},
                    {'internalType': 'bytes32', 'name': 'expectedLastHash', 'type': 'bytes32'},
                    {'internalType': 'bytes32', 'name': 'actualLastHash', 'type': 'bytes32'},
                    {'internalType': 'uint256', 'name': 'timestamp', 'type': 'uint256'},
                    {'internalType': 'uint8', 'name': 'dataType', 'type': 'uint8'},
                    {'internalType': 'uint8', 'name': 'status', 'type': 'uint8'}
                ],
                'stateMutability': 'view',
                'type': 'function'
            },
            {
                'anonymous': false,
                'inputs': [
                    {'indexed': true, 'internalType': 'uint256', 'name': 'logId', 'type': 'uint256'},
                    {'indexed': false, 'internalType': 'string', 'name': 'cid', 'type': 'string'},
                    {'indexed': false, 'internalType': 'bytes32', 'name': 'expectedHash', 'type': 'bytes32'},
                    {'indexed': true, 'internalType': 'address', 'name': 'logger', 'type': 'address'}
                ],
                'name': 'LogSubmitted',
                'type': 'event'
            },
            {
                'anonymous': false,
                'inputs': [
                    {'indexed': true, 'internalType': 'uint256', 'name': 'logId', 'type': 'uint256'},
                    {'indexed': false, 'internalType': 'uint8', 'name': 'status', 'type': 'uint8'},
                    {'indexed': false, 'internalType': 'bytes32', 'name': 'actualHash', 'type': 'bytes32'}
                ],
                'name': 'VerificationResult',
                'type': 'event'
            }
        ]".Replace("'", "\"");

        /// <summary>
        /// Configure the publisher with credentials and contract address
        /// </summary>
        public void Configure(string rpcUrl, string privateKey, string contractAddress)
        {
            // All three values are needed, because the account, the client and the contract handle
            // are all built from them here.
            if (string.IsNullOrEmpty(rpcUrl) || string.IsNullOrEmpty(privateKey) || string.IsNullOrEmpty(contractAddress))
            {
                throw new ArgumentException("RPC URL, Private Key, and Contract Address are required");
            }

            _rpcUrl = rpcUrl;
            _privateKey = privateKey;
            _contractAddress = contractAddress;

            // Create Web3 instance with account
            var account = new Account(privateKey);
            // Building Web3 with an Account lets contract transactions be signed locally with this
            // key before sending.
            _web3 = new Web3(account, rpcUrl);

            // Initialize contract
            _contract = _web3.Eth.GetContract(ContractAbi, contractAddress);

            // Store wallet address for balance queries
            _walletAddress = Nethereum.Signer.EthECKey.GetPublicAddress(privateKey);
        }

        /// <summary>
        /// Get the wallet address (must be configured first)
        /// </summary>
        public string GetAddress()
        {
            // The address is set only by Configure, so null means Configure has not run.
            if (_walletAddress == null)
            {
                throw new InvalidOperationException("BlockchainPublisher not configured. Call Configure() first.");
            }
            return _walletAddress;
        }

        /// <summary>
        /// Get the wallet balance in the chain's native token
        /// </summary>
        public async System.Threading.Tasks.Task<decimal> GetBalanceAsync()
        {
            if (_web3 == null)
            {
                throw new InvalidOperationException("BlockchainPublisher not configured. Call Configure() first.");
            }

            try
            {
                // The balance arrives in wei. Converting with the Ether unit divides by 10^18, so
                // 1500000000000000000 wei becomes 1.5.
                var balanceInWei = await _web3.Eth.GetBalance.SendRequestAsync(_walletAddress);
                // Convert from Wei to native token units
                return Nethereum.Web3.Web3.Convert.FromWei(balanceInWei.Value, Nethereum.Util.UnitConversion.EthUnit.Ether);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Submit CID to blockchain - Chainlink FDC will verify
        /// </summary>
        public async System.Threading.Tasks.Task<(bool success, ulong logId, string message, string txHash)> SubmitLogAsync(
            string cid,
            string lastHash,
            string dataType)
        {
            if (_contract == null)
            {
                throw new InvalidOperationException("BlockchainPublisher not configured. Call Configure() first.");
            }

            try
            {
                // Call contract submitLog function
                var function = _contract.GetFunction("submitLog");
                
                // Convert dataType string to enum value (0 = DATA, 1 = ALARM)
                byte dataTypeValue = (byte)(dataType == "DATA" ? 0 : 1);

                // Ensure lastHash starts with "0x"
                string formattedHash = lastHash.StartsWith("0x") ? lastHash : "0x" + lastHash;

                // Create transaction
                var receipt = await function.SendTransactionAsync(
                    _walletAddress,
                    new HexBigInteger(4000000),
                    (HexBigInteger)null, // Value = 0
                    cid,
                    formattedHash,
                    dataTypeValue
                );

                // Wait for the transaction receipt
                var txHash = receipt;
                var txReceipt = await _web3.Eth.Transactions.GetTransactionReceipt.SendRequestAsync(txHash);

                // Poll for the transaction receipt if not immediately available
                int retries = 0;
                // Polls at most 30 more times at 2-second intervals, so it gives up after about
                // one minute of waiting beyond the first query.
                while (txReceipt is null && retries < 30)
                {
                    await System.Threading.Tasks.Task.Delay(2000);
                    txReceipt = await _web3.Eth.Transactions.GetTransactionReceipt.SendRequestAsync(txHash);
                    retries++;
                }

                if (txReceipt == null)
                {
                    return (false, 0, $"No receipt for transaction {txHash} yet", txHash);
                }

                // A receipt status of zero means the transaction was mined but reverted, so no
                // log was created.
                if (txReceipt.Status.Value.IsZero)
                {
                    return (false, 0, "Transaction failed on blockchain", txHash);
                }

                // Decode the LogSubmitted event to get the exact log ID
                var logSubmittedEvents = txReceipt.DecodeAllEvents<LogSubmittedEventDTO>();
                // The id comes from the first LogSubmitted event in the receipt. The count-based
                // guess below is used only when no such event decodes.
                if (logSubmittedEvents.Count > 0)
                {
                    ulong submittedLogId = (ulong)logSubmittedEvents[0].Event.LogId;
                    return (true, submittedLogId, $"Submitted to blockchain. Log ID: {submittedLogId}. Chainlink verification started...", txHash);
                }

                // Fallback: Query the total log count to find the log we just created
                var currentLogCount = await GetLogCountAsync();
                // This assumes no other submission was appended between this transaction and the
                // count query. Otherwise the id returned belongs to a later log.
                ulong assignedLogId = currentLogCount - 1;  // The log we just created is the last one (0-indexed)

                return (true, assignedLogId, $"Submitted to blockchain. Log ID: {assignedLogId} (fallback). Chainlink verification started...", txHash);
            }
            catch (Exception ex)
            {
                // Any exception, including RPC or signing errors, is returned as a failed result
                // rather than thrown. Callers must check success.
                return (false, 0, $"Chainlink submission failed: {ex.Message}", null);
            }
        }

        /// <summary>
        /// Retrieve a specific log by ID with its Chainlink verification status
        /// </summary>
        public async System.Threading.Tasks.Task<LogEntry> GetLogByIdAsync(ulong logId)
        {
            if (_contract == null)
            {
                throw new InvalidOperationException("BlockchainPublisher not configured. Call Configure() first.");
            }

            try
            {
                var function = _contract.GetFunction("logs");
                var result = await function.CallDeserializingToObjectAsync<LogEntryDTO>(logId).ConfigureAwait(false);

                if (result != null)
                {
                    return MapDtoToLogEntry(logId, result);
                }

                // Callers receive null both when the call returns nothing and when it throws.
                return null;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Get all logs from the contract by scanning backward from the latest log
        /// </summary>
        public async System.Threading.Tasks.Task<List<LogEntry>> GetAllLogsAsync(int maxCount = 100)
        {
            // An unconfigured publisher returns an empty list here instead of throwing, unlike
            // GetLogByIdAsync.
            if (_contract == null)
            {
                return new List<LogEntry>();
            }

            try
            {
                var logs = new List<LogEntry>();
                ulong logCount = await GetLogCountAsync();

                // Get the starting log ID (scan backward from the end)
                ulong startLogId = logCount > (ulong)maxCount ? logCount - (ulong)maxCount : 0;

                var function = _contract.GetFunction("logs");
                
                // A failed read skips that id, so the list may hold fewer than maxCount entries
                // and have gaps in LogId.
                for (ulong logId = startLogId; logId < logCount; logId++)
                {
                    try
                    {
                        var result = await function.CallDeserializingToObjectAsync<LogEntryDTO>(logId);
                        logs.Add(MapDtoToLogEntry(logId, result));
                    }
                    catch (Exception ex)
                    {
                        // Skip logs that fail to load and continue
                    }
                }

                // Entries are fetched oldest to newest, so reversing puts the newest first.
                logs.Reverse(); // Show newest first
                return logs;
            }
            catch (Exception ex)
            {
                return new List<LogEntry>();
            }
        }

        /// <summary>
        /// Map the DTO from the contract to our LogEntry model
        /// </summary>
        private LogEntry MapDtoToLogEntry(ulong id, LogEntryDTO dto)
        {
            // Hashes become lowercase hex with a "0x" prefix, and a null field becomes an empty
            // string. The on-chain Unix seconds are shown in the machine's local time. Status
            // values above 2 map to "UNKNOWN", and any nonzero dataType maps to "ALARM".
            return new LogEntry
            {
                LogId = id,
                Logger = dto.Logger,
                Cid = dto.Cid,
                CidHash = dto.CidHash != null ? "0x" + BitConverter.ToString(dto.CidHash).Replace("-", "").ToLower() : "",
                ExpectedLastHash = dto.ExpectedLastHash != null ? "0x" + System.BitConverter.ToString(dto.ExpectedLastHash).Replace("-", "").ToLower() : "",
                ActualLastHash = dto.ActualLastHash != null ? "0x" + BitConverter.ToString(dto.ActualLastHash).Replace("-", "").ToLower() : "",
                Timestamp = DateTimeOffset.FromUnixTimeSeconds((long)dto.Timestamp).LocalDateTime,
                DataType = dto.DataType == 0 ? "DATA" : "ALARM",
                Status = dto.Status == 0 ? "PENDING" : (dto.Status == 1 ? "VERIFIED" : (dto.Status == 2 ? "INVALID" : "UNKNOWN"))
            };
        }

        /// <summary>
        /// Check if file was published (exists on the blockchain)
        /// Queries LogSubmitted events and compares their expected hash
        /// </summary>
        public async System.Threading.Tasks.Task<bool> IsFilePublishedAsync(string chainHeadHash)
        {
            // An unconfigured publisher or an empty hash reports "not published" without any RPC
            // call.
            if (_contract == null || string.IsNullOrEmpty(chainHeadHash))
            {
                return false;
            }

            try
            {
                // Ensure hash starts with "0x"
                string formattedHash = chainHeadHash.StartsWith("0x") ? chainHeadHash : "0x" + chainHeadHash;

                // Convert hex string to byte array for comparison
                byte[] hashBytes = Enumerable.Range(2, formattedHash.Length - 2)
                    .Where(x => x % 2 == 0)
                    .Select(x => Convert.ToByte(formattedHash.Substring(x, 2), 16))
                    .ToArray();

                // Get the LogSubmitted event type
                var logSubmittedEvent = _contract.GetEvent<LogSubmittedEventDTO>();

                // Create filter input for querying events
                // Start from block 0 and go to latest block
                var filterInput = logSubmittedEvent.CreateFilterInput(
                    new BlockParameter(new HexBigInteger(0)),
                    BlockParameter.CreateLatest()
                );

                // Query events and filter by expectedHash
                var allEvents = await logSubmittedEvent.GetAllChangesAsync(filterInput);

                // Check if any event has matching expectedHash
                var exists = allEvents.Any(e => e.Event.ExpectedHash.SequenceEqual(hashBytes));

                return exists;
            }
            catch (Exception ex)
            {
                // Fallback to checking latest logs if event querying fails
                return await IsFilePublishedFallbackAsync(chainHeadHash);
            }
        }

        /// <summary>
        /// Fallback method: Check if hash exists in latest logs
        /// </summary>
        private async System.Threading.Tasks.Task<bool> IsFilePublishedFallbackAsync(string chainHeadHash)
        {
            try
            {
                var allLogs = await GetAllLogsAsync(100);
                // Unlike the event path, this compares strings. It matches only a lowercase
                // "0x"-prefixed hash, as produced by MapDtoToLogEntry, and only within the newest
                // 100 logs.
                return allLogs.Any(l =>
                    l.ExpectedLastHash == chainHeadHash
                );
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Check if a CID has been published
        /// </summary>
        public async System.Threading.Tasks.Task<bool> IsCIDPublishedAsync(string cid)
        {
            // An empty CID is reported as not published without calling the contract.
            if (string.IsNullOrEmpty(cid))
                return false;

            try
            {
                var function = _contract.GetFunction("checkFilePublished");
                var result = await function.CallAsync<bool>(cid);
                return result;
            }
            catch (Exception ex)
            {
                // Call failures are also reported as false, so "not published" and "could not
                // check" look the same to callers.
                return false;
            }
        }


        /// <summary>
        /// Get total number of logs on blockchain
        /// ✅ Uses getLogCount() function with fallback
        /// </summary>
        public async System.Threading.Tasks.Task<ulong> GetLogCountAsync()
        {
            if (_contract == null)
            {
                return 0;
            }

            try
            {
                // ✅ Try using getLogCount function
                var function = _contract.GetFunction("getLogCount");
                var result = await function.CallAsync<System.Numerics.BigInteger>();
                return (ulong)result;
            }
            catch (Exception ex)
            {
                // Reached only when getLogCount() throws. The count is then rebuilt by probing
                // logs(i), which costs one RPC call per step.
                return await GetLogCountBinarySearchAsync();   // ← Use binary search fallback
            }
        }

        /// <summary>
        /// Fallback: Try to find log count using binary search
        /// Efficient: ~17 attempts for up to 100,000 logs
        /// </summary>
        private async System.Threading.Tasks.Task<ulong> GetLogCountBinarySearchAsync()
        {
            try
            {
                // Try calling logs(i) with different values using binary search
                var logFunction = _contract.GetFunction("logs");

                ulong low = 0;
                // The search only considers indices up to 100000, so a larger count is reported as
                // at most 100001. About 17 probes cover this range.
                ulong high = 100000;  // Max attempts for efficiency

                // Binary search: find largest valid log ID
                while (low < high)
                {
                    // Rounding the midpoint up keeps the loop moving: with low = mid on success, a
                    // rounded-down mid could equal low and never advance. For example, low 4 and
                    // high 5 give mid 5, not 4.
                    ulong mid = (low + high + 1) / 2;

                    try
                    {
                        // Try to fetch log at mid position
                        // If successful, search upper half
                        await logFunction.CallAsync<object>(new System.Numerics.BigInteger(mid));
                        // A successful logs(mid) call is taken to mean index mid exists, so the
                        // answer is at least mid.
                        low = mid;  // Log exists, search upper half
                    }
                    catch
                    {
                        // Log doesn't exist, search lower half
                        high = mid - 1;
                    }
                }

                // The count is one more than the highest index found. For example, a last readable
                // index of 41 gives 42.
                return low + 1;  // Total count = last valid index + 1
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Convert bytes32 byte array to hex string
        /// Handles null safety to prevent BigInteger conversion errors
        /// </summary>
        private static string Bytes32ToHexString(byte[] bytes)
        {
            // Null or empty input returns "0x0" rather than an empty string, so the result always
            // parses as hex.
            if (bytes == null || bytes.Length == 0)
                return "0x0";

            var sb = new System.Text.StringBuilder("0x");
            foreach (byte b in bytes)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Log entry model
        /// </summary>
        public class LogEntry
        {
            public ulong LogId { get; set; }
            public string Logger { get; set; }
            public string Cid { get; set; }
            public string CidHash { get; set; }
            public string ExpectedLastHash { get; set; }
            public string ActualLastHash { get; set; }
            public DateTime Timestamp { get; set; }
            public string DataType { get; set; }  // "DATA" or "ALARM"
            public string Status { get; set; }    // "PENDING", "VERIFIED", "INVALID"

            public string GetShortCid() => this.CidHash?.Length > 12 ? this.CidHash.Substring(0, 12) + "..." : this.CidHash;

            public Color GetStatusColor()
            {
                // The status strings must match those produced by MapDtoToLogEntry. Anything else,
                // including "UNKNOWN", falls to gray.
                switch (Status)
                {
                    case "VERIFIED":
                        return Color.FromArgb(40, 167, 69);   // Green
                    case "INVALID":
                        return Color.FromArgb(220, 53, 69);    // Red
                    case "PENDING":
                        return Color.FromArgb(255, 193, 7);    // Yellow
                    default:
                        return Color.Gray;
                }
            }

            public string GetStatusIcon()
            {
                // Uses the same status strings as GetStatusColor, and unknown values get the
                // question icon.
                switch (Status)
                {
                    case "VERIFIED":
                        return "✅";
                    case "INVALID":
                        return "❌";
                    case "PENDING":
                        return "⏳";
                    default:
                        return "❓";
                }
            }
        }

        /// <summary>
        /// Data type enumeration - where the CID came from
        /// </summary>
        public enum DataType : byte
        {
            /// <summary>
            /// These numeric values are the ones sent by SubmitLogAsync and read back by
            /// MapDtoToLogEntry, so they must stay 0 and 1.
            /// </summary>
            DATA = 0,    // Regular sensor data from storage
            ALARM = 1    // Alarm history from events
        }

        /// <summary>
        /// Verification status - whether hash is correct
        /// </summary>
        public enum VerificationStatus : byte
        {
            /// <summary>
            /// MapDtoToLogEntry decodes these same numbers into status strings. A value outside 0
            /// to 2 is shown as UNKNOWN.
            /// </summary>
            PENDING = 0,    // Waiting for verification
            VERIFIED = 1,   // Hash matches chain head
            INVALID = 2     // Hash mismatch detected
        }

        /// <summary>
        /// DTO for reading log data from the blockchain contract (Chainlink version) - with named Cid property
        /// This is used by CallDeserializingToObjectAsync to map the contract's return tuple
        /// </summary>
        [FunctionOutput]
        public class LogEntryDTO : IFunctionOutputDTO
        {
            /// <summary>
            /// The position numbers must follow the order of values in the contract getter's return
            /// tuple for decoding to place each field correctly.
            /// </summary>
            [Parameter("address", "logger", 1)]
            public string Logger { get; set; }

            [Parameter("string", "cid", 2)]
            public string Cid { get; set; }

            [Parameter("bytes32", "cidHash", 3)]
            public byte[] CidHash { get; set; }

            [Parameter("bytes32", "expectedLastHash", 4)]
            public byte[] ExpectedLastHash { get; set; }

            [Parameter("bytes32", "actualLastHash", 5)]
            public byte[] ActualLastHash { get; set; }

            [Parameter("uint256", "timestamp", 6)]
            public System.Numerics.BigInteger Timestamp { get; set; }

            [Parameter("uint8", "dataType", 7)]
            public byte DataType { get; set; }

            [Parameter("uint8", "status", 8)]
            public byte Status { get; set; }
        }
        /// <summary>
        /// DTO for reading log data from the blockchain contract (struct parameter, explicit top-level encoding)
        /// </summary>
        [FunctionOutput]
        public class LogResult : IFunctionOutputDTO
        {
            [Parameter("address", "logger", 1)]
            public string Logger { get; set; }

            [Parameter("bytes32", "cidHash", 2)]
            public byte[] CidHash { get; set; }

            [Parameter("bytes32", "expectedLastHash", 3)]
            public byte[] ExpectedLastHash { get; set; }

            [Parameter("bytes32", "actualLastHash", 4)]
            public byte[] ActualLastHash { get; set; }

            [Parameter("uint256", "timestamp", 5)]
            public System.Numerics.BigInteger Timestamp { get; set; }

            [Parameter("uint8", "dataType", 6)]
            public byte DataType { get; set; }

            [Parameter("uint8", "status", 7)]
            public byte Status { get; set; }
        }
        /// <summary>
        /// DTO for LogSubmitted event from the blockchain contract
        /// </summary>
        [Event("LogSubmitted")]
        public class LogSubmittedEventDTO : IEventDTO
        {
            /// <summary>
            /// Indexed parameters are read from event topics, and the others from event data.
            /// Changing the indexed flags breaks decoding.
            /// </summary>
            [Parameter("uint256", "logId", 1, true)]
            public System.Numerics.BigInteger LogId { get; set; }

            [Parameter("string", "cid", 2, false)]
            public string Cid { get; set; }

            [Parameter("bytes32", "expectedHash", 3, false)]
            public byte[] ExpectedHash { get; set; }

            [Parameter("address", "logger", 4, true)]
            public string Logger { get; set; }
        }

        /// <summary>
        /// DTO for VerificationResult event from the blockchain contract
        /// </summary>
        [Event("VerificationResult")]
        public class VerificationResultEventDTO : IEventDTO
        {
            [Parameter("uint256", "logId", 1, true)]
            public System.Numerics.BigInteger LogId { get; set; }

            /// <summary>
            /// The status is decoded as a BigInteger although its ABI type is uint8. Values follow
            /// VerificationStatus.
            /// </summary>
            [Parameter("uint8", "status", 2, false)]
            public System.Numerics.BigInteger Status { get; set; }

            [Parameter("bytes32", "actualHash", 3, false)]
            public byte[] ActualHash { get; set; }
        }
    }
}
