/*
 * Wraps a deployed registry contract over JSON-RPC with Nethereum. The constructor binds a signing
 * account, the endpoint and the contract address once, and every later call goes through that one
 * contract handle. SubmitLogAsync estimates gas, sends submitLog, polls for the receipt and reads
 * the new log id from the receipt's event. SetSourceCodeAsync sends setSourceCode and polls the
 * same way, without a gas estimate. GetLogAsync is a read-only call that decodes getLog into
 * LogOutput and turns its hashes into hex strings and its timestamp into a DateTime.
 */
using System;
using System.Threading.Tasks;
using Nethereum.Web3;
using Nethereum.Web3.Accounts;
using Nethereum.RPC.Eth.DTOs;
using Nethereum.Hex.HexTypes;
using Nethereum.Util;
using Nethereum.Contracts;
using Nethereum.ABI.FunctionEncoding.Attributes;
using Nethereum.Contracts.ContractHandlers;
using System.Numerics;
using Nethereum.Hex.HexConvertors.Extensions;

namespace QUADANIX.BlockchainPublisher
{
    public class ChainlinkFunctionsService
    {
        // ABI for the registry contract
        private static readonly string ContractAbi = @"[
            {
                'inputs': [
                    {'internalType': 'string', 'name': '_cid', 'type': 'string'},
                    {'internalType': 'string', 'name': '_expectedLastHash', 'type': 'string'},
                    {'internalType': 'uint8', 'name': '_dataType', 'type': 'uint8'},
                    {'internalType': 'string', 'name': '_fileName', 'type': 'string'}
                ],
                'name': 'submitLog',
                'outputs': [{'internalType': 'uint256', 'name': '', 'type': 'uint256'}],
                'stateMutability': 'nonpayable',
                'type': 'function'
            },
            {
                'inputs': [{'internalType': 'uint256', 'name': 'logId', 'type': 'uint256'}],
                'name': 'getLog',
                'outputs': [
                    {'internalType': 'address', 'name': 'logger', 'type': 'address'},
                    {'internalType': 'bytes32', 'name': 'cidHash', 'type': 'bytes32'},
                    {'internalType': 'bytes32', 'name': 'expectedLastHash', 'type': 'bytes32'},
                    {'internalType': 'bytes32', 'name': 'actualLastHash', 'type': 'bytes32'},
                    {'internalType': 'uint256', 'name': 'timestamp', 'type': 'uint256'},
                    {'internalType': 'uint8', 'name': 'dataType', 'type': 'uint8'},
                    {'internalType': 'bytes32', 'name': 'fileNameHash', 'type': 'bytes32'},
                    {'internalType': 'uint8', 'name': 'status', 'type': 'uint8'},
                    {'internalType': 'bytes32', 'name': 'requestId', 'type': 'bytes32'}
                ],
                'stateMutability': 'view',
                'type': 'function'
            },
            {
                'inputs': [{'internalType': 'string', 'name': '_sourceCode', 'type': 'string'}],
                'name': 'setSourceCode',
                'outputs': [],
                'stateMutability': 'nonpayable',
                'type': 'function'
            }
        ]".Replace("'", "\"");

        /// <summary>
        /// Set once in the constructor. The Web3 instance carries the Account, so transactions sent
        /// through _contract are signed locally with that key.
        /// </summary>
        private readonly Web3 _web3;
        private readonly Contract _contract;
        private readonly string _contractAddress;

        /// <summary>
        /// The byte values match the uint8 values the contract takes and returns. Casting a byte
        /// outside these does not throw; it gives an undeclared enum value.
        /// </summary>
        public enum DataType : byte { DATA = 0, ALARM = 1 }
        public enum VerificationStatus : byte { PENDING = 0, VERIFIED = 1, INVALID = 2 }

        /// <summary>
        /// Decoding target for getLog. bytes32 values arrive as byte arrays and uint256 as
        /// BigInteger, and each is converted afterwards in GetLogAsync.
        /// </summary>
        [FunctionOutput]
        private class LogOutput
        {
            [Parameter("address", "logger", 1)] public string logger { get; set; }
            [Parameter("bytes32", "cidHash", 2)] public byte[] cidHash { get; set; }
            [Parameter("bytes32", "expectedLastHash", 3)] public byte[] expectedLastHash { get; set; }
            [Parameter("bytes32", "actualLastHash", 4)] public byte[] actualLastHash { get; set; }
            [Parameter("uint256", "timestamp", 5)] public BigInteger timestamp { get; set; }
            [Parameter("uint8", "dataType", 6)] public byte dataType { get; set; }
            [Parameter("bytes32", "fileNameHash", 7)] public byte[] fileNameHash { get; set; }
            [Parameter("uint8", "status", 8)] public byte status { get; set; }
            [Parameter("bytes32", "requestId", 9)] public byte[] requestId { get; set; }
        }

        /// <summary>
        /// The private key builds the Account, so the node never needs an unlocked account. The ABI
        /// string and the address are bound here, and every contract call after this uses them.
        /// </summary>
        public ChainlinkFunctionsService(string rpcUrl, string privateKey, string contractAddress)
        {
            var account = new Account(privateKey);
            _web3 = new Web3(account, rpcUrl);
            _contract = _web3.Eth.GetContract(ContractAbi, contractAddress);
            _contractAddress = contractAddress;
        }

        public async Task<ulong> SubmitLogAsync(string cid, string expectedLastHash, DataType dataType, string fileName)
        {
            try
            {
                // The gas estimate runs against current chain state. A call that would revert
                // fails at this step, before any transaction is sent.
                var submitFunction = _contract.GetFunction("submitLog");

                // Estimate gas
                var gas = await submitFunction.EstimateGasAsync(
                    GetWalletAddress(), null, null, cid, expectedLastHash, (byte)dataType, fileName);

                // Add 20% buffer
                var bufferedGas = gas.Value * 120 / 100;

                // The 20% margin uses integer math with the multiply first. For example, an
                // estimate of 100,001 becomes 12,000,120 / 100 = 120,001. The third argument,
                // null, is the value, so no ether is sent.
                var txHash = await submitFunction.SendTransactionAsync(
                    GetWalletAddress(),
                    new HexBigInteger(bufferedGas),
                    null,
                    cid,
                    expectedLastHash,
                    (byte)dataType,
                    fileName
                );

                // Wait for receipt
                var receipt = await _web3.Eth.Transactions.GetTransactionReceipt.SendRequestAsync(txHash);

                // A null receipt means the transaction is not mined yet. This polls up to 30 more
                // times, two seconds apart, which is about a minute before it gives up.
                for (int waitCount = 0; receipt == null && waitCount < 30; waitCount++)
                {
                    await Task.Delay(2000);
                    receipt = await _web3.Eth.Transactions.GetTransactionReceipt.SendRequestAsync(txHash);
                }

                // Status 0 means the transaction was mined but reverted. Both that and a timeout
                // raise the same exception. A timed-out transaction can still be mined later.
                if (receipt == null || receipt.Status.Value == BigInteger.Zero)
                {
                    throw new Exception("Transaction failed or timed out");
                }

                // The log id is the one the registry's LogSubmitted event names in the receipt.
                var submitted = receipt.DecodeAllEvents<BlockchainPublisher.LogSubmittedEventDTO>();
                // Only the first decoded LogSubmitted event is used. If the receipt holds none,
                // the call throws even though the transaction itself succeeded.
                if (submitted.Count > 0)
                {
                    return (ulong)submitted[0].Event.LogId;
                }
                else
                {
                    throw new Exception("Could not extract logId from transaction receipt");
                }
            }
            catch (Exception)
            {
                // A bare throw rethrows with the original stack trace, so callers see the
                // Nethereum or RPC exception unchanged.
                throw;
            }
        }

        /// <summary>
        /// Hashes come back as 0x-prefixed hex strings and the timestamp as a DateTime. Status and
        /// requestId are grouped as a nested tuple.
        /// </summary>
        public async Task<(string logger, string cidHash, string expectedLastHash, string actualLastHash,
                          DateTime timestamp, DataType dataType, string fileNameHash,
                          (VerificationStatus status, string requestId) verification)>
            GetLogAsync(ulong logId)
        {
            try
            {
                var getFunction = _contract.GetFunction("getLog");
                // Fields are mapped by the output order declared in LogOutput, so changing the
                // ABI outputs requires updating that class.
                var result = await getFunction.CallDeserializingToObjectAsync<LogOutput>(logId);

                // FromUnixTimeSeconds gives a UTC instant, but .DateTime drops the offset, so the
                // result has Kind Unspecified. The (long) cast throws OverflowException for
                // timestamps beyond long range.
                return (
                    logger: result.logger.ToString(),
                    cidHash: result.cidHash.ToHex(true),
                    expectedLastHash: result.expectedLastHash.ToHex(true),
                    actualLastHash: result.actualLastHash.ToHex(true),
                    timestamp: DateTimeOffset.FromUnixTimeSeconds((long)result.timestamp).DateTime,
                    dataType: (DataType)(byte)result.dataType,
                    fileNameHash: result.fileNameHash.ToHex(true),
                    verification: (
                        status: (VerificationStatus)(byte)result.status,
                        requestId: result.requestId.ToHex(true)
                    )
                );
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sets the JavaScript source code used by Chainlink Functions for publishing and verification.
        /// </summary>
        /// <param name="sourceCode">The JavaScript source code to set.</param>
        public async Task SetSourceCodeAsync(string sourceCode)
        {
            try
            {
                var setFunction = _contract.GetFunction("setSourceCode");
                // Gas is passed as null here, so unlike SubmitLogAsync no estimate or 20% margin
                // is applied by this method. The second null sends no ether.
                var txHash = await setFunction.SendTransactionAsync(
                    GetWalletAddress(),
                    null,
                    null,
                    sourceCode
                );

                var receipt = await _web3.Eth.Transactions.GetTransactionReceipt.SendRequestAsync(txHash);

                // Uses the same 30-poll, two-second wait as SubmitLogAsync. On success nothing is
                // returned, since setSourceCode has no outputs.
                for (int waitCount = 0; receipt == null && waitCount < 30; waitCount++)
                {
                    await Task.Delay(2000);
                    receipt = await _web3.Eth.Transactions.GetTransactionReceipt.SendRequestAsync(txHash);
                }

                if (receipt == null || receipt.Status.Value == BigInteger.Zero)
                {
                    throw new Exception("SetSourceCode transaction failed");
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Reads the address of the Account set in the constructor. It is the from address of every
        /// transaction and of the gas estimate.
        /// </summary>
        public string GetWalletAddress()
        {
            return _web3.TransactionManager.Account.Address;
        }

        public async Task<decimal> GetBalanceAsync()
        {
            // Queries the wallet balance in wei. FromWei scales by 10^18, so
            // 1,500,000,000,000,000,000 wei returns 1.5.
            var balance = await _web3.Eth.GetBalance.SendRequestAsync(_web3.TransactionManager.Account.Address);
            return Web3.Convert.FromWei(balance.Value);
        }

    }

}
