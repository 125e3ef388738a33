/*
 * Loads a hash-chained log file into a Windows Forms window, checks it, and publishes it in two
 * steps: the file is uploaded to Pinata/IPFS, then its CID and head hash are submitted to a
 * contract through BlockchainPublisher. Settings are copied from SettingsManager into the text
 * boxes at startup. Every network action reads those boxes again through ConfigureUploader or
 * ConfigurePublisher, so edits take effect before they are saved. OpenChainFile fills the shared
 * fields that the publish handler reads. A successful publish adds a PENDING history item, and a
 * later on-chain log refresh updates its status.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using QUADANIX.BlockchainPublisher.Models;

namespace QUADANIX.BlockchainPublisher
{
    /// <summary>
    /// The publisher's window: settings, an opened .atchain file with its records, publishing it to IPFS and the
    /// registry contract, the on-chain logs, the publish history and the pinned files.
    /// </summary>
    public partial class MainForm : Form
    {
        private readonly SettingsManager _settingsManager = new SettingsManager();
        private readonly IPFSUploader _ipfsUploader = new IPFSUploader();
        private readonly BlockchainPublisher _publisher = new BlockchainPublisher();
        /// <summary>
        /// Loaded once in LoadSettings. The save handler changes this same object and writes it
        /// back, so fields not shown in the form keep their loaded values.
        /// </summary>
        private AppSettings _settings;

        // The opened file
        private string _chainFilePath;
        /// <summary>
        /// The CurrentHash of the file's last record. It identifies the file both when checking
        /// whether it is already published and when matching history items to on-chain logs.
        /// </summary>
        private string _chainHeadHash;
        private string _dataType;   // "DATA" or "ALARM", as SubmitLogAsync takes it
        /// <summary>
        /// The only gate on publishing. It is false after a failed load, so a broken or unreadable
        /// file can never reach the upload step.
        /// </summary>
        private bool _chainValid;
        /// <summary>
        /// Bound to gridRecords. After a successful publish, each record gets the CID in place.
        /// </summary>
        private List<RecordData> _records = new List<RecordData>();

        public MainForm()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it writes into the controls that call
            // creates.
            LoadSettings();
            LoadHistory();
        }

        #region Settings
        private void LoadSettings()
        {
            _settings = _settingsManager.Load();
            var pinataKeys = _settingsManager.GetPinataKeysDecrypted();
            txtPinataApiUrl.Text = _settings.PinataApiUrl;
            // Decrypted keys from the store win. When there are none, keys still held in the plain
            // settings are shown instead; saving moves them to the store and blanks those fields.
            txtPinataApiKey.Text = pinataKeys?.Item1 ?? _settings.PinataApiKey;
            txtPinataSecretKey.Text = pinataKeys?.Item2 ?? _settings.PinataSecretApiKey;
            txtRpcUrl.Text = _settings.RpcUrl;
            txtContractAddress.Text = _settings.ContractAddress;
            chkSavePrivateKey.Checked = _settings.SavePrivateKeyEncrypted;
            chkAutoPublish.Checked = _settings.AutoPublishEnabled;
            // The key is only read back when saving it was enabled. Otherwise the box starts empty
            // and the key must be typed before any on-chain action.
            txtPrivateKey.Text = _settings.SavePrivateKeyEncrypted ? _settingsManager.GetPrivateKeyDecrypted() ?? "" : "";
            lblWalletAddress.Text = _settings.WalletAddress;
        }

        private void btnSaveSettings_Click(object sender, EventArgs e)
        {
            // The Pinata keys and the private key go to the credential store, never into settings.json.
            _settingsManager.SavePinataKeysEncrypted(txtPinataApiKey.Text.Trim(), txtPinataSecretKey.Text.Trim());
            // Unchecking deletes any stored key, so a key saved earlier does not outlive the
            // choice.
            if (chkSavePrivateKey.Checked)
                _settingsManager.SavePrivateKeyEncrypted(txtPrivateKey.Text.Trim());
            else
                _settingsManager.DeletePrivateKey();

            _settings.PinataApiUrl = txtPinataApiUrl.Text.Trim();
            _settings.PinataApiKey = "";
            _settings.PinataSecretApiKey = "";
            _settings.RpcUrl = txtRpcUrl.Text.Trim();
            _settings.ContractAddress = txtContractAddress.Text.Trim();
            _settings.SavePrivateKeyEncrypted = chkSavePrivateKey.Checked;
            _settings.AutoPublishEnabled = chkAutoPublish.Checked;
            // The wallet address is recomputed only when the RPC URL, key and contract are
            // accepted. On failure, the previous address is saved again and ConfigurePublisher has
            // already logged why.
            if (ConfigurePublisher())
                _settings.WalletAddress = _publisher.GetAddress();
            _settingsManager.Save(_settings);
            lblWalletAddress.Text = _settings.WalletAddress;
            Log("Settings saved");
        }

        private void ConfigureUploader()
        {
            // A trailing slash is dropped, so "x/" and "x" give the same ApiUrl.
            _ipfsUploader.ApiUrl = txtPinataApiUrl.Text.Trim().TrimEnd('/');
            _ipfsUploader.Configure(txtPinataApiKey.Text.Trim(), txtPinataSecretKey.Text.Trim());
        }

        /// <summary>
        /// Sets the publisher to the RPC URL, private key and contract of the settings; false (and logged) when they
        /// are missing or wrong.
        /// </summary>
        private bool ConfigurePublisher()
        {
            try
            {
                // Configure may throw on an empty or malformed URL, key or address. That is
                // reported here as false, so callers simply stop.
                _publisher.Configure(txtRpcUrl.Text.Trim(), txtPrivateKey.Text.Trim(), txtContractAddress.Text.Trim());
                return true;
            }
            catch (Exception ex)
            {
                Log("Blockchain settings: " + ex.Message);
                return false;
            }
        }

        private async void btnTestPinata_Click(object sender, EventArgs e)
        {
            await RunAsync(btnTestPinata, async () =>
            {
                ConfigureUploader();
                var result = await _ipfsUploader.TestConnectionAsync();
                Log(result.Success
                    ? $"Pinata connection OK (test file pinned as {result.Cid})"
                    : $"Pinata connection failed: {result.ErrorMessage}");
            });
        }

        private async void btnRefreshBalance_Click(object sender, EventArgs e)
        {
            await RunAsync(btnRefreshBalance, async () =>
            {
                if (!ConfigurePublisher())
                    return;
                // The address is shown before the balance query, so it is visible even if the RPC
                // call then fails.
                lblWalletAddress.Text = _publisher.GetAddress();
                decimal balance = await _publisher.GetBalanceAsync();
                lblBalance.Text = $"{balance} ETH";
                Log($"Wallet {lblWalletAddress.Text}: {balance} ETH");
            });
        }
        #endregion

        #region Chain file
        private void btnOpen_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Chain files (*.atchain)|*.atchain|All files (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    OpenChainFile(dialog.FileName);
            }
        }

        /// <summary>
        /// Loads a data-log or alarm-log chain file (told apart by its records' AlarmTime), checks its hash chain
        /// and lists its records; only an intact chain can be published.
        /// </summary>
        public void OpenChainFile(string path)
        {
            try
            {
                // The type is decided from the first record alone. If Records[0].Data has
                // AlarmTime, the file is read as an alarm log. An empty Records array yields no
                // token, so such a file is loaded as a data log. The file is parsed here once and
                // again by LoadFromFile.
                bool isAlarm = JObject.Parse(File.ReadAllText(path)).SelectToken("Records[0].Data.AlarmTime") != null;
                if (isAlarm)
                {
                    var chain = ChainFile<AlarmLogData>.LoadFromFile(path);
                    _chainValid = chain.VerifyIntegrity();
                    _chainHeadHash = chain.GetLastHash();
                    // Each record keeps its own CurrentHash as ChainHeadHash, not the file's head.
                    // The Index is cast to ulong, so index 3 shows as LogId 3.
                    _records = chain.Records.Select(r => new RecordData
                    {
                        LogTime = r.Data.AlarmTime, TagName = r.Data.TagName, TagAlias = r.Data.TagAlias, Value = r.Data.Value,
                        Status = r.Data.Status, LogId = (ulong)r.Index, DataType = "Alarm Log", ChainHeadHash = r.CurrentHash
                    }).ToList();
                }
                else
                {
                    var chain = ChainFile<DataLogData>.LoadFromFile(path);
                    _chainValid = chain.VerifyIntegrity();
                    _chainHeadHash = chain.GetLastHash();
                    _records = chain.Records.Select(r => new RecordData
                    {
                        LogTime = r.Data.LogTime, TagName = r.Data.TagName, TagAlias = r.Data.TagAlias, Value = r.Data.Value,
                        Status = r.Data.Status, LogId = (ulong)r.Index, DataType = "Data Log", ChainHeadHash = r.CurrentHash
                    }).ToList();
                }
                // Set only after a load succeeds. "ALARM" or "DATA" is the exact text
                // SubmitLogAsync receives.
                _dataType = isAlarm ? "ALARM" : "DATA";
                _chainFilePath = path;
            }
            catch (Exception ex)
            {
                // Clearing the path and validity blocks publishing and selects the "Not a chain
                // file" status below. The old head hash and type stay but are unused while
                // _chainValid is false.
                _chainFilePath = null;
                _chainValid = false;
                _records = new List<RecordData>();
                Log($"Cannot read {path}: {ex.Message}");
            }

            // The grid is rebound on both success and failure, so a failed open shows an empty
            // list rather than the previous file.
            gridRecords.DataSource = _records;
            gridRecords.AutoResizeColumns();
            txtResult.Text = "";
            lblFile.Text = path;
            if (_chainFilePath == null)
                lblChainStatus.Text = "❌ Not a chain file";
            else if (_chainValid)
                lblChainStatus.Text = $"✅ Chain intact: {_records.Count} records ({(_dataType == "DATA" ? "Data Log" : "Alarm Log")}), head {_chainHeadHash}";
            else
                lblChainStatus.Text = "❌ Chain broken: the file was changed after it was written";
            Log($"Opened {path}: " + lblChainStatus.Text);
        }

        private async void btnPublish_Click(object sender, EventArgs e)
        {
            await RunAsync(btnPublish, async () =>
            {
                if (!_chainValid)
                {
                    Log("Open a chain file that verifies before publishing");
                    return;
                }
                if (!ConfigurePublisher())
                    return;
                ConfigureUploader();
                // The contract is asked first by head hash, so reopening an already published file
                // stops here before any upload happens.
                if (await _publisher.IsFilePublishedAsync(_chainHeadHash))
                {
                    txtResult.Text = $"Already published: a log with chain head {_chainHeadHash} is on the blockchain.";
                    Log($"{Path.GetFileName(_chainFilePath)} is already published");
                    return;
                }

                string dataTypeText = _dataType == "DATA" ? "Data Log" : "Alarm Log";
                PublishResult result;
                // The upload must finish first because its CID goes into the transaction. If the
                // submission then fails, no unpin is attempted.
                var upload = await _ipfsUploader.UploadFileAsync(_chainFilePath);
                if (!upload.Success)
                {
                    result = PublishResult.FailedResult("IPFS upload failed: " + upload.ErrorMessage);
                }
                else
                {
                    var submit = await _publisher.SubmitLogAsync(upload.Cid, _chainHeadHash, _dataType);
                    Log(submit.message);
                    result = submit.success
                        ? PublishResult.SuccessResult(upload.Cid, submit.txHash, _chainHeadHash, upload.GatewayUrl, upload.PinataUrl, dataTypeText, _chainFilePath)
                        : PublishResult.FailedResult(submit.message);
                }

                // GetSummary separates lines with "\n", which a Windows TextBox does not break on
                // without Environment.NewLine.
                txtResult.Text = result.GetSummary().Replace("\n", Environment.NewLine);
                Log(result.Success ? $"Published {Path.GetFileName(_chainFilePath)}: CID {result.Cid}, transaction {result.TransactionHash}" : result.ErrorMessage);
                if (!result.Success)
                    return;

                // History is written only for a successful submission. It starts as PENDING until
                // btnRefreshLogs_Click finds the matching on-chain log.
                _settingsManager.AddToHistory(new PublishHistoryItem
                {
                    Timestamp = result.Timestamp,
                    DataType = result.DataType,
                    FilePath = result.FilePath,
                    Cid = result.Cid,
                    LastHash = result.LastHash,
                    TransactionHash = result.TransactionHash,
                    Status = "PENDING"
                });
                // A plain List does not notify the grid of changes, so Refresh is needed for the
                // new CID column values to appear.
                foreach (var record in _records)
                    record.CID = result.Cid;
                gridRecords.Refresh();
                LoadHistory();
            });
        }
        #endregion

        #region On-chain logs, history, pinned files
        private async void btnRefreshLogs_Click(object sender, EventArgs e)
        {
            await RunAsync(btnRefreshLogs, async () =>
            {
                if (!ConfigurePublisher())
                    return;
                // The label uses the contract's count while the grid shows the fetched list; the
                // two are separate calls.
                ulong count = await _publisher.GetLogCountAsync();
                var logs = await _publisher.GetAllLogsAsync();
                lblLogCount.Text = $"{count} logs on the blockchain";
                gridLogs.Rows.Clear();
                foreach (var log in logs)
                {
                    int row = gridLogs.Rows.Add(log.LogId, log.GetStatusIcon() + " " + log.Status, log.DataType, log.Cid,
                        log.GetShortCid(), log.ExpectedLastHash, log.Timestamp, log.Logger);
                    // Only the status cell is coloured, using the colour the log item derives from
                    // its status.
                    gridLogs.Rows[row].Cells[colLogStatus.Index].Style.BackColor = log.GetStatusColor();
                }

                // A history item takes the status of the log that holds its chain head hash.
                foreach (var item in _settingsManager.GetHistory())
                {
                    // Hashes are compared ignoring case, so "AB12" matches "ab12". With several
                    // logs holding the same hash, the first in the list decides.
                    var log = logs.FirstOrDefault(l => string.Equals(l.ExpectedLastHash, item.LastHash, StringComparison.OrdinalIgnoreCase));
                    // Only items whose status actually changed are written back to the store.
                    if (log != null && log.Status != item.Status)
                    {
                        item.Status = log.Status;
                        _settingsManager.UpdateHistoryStatus(item);
                    }
                }
                LoadHistory();
                Log(lblLogCount.Text);
            });
        }

        private void LoadHistory()
        {
            gridHistory.DataSource = _settingsManager.GetHistory();
        }

        private async void btnRefreshPinned_Click(object sender, EventArgs e)
        {
            await RunAsync(btnRefreshPinned, RefreshPinnedAsync);
        }

        private async Task RefreshPinnedAsync()
        {
            ConfigureUploader();
            string json = await _ipfsUploader.GetPinnedFilesAsync();
            // The uploader reports failure as text starting with "Error:" instead of throwing, so
            // JSON parsing is skipped in that case.
            if (json.StartsWith("Error:"))
            {
                Log("Pinned files: " + json);
                return;
            }

            // If the publisher cannot be configured, the && below short-circuits. Every row then
            // shows "No" without any contract call.
            bool onChain = ConfigurePublisher();
            gridPinned.Rows.Clear();
            var rows = (JArray)JObject.Parse(json)["rows"];
            foreach (var pin in rows)
            {
                string cid = (string)pin["ipfs_pin_hash"];
                // Each pin costs one awaited contract query in turn, so the time grows with the
                // number of pinned files.
                gridPinned.Rows.Add(cid, (string)pin["metadata"]?["name"], (long?)pin["size"], (string)pin["date_pinned"],
                    onChain && await _publisher.IsCIDPublishedAsync(cid) ? "Yes" : "No");
            }
            Log($"{rows.Count} pinned files");
        }

        private async void btnUnpin_Click(object sender, EventArgs e)
        {
            await RunAsync(btnUnpin, async () =>
            {
                // With no row selected there is nothing to unpin, and the button is re-enabled by
                // RunAsync.
                if (gridPinned.CurrentRow == null)
                    return;
                string cid = (string)gridPinned.CurrentRow.Cells[colPinnedCid.Index].Value;
                ConfigureUploader();
                bool unpinned = await _ipfsUploader.UnpinFileAsync(cid);
                Log(unpinned ? $"Unpinned {cid}" : $"Unpin of {cid} failed");
                // The list is reloaded whether or not the unpin succeeded, so it shows what Pinata
                // still holds.
                await RefreshPinnedAsync();
            });
        }
        #endregion

        /// <summary>
        /// Runs one button's work with the button disabled until it is done; an error goes to the log.
        /// </summary>
        private async Task RunAsync(Button button, Func<Task> work)
        {
            // Disabling the button keeps a second click from starting the same work while the
            // first await is pending.
            button.Enabled = false;
            try
            {
                await work();
            }
            catch (Exception ex)
            {
                Log("Error: " + ex.Message);
            }
            finally
            {
                // Re-enabled in finally, so an exception that was logged above still leaves the
                // button usable.
                button.Enabled = true;
            }
        }

        private void Log(string message)
        {
            // Times are local clock time. AppendText adds the line at the end of the log box.
            txtLog.AppendText($"[{DateTime.Now:HH:mm:ss}] {message}{Environment.NewLine}");
        }
    }
}
