/*
 * Drives the publisher's MainForm through its buttons, against the node, contract and pinning API
 * that the Services fixture gives the whole class, and checks the text boxes, labels and grid rows
 * the window fills. WriteChain and Chain build chain files whose records link correctly, and
 * NewForm types in the fixture's settings and saves them. Click shows the button's tab, clicks the
 * button and pumps messages until it is enabled again, which is how each test waits for the async
 * work behind it. Settings and secrets carry over between windows through files under
 * ConfigFolder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Windows.Forms;
using Nethereum.Hex.HexTypes;
using Nethereum.Signer;
using Nethereum.Web3;
using Nethereum.Web3.Accounts;
using QUADANIX.BlockchainPublisher;
using QUADANIX.BlockchainPublisher.Models;
using Xunit;
using static QUADANIX.Tests.TestSupport;

namespace QUADANIX.Tests
{
    /// <summary>The publisher's window against the node and the pinning stand-in, driven as a user drives it.</summary>
    public class MainFormTests : IClassFixture<Services>
    {
        readonly Services _services;

        public MainFormTests(Services services)
        {
            _services = services;
        }

        /// <summary>A chain file of three records, each a new tag alias so that every file has its own head hash.</summary>
        public static string WriteChain(bool alarm)
        {
            string path = Path.Combine(NewFolder(), (alarm ? "alarm" : "data") + ".atchain");
            string alias = Guid.NewGuid().ToString("N");
            if (alarm)
                Chain(Enumerable.Range(0, 3).Select(i => new AlarmLogData { AlarmTime = new DateTime(2026, 1, 1, 10, i, 0), TagName = "Plant.Temp", TagAlias = alias, Value = 80 + i, HighLevel = 75, LowLevel = 5, Status = "High" })).SaveToFile(path);
            else
                Chain(Enumerable.Range(0, 3).Select(i => new DataLogData { LogTime = new DateTime(2026, 1, 1, 10, i, 0), TagName = "Plant.Temp", TagAlias = alias, Value = 20.5 + i, Status = "Good" })).SaveToFile(path);
            return path;
        }

        /// <summary>
        /// Links each item to the current head: its PreviousHash is the head before it, its hash
        /// covers the item's compact JSON and that previous hash, its Index is its position, and it
        /// then becomes the new head. With three items the indices are 0, 1 and 2, and the head is
        /// the third hash. The timestamp is fixed, as it isn't part of the hash.
        /// </summary>
        public static ChainFile<T> Chain<T>(System.Collections.Generic.IEnumerable<T> data)
        {
            var chain = new ChainFile<T>();
            foreach (var item in data)
            {
                string previous = chain.ChainHeadHash;
                string hash = ChainFile<T>.ComputeRecordHash(Newtonsoft.Json.JsonConvert.SerializeObject(item), previous);
                chain.Records.Add(new ChainRecord<T> { Index = chain.Records.Count, Timestamp = "2026-01-01 10:00:00", Data = item, PreviousHash = previous, CurrentHash = hash });
                chain.ChainHeadHash = hash;
            }
            return chain;
        }

        /// <summary>The window as the program shows it, its async work running on this thread's messages.</summary>
        static MainForm Shown()
        {
            // Continuations of the form's async handlers are posted to this thread, where the
            // DoEvents calls in Click run them.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var form = new MainForm();
            // Show, not ShowDialog, so the test keeps running while the window is up.
            form.Show();
            return form;
        }

        /// <summary>The window with the settings of the test services saved.</summary>
        MainForm NewForm(string privateKey = null, string pinataKey = Services.PinataKey)
        {
            // A null privateKey means the fixture's key; a test passes a wrong pinataKey to see
            // the failure.
            var form = Shown();
            Find<TextBox>(form, "txtPinataApiUrl").Text = _services.PinataUrl;
            Find<TextBox>(form, "txtPinataApiKey").Text = pinataKey;
            Find<TextBox>(form, "txtPinataSecretKey").Text = Services.PinataSecret;
            Find<TextBox>(form, "txtRpcUrl").Text = _services.RpcUrl;
            Find<TextBox>(form, "txtContractAddress").Text = _services.ContractAddress;
            Find<TextBox>(form, "txtPrivateKey").Text = privateKey ?? _services.PrivateKey;
            // Ticked so that the private key is stored as well, as the settings test expects.
            Find<CheckBox>(form, "chkSavePrivateKey").Checked = true;
            Click(form, "btnSaveSettings");
            return form;
        }

        /// <summary>Clicks a button on its tab and lets the window run until the button's work is done.</summary>
        static void Click(Form form, string name)
        {
            var button = Find<Button>(form, name);
            Control page = button.Parent;
            while (!(page is TabPage))
                page = page.Parent;
            // Shows the button's tab before clicking, as a user would have to.
            Find<TabControl>(form, "tabMain").SelectedTab = (TabPage)page;
            button.PerformClick();
            var watch = Stopwatch.StartNew();
            // The button stays disabled while its work runs; pumping messages lets that work
            // finish, for at most 90 seconds.
            while (!button.Enabled && watch.ElapsedMilliseconds < 90000)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(button.Enabled, name + " did not finish");
        }

        static string Text(Form form, string name) => Find<Control>(form, name).Text;

        static DataGridViewRow[] Rows(Form form, string grid) => Find<DataGridView>(form, grid).Rows.Cast<DataGridViewRow>().ToArray();

        static object Cell(DataGridViewRow row, string column) => row.Cells[column].Value;

        /// <summary>
        /// Asks the pinning API directly, outside the window, which files it holds.
        /// </summary>
        string PinList()
        {
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("pinata_api_key", Services.PinataKey);
                client.DefaultRequestHeaders.Add("pinata_secret_api_key", Services.PinataSecret);
                return client.GetStringAsync(_services.PinataUrl + "/data/pinList").Result;
            }
        }

        [Fact]
        public void SettingsAreSavedAndLoadedWithTheSecretsInTheCredentialStore()
        {
            // Saves the settings and closes the window; the next window must load them back.
            using (NewForm())
            {
            }
            using (var form = Shown())
            {
                Assert.Equal(_services.PinataUrl, Text(form, "txtPinataApiUrl"));
                Assert.Equal(Services.PinataKey, Text(form, "txtPinataApiKey"));
                Assert.Equal(Services.PinataSecret, Text(form, "txtPinataSecretKey"));
                Assert.Equal(_services.RpcUrl, Text(form, "txtRpcUrl"));
                Assert.Equal(_services.ContractAddress, Text(form, "txtContractAddress"));
                Assert.Equal(_services.PrivateKey, Text(form, "txtPrivateKey"));
                // The wallet address shown is the one derived from the loaded key.
                Assert.Equal(EthECKey.GetPublicAddress(_services.PrivateKey), Text(form, "lblWalletAddress"));
            }
            string settings = File.ReadAllText(Path.Combine(_services.ConfigFolder, "QUADANIX", "BlockchainPublisher", "settings.json"));
            string credentials = File.ReadAllText(Path.Combine(_services.ConfigFolder, "CredentialManagement", "credentials.xml"));
            Assert.Contains(_services.ContractAddress, settings);
            // Substring(2) drops the 0x prefix, so the key is searched for by its hex digits
            // alone.
            foreach (var secret in new[] { Services.PinataKey, Services.PinataSecret, _services.PrivateKey.Substring(2) })
            {
                Assert.DoesNotContain(secret, settings);
                Assert.Contains(secret, credentials);
            }

            // Unticked, the private key is dropped from the store and not filled in again.
            using (var form = Shown())
            {
                Find<CheckBox>(form, "chkSavePrivateKey").Checked = false;
                Click(form, "btnSaveSettings");
            }
            using (var form = Shown())
                Assert.Equal("", Text(form, "txtPrivateKey"));
            Assert.DoesNotContain(_services.PrivateKey.Substring(2), File.ReadAllText(Path.Combine(_services.ConfigFolder, "CredentialManagement", "credentials.xml")));
        }

        [Fact]
        public void TestPinataSucceedsAndAWrongKeyIsReported()
        {
            using (var form = NewForm())
            {
                Click(form, "btnTestPinata");
                Assert.Contains("Pinata connection OK (test file pinned as bafkrei", Text(form, "txtLog"));
            }
            using (var form = NewForm(pinataKey: "wrong"))
            {
                Click(form, "btnTestPinata");
                Assert.Contains("Pinata connection failed: HTTP Unauthorized", Text(form, "txtLog"));

                // Publishing stops at the upload and nothing reaches the chain.
                string file = WriteChain(false);
                form.OpenChainFile(file);
                Click(form, "btnPublish");
                Assert.StartsWith("❌ Publish failed!" + Environment.NewLine + "Error: IPFS upload failed: HTTP Unauthorized", Text(form, "txtResult"));
                Click(form, "btnRefreshLogs");
                // No on-chain log carries this file's head hash, so nothing was submitted.
                Assert.DoesNotContain(Rows(form, "gridLogs"), r => (string)Cell(r, "colLogExpectedHash") == ChainFile<DataLogData>.LoadFromFile(file).ChainHeadHash);
            }
        }

        [Fact]
        public void BalanceShowsTheAddressAndEtherOfTheWallet()
        {
            using (var form = NewForm(_services.SpareKey))
            {
                Click(form, "btnRefreshBalance");
                Assert.Equal(EthECKey.GetPublicAddress(_services.SpareKey), Text(form, "lblWalletAddress"));
                // The fixture's spare wallet is expected to hold 5 ether.
                Assert.Equal("5 ETH", Text(form, "lblBalance"));
            }
        }

        [Theory]
        [InlineData(false, false, "Data Log")]
        [InlineData(true, false, "Alarm Log")]
        [InlineData(false, true, "Data Log")]
        [InlineData(true, true, "Alarm Log")]
        public void OpenVerifiesTheChainAndListsTheRecords(bool alarm, bool tampered, string dataType)
        {
            string file = WriteChain(alarm);
            // Changes the second record's value in the saved text (81.0 in the alarm file, 21.5 in
            // the data file), so it no longer matches its hash.
            if (tampered)
                File.WriteAllText(file, File.ReadAllText(file).Replace("\"Value\": 81.0", "\"Value\": 18.0").Replace("\"Value\": 21.5", "\"Value\": 12.5"));
            using (var form = Shown())
            {
                form.OpenChainFile(file);
                var rows = Rows(form, "gridRecords");
                Assert.Equal(3, rows.Length);
                Assert.All(rows, r => Assert.Equal(dataType, Cell(r, "DataType")));
                Assert.Equal(new DateTime(2026, 1, 1, 10, 1, 0), Cell(rows[1], "LogTime"));
                // The grid shows the values as the file holds them, changed ones included, even
                // when the chain is broken.
                Assert.Equal(tampered ? (alarm ? 18.0 : 12.5) : (alarm ? 81.0 : 21.5), Cell(rows[1], "Value"));
                // LogId is the record's index, as an unsigned 64-bit value.
                Assert.Equal(1UL, Cell(rows[1], "LogId"));
                // A tampered file gets the broken-chain message; an intact file's label gives its
                // record count, data type and head hash.
                if (tampered)
                    Assert.Equal("❌ Chain broken: the file was changed after it was written", Text(form, "lblChainStatus"));
                else
                    Assert.Equal($"✅ Chain intact: 3 records ({dataType}), head {ChainFile<object>.LoadFromFile(file).ChainHeadHash}", Text(form, "lblChainStatus"));
            }
        }

        [Fact]
        public void PublishPinsTheFileSubmitsTheLogAndRefusesTheSameFileAgain()
        {
            using (var form = NewForm())
            {
                form.OpenChainFile(WriteChain(true));
                Click(form, "btnPublish");
                string result = Text(form, "txtResult");
                Assert.StartsWith("✅ Published successfully!", result);
                // The CID and the transaction hash are read from their lines of the result text.
                string cid = result.Split(new[] { "CID: " }, StringSplitOptions.None)[1].Split('\r', '\n')[0];
                string tx = result.Split(new[] { "TxHash: " }, StringSplitOptions.None)[1].Split('\r', '\n')[0];
                Assert.StartsWith("bafkrei", cid);
                Assert.Matches("^0x[0-9a-f]{64}$", tx);
                Assert.Contains(cid, PinList());
                // Every record of the published file now shows the CID.
                Assert.All(Rows(form, "gridRecords"), r => Assert.Equal(cid, Cell(r, "CID")));
                var history = Rows(form, "gridHistory");
                Assert.Equal(tx, Cell(history[0], "TransactionHash"));
                Assert.Equal("Alarm Log", Cell(history[0], "DataType"));
                // A new submission is listed as PENDING until it is verified.
                Assert.Equal("PENDING", Cell(history[0], "Status"));

                // Publishing the same file again is refused and adds no history row.
                Click(form, "btnPublish");
                Assert.StartsWith("Already published", Text(form, "txtResult"));
                Assert.Equal(history.Length, Rows(form, "gridHistory").Length);

                // A broken file is not published.
                string broken = WriteChain(false);
                File.WriteAllText(broken, File.ReadAllText(broken).Replace("\"Value\": 21.5", "\"Value\": 12.5"));
                form.OpenChainFile(broken);
                Click(form, "btnPublish");
                // The refusal is the last line of the log.
                Assert.EndsWith("Open a chain file that verifies before publishing" + Environment.NewLine, Text(form, "txtLog"));
            }
        }

        [Fact]
        public void OnChainLogsShowTheirCountAndStatusAndTheHistoryFollows()
        {
            using (var form = NewForm())
            {
                // Both files are published; the verifier below sends the right head for the first
                // file and a wrong hash for the second.
                string verified = WriteChain(false), invalid = WriteChain(true);
                foreach (var file in new[] { verified, invalid })
                {
                    form.OpenChainFile(file);
                    Click(form, "btnPublish");
                }
                Click(form, "btnRefreshLogs");
                var rows = Rows(form, "gridLogs");
                Assert.Equal($"{rows.Length} logs on the blockchain", Text(form, "lblLogCount"));
                // The newest log, which has the higher id, comes first.
                Assert.True(Convert.ToUInt64(Cell(rows[0], "colLogId")) > Convert.ToUInt64(Cell(rows[1], "colLogId")));

                // The verifier's part, which the stand-in contract leaves to its deployer: one right hash, one wrong.
                var web3 = new Web3(new Account(_services.PrivateKey), _services.RpcUrl);
                var verify = web3.Eth.GetContract(VerifyAbi, _services.ContractAddress).GetFunction("verify");
                // The actual hash sent is the file's own head for the verified file and 64 'e'
                // digits for the invalid one.
                foreach (var (file, actual) in new[] { (verified, ChainFile<object>.LoadFromFile(verified).ChainHeadHash), (invalid, "0x" + new string('e', 64)) })
                {
                    string head = ChainFile<object>.LoadFromFile(file).ChainHeadHash;
                    var row = rows.Single(r => (string)Cell(r, "colLogExpectedHash") == head);
                    Assert.Equal("⏳ PENDING", Cell(row, "colLogStatus"));
                    // Gas limit 300000; a receipt status of 1 means the verify call succeeded.
                    var receipt = verify.SendTransactionAndWaitForReceiptAsync(web3.TransactionManager.Account.Address, new HexBigInteger(300000), null, null,
                        Cell(row, "colLogId"), Nethereum.Hex.HexConvertors.Extensions.HexByteConvertorExtensions.HexToByteArray(actual)).Result;
                    Assert.Equal(1, (int)receipt.Status.Value);
                }

                Click(form, "btnRefreshLogs");
                rows = Rows(form, "gridLogs");
                // After a refresh, each log shows its outcome with its colour and its data type.
                foreach (var (file, status, color, dataType) in new[] { (verified, "✅ VERIFIED", System.Drawing.Color.FromArgb(40, 167, 69), "DATA"), (invalid, "❌ INVALID", System.Drawing.Color.FromArgb(220, 53, 69), "ALARM") })
                {
                    string head = ChainFile<object>.LoadFromFile(file).ChainHeadHash;
                    var row = rows.Single(r => (string)Cell(r, "colLogExpectedHash") == head);
                    Assert.Equal(status, Cell(row, "colLogStatus"));
                    Assert.Equal(color, row.Cells["colLogStatus"].Style.BackColor);
                    Assert.Equal(dataType, Cell(row, "colLogDataType"));
                    string cid = (string)Cell(row, "colLogCid");
                    Assert.StartsWith("bafkrei", cid);
                    Assert.Matches(@"^0x[0-9a-f]{10}\.\.\.$", (string)Cell(row, "colLogCidHash"));
                    // Substring(2) drops the mark and its space, so the history shows VERIFIED or
                    // INVALID.
                    Assert.Equal(status.Substring(2), Cell(Rows(form, "gridHistory").Single(r => (string)Cell(r, "LastHash") == head), "Status"));
                }
            }
        }

        /// <summary>
        /// The ABI of the single verify function, which takes a log id and the actual last hash as
        /// bytes32.
        /// </summary>
        const string VerifyAbi = "[{\"inputs\":[{\"name\":\"_logId\",\"type\":\"uint256\"},{\"name\":\"_actualLastHash\",\"type\":\"bytes32\"}]," +
            "\"name\":\"verify\",\"outputs\":[],\"stateMutability\":\"nonpayable\",\"type\":\"function\"}]";

        [Fact]
        public void PinnedFilesAreListedAndUnpinned()
        {
            using (var form = NewForm())
            {
                form.OpenChainFile(WriteChain(false));
                Click(form, "btnPublish");
                // Testing the connection pins a second file, test_connection.json, which is not on
                // chain.
                Click(form, "btnTestPinata");
                Click(form, "btnRefreshPinned");
                var rows = Rows(form, "gridPinned");
                // The file pinned more recently is listed first.
                Assert.Equal("data.atchain", Cell(rows[1], "colPinnedName"));
                Assert.Equal("Yes", Cell(rows[1], "colPinnedOnChain"));
                Assert.Equal("test_connection.json", Cell(rows[0], "colPinnedName"));
                Assert.Equal("No", Cell(rows[0], "colPinnedOnChain"));

                string cid = (string)Cell(rows[1], "colPinnedCid");
                var grid = Find<DataGridView>(form, "gridPinned");
                // Making row 1 current picks the file that Unpin removes.
                grid.CurrentCell = grid.Rows[1].Cells[0];
                Click(form, "btnUnpin");
                Assert.DoesNotContain(Rows(form, "gridPinned"), r => (string)Cell(r, "colPinnedCid") == cid);
                // The pinning API no longer lists it either.
                Assert.DoesNotContain(cid, PinList());
            }
        }
    }
}
