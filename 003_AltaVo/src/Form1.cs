/*
 * Main window of a tool that deploys zip project packages either on this machine or through a
 * remote agent, keeps a deployment history with uninstall, and can itself run an agent server that
 * manages per-user access tokens. Form1_Load fills the controls from the saved settings in
 * _config. GetConfigFromUI builds a fresh settings object from the controls, which is then used
 * for tests and saves. Deploy, uninstall and database-test work runs on the thread pool and
 * returns to the UI thread through Invoke. The three log writers marshal themselves, so worker
 * callbacks can call them directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AltaVo.Models;
using AltaVo.Services;

namespace AltaVo
{
    public class Form1 : Form
    {
        /// <summary>
        /// Created in Form1_Load, not in InitializeComponent, so it stays null until the form
        /// loads. LoadConfiguration and GetConfigFromUI check it for null before reading or writing
        /// it.
        /// </summary>
        private CheckBox chkAllowAutoRunWinExe = null!;
        private IContainer components = null!;
        private TabControl tabControlMain = null!;
        private TabPage tabDeploy = null!;
        private TabPage tabConfig = null!;
        private GroupBox groupBoxPaths = null!;
        private Button btnBrowseProjRoot = null!;
        private TextBox txtProjectsRoot = null!;
        private Label lblProjectsRoot = null!;
        private Button btnBrowseDriver = null!;
        private TextBox txtDriverPath = null!;
        private Label lblDriverPath = null!;
        private Button btnBrowseTagFile = null!;
        private TextBox txtTagFilePath = null!;
        private Label lblTagFilePath = null!;
        private GroupBox groupBoxDbConfig = null!;
        private TextBox txtDbServer = null!;
        private Label lblDbServer = null!;
        private TextBox txtDbPort = null!;
        private Label lblDbPort = null!;
        private TextBox txtDbPassword = null!;
        private Label lblDbPassword = null!;
        private TextBox txtDbUsername = null!;
        private Label lblDbUsername = null!;
        private Button btnTestDb = null!;
        private Button btnSaveConfig = null!;
        private GroupBox groupBoxProjectInfo = null!;
        private Button btnBrowseZip = null!;
        private TextBox txtZipPath = null!;
        private Label lblZipFile = null!;
        private Label lblProjectNameVal = null!;
        private Label lblProjectName = null!;
        private TextBox txtConsoleLog = null!;
        private Button btnStartDeploy = null!;
        private GroupBox groupBoxIisConfig = null!;
        private RadioButton rbSubApp = null!;
        private RadioButton rbNewSite = null!;
        private TextBox txtIisPort = null!;
        private Label lblIisPort = null!;
        private ComboBox comboBoxParentSites = null!;
        private Label lblParentSite = null!;
        private TabPage tabHistory = null!;
        private DataGridView dgvHistory = null!;
        private Label lblDeployer = null!;
        private TextBox txtDeployer = null!;
        private Button btnUninstall = null!;
        private TextBox txtHistoryLog = null!;
        private Panel panelFooter = null!;
        private Label lblCopyright = null!;
        private Button btnHelp = null!;
        private Button btnAbout = null!;
        private Panel panelHeader = null!;
        private Label lblHeaderTitle = null!;
        private TabPage tabGuide = null!;
        private Panel panelGuide = null!;
        private TextBox txtGuide = null!;
        private CheckBox chkDeployRemotely = null!;
        private GroupBox groupBoxRemoteSettings = null!;
        private Label lblRemoteUrl = null!;
        private TextBox txtRemoteUrl = null!;
        private Label lblRemoteToken = null!;
        private TextBox txtRemoteToken = null!;
        private Button btnTestRemoteConn = null!;

        private TabPage tabServer = null!;
        private GroupBox groupBoxAgentSettings = null!;
        private CheckBox chkAutoStartAgent = null!;
        private Label lblAgentPort = null!;
        private TextBox txtAgentPort = null!;
        private GroupBox groupBoxAgentUsers = null!;
        private DataGridView dgvAgentUsers = null!;
        private Label lblNewUsername = null!;
        private TextBox txtNewUsername = null!;
        private Button btnAddAgentUser = null!;
        private Button btnDeleteAgentUser = null!;
        private Button btnCopyAgentToken = null!;
        private Button btnStartAgent = null!;
        private Button btnStopAgent = null!;
        private Label lblAgentStatus = null!;
        private TextBox txtAgentLog = null!;

        /// <summary>
        /// Settings currently in force. LoadConfiguration replaces it with the saved settings, and
        /// a successful save replaces it with the UI values. The agent-user handlers change its
        /// AgentUsers dictionary in place and then persist the whole object.
        /// </summary>
        private AppConfig _config = new AppConfig();
        /// <summary>
        /// Derived from the selected zip's file name by txtZipPath_TextChanged, and empty whenever
        /// the path box does not name an existing .zip. Deploy refuses to run while it is empty.
        /// </summary>
        private string _projectName = string.Empty;

        /// <summary>
        /// One server instance for the life of the form. StartAgent and StopAgent toggle it and
        /// mirror its state in the agent controls.
        /// </summary>
        private CloudAgentServer _agentServer = new CloudAgentServer();
        /// <summary>
        /// Row models behind the agent-user grid, rebuilt from _config.AgentUsers by
        /// LoadAgentUsersGrid. Besides the real token, each row keeps whether it is currently shown
        /// in clear.
        /// </summary>
        private List<AgentUserGridModel> _gridUsers = new List<AgentUserGridModel>();

        /// <summary>
        /// Grid row for one agent user. Token holds the real key. DisplayToken holds either that
        /// key or the bullet mask, and the show button flips between the two. Only Username and
        /// DisplayToken are bound to the grid.
        /// </summary>
        public class AgentUserGridModel
        {
            public string Username { get; set; } = string.Empty;
            public string Token { get; set; } = string.Empty;
            public string DisplayToken { get; set; } = string.Empty;
        }



        /// <summary>
        /// Builds the designer controls, then starts maximized. If cloud_logo.png sits beside the
        /// executable, it replaces the window icon set from resources in InitializeComponent. Any
        /// failure while loading the image is swallowed, so the resource icon stays.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            this.WindowState = FormWindowState.Maximized;
            try
            {
                string logoPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cloud_logo.png");
                if (File.Exists(logoPath))
                {
                    using (Bitmap bmp = new Bitmap(logoPath))
                    {
                        IntPtr hIcon = bmp.GetHicon();
                        this.Icon = Icon.FromHandle(hIcon);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Order matters here. The auto-run checkbox must exist before LoadConfiguration so that
        /// the saved flag can be applied to it. Settings must be loaded before the IIS site list is
        /// fetched, because that fetch reads the remote-mode checkbox and remote URL/token boxes
        /// that LoadConfiguration fills.
        /// </summary>
        private void Form1_Load(object? sender, EventArgs e)
        {
            StyleDataGridView(dgvHistory);
            StyleDataGridView(dgvAgentUsers);

            // Add UI control for Auto Run Win Exe in tabConfig dynamically
            chkAllowAutoRunWinExe = new CheckBox()
            {
                Text = "Allow remote server to automatically execute Win (.exe) applications",
                Location = new Point(20, 500),
                Size = new Size(500, 25),
                Font = new Font("Segoe UI", 9.5f),
                ForeColor = Color.FromArgb(44, 62, 80),
                Checked = false
            };
            // Placed at a fixed position on the configuration tab. Its value travels to disk only
            // through GetConfigFromUI when the configuration is saved.
            tabConfig.Controls.Add(chkAllowAutoRunWinExe);

            LoadConfiguration();
            LoadIisWebSites();
            PopulateGuideText();

            // Only local mode needs a complete configuration. In remote mode the app opens on the
            // deploy tab even when local paths or database details are missing.
            if (!_config.IsRemoteMode && !_config.IsValid())
            {
                WriteLog("[SYSTEM] Welcome! This is the first time opening the application or the configuration is incomplete. Please set up the system configuration first.");
                tabControlMain.SelectedTab = tabConfig;
            }
            else
            {
                WriteLog("[SYSTEM] Application is ready. Please drag and drop or select a .zip project package to deploy.");
            }

            txtZipPath.AllowDrop = true;
            LoadHistoryGrid();
            // The history grid handlers are attached here and not in the designer code. The first
            // LoadHistoryGrid call therefore runs before they are hooked up, and formatting is
            // applied on later repaints.
            dgvHistory.CellContentClick += dgvHistory_CellContentClick;
            dgvHistory.CellFormatting += dgvHistory_CellFormatting;
            dgvHistory.CellMouseEnter += dgvHistory_CellMouseEnter;
            dgvHistory.CellMouseLeave += dgvHistory_CellMouseLeave;
            dgvAgentUsers.CellContentClick += dgvAgentUsers_CellContentClick;

            // Auto-start follows the saved flag. StartAgent still refuses to start if the token
            // equals the built-in default literal.
            if (_config.IsAgentEnabled)
            {
                StartAgent();
            }
        }

        /// <summary>
        /// Copies the saved settings into every control. An empty agent token, or one equal to the
        /// built-in default literal, is first replaced by a new random GUID in "N" form and saved
        /// straight away. Setting chkDeployRemotely.Checked raises its CheckedChanged handler when
        /// the value actually changes, which reloads the IIS site list.
        /// </summary>
        private void LoadConfiguration()
        {
            _config = ConfigManager.LoadConfig();

            if (string.IsNullOrEmpty(_config.AgentToken) || _config.AgentToken == "ATPublishCloudSecretKey123")
            {
                _config.AgentToken = Guid.NewGuid().ToString("N");
                if (_config.AgentUsers == null)
                {
                    // Created only in the token-regeneration branch. LoadAgentUsersGrid also
                    // covers a null dictionary, so the grid never sees null.
                    _config.AgentUsers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                }
                ConfigManager.SaveConfig(_config);
            }

            txtProjectsRoot.Text = _config.ProjectsRoot;
            txtTagFilePath.Text = _config.TagFilePath;
            txtDriverPath.Text = _config.AtDriverExePath;
            txtDbServer.Text = _config.DbServer;
            txtDbPort.Text = _config.DbPort.ToString();
            txtDbUsername.Text = _config.DbUsername;
            txtDbPassword.Text = _config.DbPassword;
            
            chkDeployRemotely.Checked = _config.IsRemoteMode;
            txtRemoteUrl.Text = _config.RemoteServerUrl;
            txtRemoteToken.Text = _config.RemoteToken;
            txtDeployer.Text = _config.DefaultDeployer;

            chkAutoStartAgent.Checked = _config.IsAgentEnabled;
            txtAgentPort.Text = _config.AgentPort.ToString();
            // The null check allows this method to run before Form1_Load has created the checkbox.
            // In that case the flag is simply not shown.
            if (chkAllowAutoRunWinExe != null) chkAllowAutoRunWinExe.Checked = _config.AllowAutoRunWinExe;

            LoadAgentUsersGrid();
            
            // Needed when the saved value equals the checkbox's current value. No CheckedChanged
            // event fires then, so the group's enabled state is synced here.
            groupBoxRemoteSettings.Enabled = chkDeployRemotely.Checked;
        }




        private void btnBrowseProjRoot_Click(object? sender, EventArgs e)
        {
            using var dialog = new FolderBrowserDialog();
            dialog.Description = "Select the root directory to store extracted projects";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                txtProjectsRoot.Text = dialog.SelectedPath;
            }
        }

        private void btnBrowseTagFile_Click(object? sender, EventArgs e)
        {
            using var dialog = new OpenFileDialog();
            dialog.Filter = "XML Files (*.xml)|*.xml|All Files (*.*)|*.*";
            dialog.Title = "Select XML file containing ATDriver Server Tag configuration";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                txtTagFilePath.Text = dialog.FileName;
            }
        }

        private void btnBrowseDriver_Click(object? sender, EventArgs e)
        {
            using var dialog = new OpenFileDialog();
            dialog.Filter = "Executable Files (*.exe)|*.exe|All Files (*.*)|*.*";
            dialog.Title = "Select ATDriver Server executable file";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                txtDriverPath.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// Tests the unsaved values currently in the form, not _config. The button stays disabled
        /// until the result comes back, so tests cannot overlap. The connection attempt runs on the
        /// thread pool, and the message box and log line are shown after returning to the UI thread
        /// through Invoke.
        /// </summary>
        private void btnTestDb_Click(object? sender, EventArgs e)
        {
            AppConfig tempConfig = GetConfigFromUI();
            WriteLog("[TEST] Testing MySQL Server connection...");
            
            btnTestDb.Enabled = false;
            Task.Run(() =>
            {
                bool success = SqlScriptRunner.TestConnection(tempConfig, out string message);
                this.Invoke(new MethodInvoker(() =>
                {
                    btnTestDb.Enabled = true;
                    if (success)
                    {
                        MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        WriteLog($"[TEST] {message}");
                    }
                    else
                    {
                        MessageBox.Show($"MySQL connection error: {message}", "Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        WriteLog($"[TEST ERROR] {message}");
                    }
                }));
            });
        }

        /// <summary>
        /// Builds a new settings object from the text boxes, trimming every string. int.TryParse
        /// writes 0 on failure, so the "&gt; 0" checks restore the defaults: "abc" gives 0 and then
        /// 3306, and "-5" also gives 3306. The agent token and the user dictionary have no fields
        /// on this tab, so they are carried over from _config, and the dictionary is the same
        /// instance.
        /// </summary>
        private AppConfig GetConfigFromUI()
        {
            int port = 3306;
            int.TryParse(txtDbPort.Text.Trim(), out port);
            
            int parsedAgentPort = 8085;
            int.TryParse(txtAgentPort.Text.Trim(), out parsedAgentPort);

            return new AppConfig
            {
                ProjectsRoot = txtProjectsRoot.Text.Trim(),
                TagFilePath = txtTagFilePath.Text.Trim(),
                AtDriverExePath = txtDriverPath.Text.Trim(),
                DbServer = txtDbServer.Text.Trim(),
                DbPort = port > 0 ? port : 3306,
                DbUsername = txtDbUsername.Text.Trim(),
                DbPassword = txtDbPassword.Text.Trim(),
                IsRemoteMode = chkDeployRemotely.Checked,
                RemoteServerUrl = txtRemoteUrl.Text.Trim(),
                RemoteToken = txtRemoteToken.Text.Trim(),
                DefaultDeployer = txtDeployer.Text.Trim(),
                IsAgentEnabled = chkAutoStartAgent.Checked,
                AgentPort = parsedAgentPort > 0 ? parsedAgentPort : 8085,
                AgentToken = _config.AgentToken,
                AgentUsers = _config.AgentUsers,
                AllowAutoRunWinExe = chkAllowAutoRunWinExe != null ? chkAllowAutoRunWinExe.Checked : false
            };
        }

        /// <summary>
        /// Validates and persists the form's settings. With the agent enabled, the built-in default
        /// literal is rejected both as the main token and as any user's token. Paths and database
        /// host/user are required only in local mode. Only a successful save replaces _config and
        /// reloads the IIS site list.
        /// </summary>
        private void btnSaveConfig_Click(object? sender, EventArgs e)
        {
            AppConfig cfg = GetConfigFromUI();
            if (cfg.IsAgentEnabled)
            {
                if (cfg.AgentToken == "ATPublishCloudSecretKey123")
                {
                    MessageBox.Show("For security reasons, you cannot use the default token 'ATPublishCloudSecretKey123' when Cloud Agent is enabled. Please update the configuration.", "Security Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (cfg.AgentUsers != null && cfg.AgentUsers.Values.Contains("ATPublishCloudSecretKey123"))
                {
                    MessageBox.Show("For security reasons, none of the Agent Users can use the default token 'ATPublishCloudSecretKey123'. Please update the user token key.", "Security Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            if (!cfg.IsRemoteMode)
            {
                if (string.IsNullOrWhiteSpace(cfg.ProjectsRoot) || string.IsNullOrWhiteSpace(cfg.TagFilePath) || string.IsNullOrWhiteSpace(cfg.AtDriverExePath))
                {
                    MessageBox.Show("Please fill in all system path information (or enable 'Deploy to Remote Cloud Server' to deploy remotely).", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (string.IsNullOrWhiteSpace(cfg.DbServer) || string.IsNullOrWhiteSpace(cfg.DbUsername))
                {
                    MessageBox.Show("Please fill in all MySQL connection parameters (Host, Username).", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            // On a failed save _config keeps its previous value, so the form and the settings in
            // force can differ until the next successful save.
            if (ConfigManager.SaveConfig(cfg))
            {
                _config = cfg;
                MessageBox.Show("System configuration saved successfully.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                WriteLog("[SYSTEM] New configuration has been updated and saved.");
                LoadIisWebSites();
            }
            else
            {
                MessageBox.Show("Unable to save configuration. Please check file write permissions.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Refills the parent-site dropdown. In remote mode it asks the agent, but only when both
        /// URL and token are filled in; a null result means the request failed. In local mode it
        /// queries IIS synchronously on the UI thread. The list is cleared first, and this method
        /// is async void, so a slow remote call leaves the dropdown empty until it returns.
        /// </summary>
        private async void LoadIisWebSites()
        {
            comboBoxParentSites.Items.Clear();
            List<string>? sites = null;

            if (chkDeployRemotely.Checked)
            {
                string remoteUrl = txtRemoteUrl.Text.Trim();
                string remoteToken = txtRemoteToken.Text.Trim();
                if (!string.IsNullOrEmpty(remoteUrl) && !string.IsNullOrEmpty(remoteToken))
                {
                    WriteLog("[SYSTEM] Fetching remote IIS websites from Cloud Server...");
                    sites = await RemoteDeployClient.GetRemoteSitesAsync(remoteUrl, remoteToken);
                    if (sites == null)
                    {
                        WriteLog("[SYSTEM WARNING] Cannot load IIS websites from remote server. Check connection URL/token.");
                    }
                }
            }
            else
            {
                sites = IisDeployer.GetExistingWebSites((msg) =>
                {
                    WriteLog(msg);
                });
            }

            if (sites != null)
            {
                foreach (var s in sites)
                {
                    comboBoxParentSites.Items.Add(s);
                }
            }

            if (comboBoxParentSites.Items.Count > 0)
            {
                // FindString is a case-insensitive prefix match. For the list ["Api", "Default Web
                // Site"] it selects index 1, and for ["Api", "Shop"] it returns -1 and the first
                // site is selected.
                int idx = comboBoxParentSites.FindString("Default Web Site");
                comboBoxParentSites.SelectedIndex = idx >= 0 ? idx : 0;
            }
            else
            {
                // When no sites came back, a single placeholder entry is added so that a parent
                // name is always selected for sub-application deploys.
                comboBoxParentSites.Items.Add("Default Web Site");
                comboBoxParentSites.SelectedIndex = 0;
            }
        }

        private void btnBrowseZip_Click(object? sender, EventArgs e)
        {
            using var dialog = new OpenFileDialog();
            dialog.Filter = "Zip Files (*.zip)|*.zip";
            dialog.Title = "Select project deployment package (.zip)";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                txtZipPath.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// Runs on every edit of the path box, including drops and browse results.
        /// "C:\pkgs\Plant.zip" gives project name "Plant"; a missing file or a non-.zip extension
        /// resets the name.
        /// </summary>
        private void txtZipPath_TextChanged(object? sender, EventArgs e)
        {
            string path = txtZipPath.Text.Trim();
            if (File.Exists(path) && Path.GetExtension(path).Equals(".zip", StringComparison.OrdinalIgnoreCase))
            {
                // The project name is the zip file name without its extension. It is cleared
                // whenever the box does not point at an existing .zip, and the deploy button
                // depends on this check through the project name.
                _projectName = Path.GetFileNameWithoutExtension(path);
                lblProjectNameVal.Text = _projectName;
                WriteLog($"[SYSTEM] Selected project: {_projectName}");
            }
            else
            {
                _projectName = string.Empty;
                lblProjectNameVal.Text = "(Undetermined)";
            }
        }

        /// <summary>
        /// Only the first dropped file's extension is checked. Setting the effect to None for
        /// anything else keeps DragDrop from firing for non-zip drops.
        /// </summary>
        private void txtZipPath_DragEnter(object? sender, DragEventArgs e)
        {
            if (e.Data != null && e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[]?)e.Data.GetData(DataFormats.FileDrop) ?? Array.Empty<string>();
                if (files.Length > 0 && Path.GetExtension(files[0]).Equals(".zip", StringComparison.OrdinalIgnoreCase))
                {
                    e.Effect = DragDropEffects.Copy;
                    return;
                }
            }
            e.Effect = DragDropEffects.None;
        }

        private void txtZipPath_DragDrop(object? sender, DragEventArgs e)
        {
            if (e.Data != null)
            {
                string[] files = (string[]?)e.Data.GetData(DataFormats.FileDrop) ?? Array.Empty<string>();
                if (files.Length > 0)
                {
                    // Setting Text raises TextChanged, which derives the project name.
                    txtZipPath.Text = files[0];
                }
            }
        }

        /// <summary>
        /// This handler and the sub-app handler compute the same state from both buttons, because
        /// either one fires when the selection moves. The port box is active only for a new site,
        /// and the parent dropdown only for a sub-application.
        /// </summary>
        private void rbNewSite_CheckedChanged(object? sender, EventArgs e)
        {
            txtIisPort.Enabled = rbNewSite.Checked;
            comboBoxParentSites.Enabled = rbSubApp.Checked;
        }

        private void rbSubApp_CheckedChanged(object? sender, EventArgs e)
        {
            txtIisPort.Enabled = rbNewSite.Checked;
            comboBoxParentSites.Enabled = rbSubApp.Checked;
        }

        /// <summary>
        /// Validation runs in this order: the zip and project name, then the local configuration
        /// (skipped in remote mode), then the port. The port is parsed only for a new site; a
        /// sub-application keeps the initial 8080 and passes it along unused by the IIS choice. The
        /// UI is locked before the remote URL/token check, so that branch must unlock it again
        /// before returning.
        /// </summary>
        private async void btnStartDeploy_Click(object? sender, EventArgs e)
        {
            string zipPath = txtZipPath.Text.Trim();
            if (string.IsNullOrEmpty(zipPath) || !File.Exists(zipPath) || string.IsNullOrEmpty(_projectName))
            {
                MessageBox.Show("Please select a valid project .zip file first.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            bool isRemote = chkDeployRemotely.Checked;

            if (!isRemote && !_config.IsValid())
            {
                MessageBox.Show("System configuration is incomplete. Please switch to the 'System Configuration' tab to set up.", "Configuration Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                tabControlMain.SelectedTab = tabConfig;
                return;
            }

            bool isSubApp = rbSubApp.Checked;
            string parentSite = comboBoxParentSites.SelectedItem?.ToString() ?? "Default Web Site";
            int port = 8080;
            if (!isSubApp && !int.TryParse(txtIisPort.Text.Trim(), out port))
            {
                MessageBox.Show("Invalid IIS port. Please enter an integer (e.g., 8080).", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            SetUiEnabled(false);
            txtConsoleLog.Clear();

            if (isRemote)
            {
                string serverUrl = txtRemoteUrl.Text.Trim();
                string token = txtRemoteToken.Text.Trim();
                if (string.IsNullOrEmpty(serverUrl) || string.IsNullOrEmpty(token))
                {
                    MessageBox.Show("Please fill in Server URL and Access Token for Remote Deployment.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    SetUiEnabled(true);
                    return;
                }

                WriteLog($"=================== STARTING REMOTE DEPLOYMENT TO {serverUrl.ToUpper()} ===================");
                // The remote deploy runs on the thread pool. Its log and progress callbacks reach
                // the console through WriteLog and UpdateProgress, which both marshal to the UI
                // thread. An exception is logged and counted as failure, and the UI is unlocked on
                // the UI thread either way.
                await Task.Run(async () =>
                {
                    bool success = false;
                    try
                    {
                        CancellationTokenSource cts = new CancellationTokenSource();
                        success = await RemoteDeployClient.DeployRemotelyAsync(
                            serverUrl, token, zipPath, _projectName, isSubApp, parentSite, port,
                            txtDeployer.Text.Trim(),
                            (msg) => WriteLog(msg),
                            (percent, msg) => UpdateProgress(percent, msg),
                            cts.Token);
                    }
                    catch (Exception ex)
                    {
                        WriteLog($"[FATAL CLIENT ERROR] {ex.Message}");
                    }

                    this.Invoke(new MethodInvoker(() =>
                    {
                        SetUiEnabled(true);
                        if (success)
                        {
                            MessageBox.Show($"Remote deployment of project '{_projectName}' completed successfully.", "Deployment Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show("Remote deployment process failed. Please check the console log for details.", "Deployment Failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }));
                });
            }
            else
            {
                // Create initial deploying history record
                DeployRecord record = new DeployRecord
                {
                    ProjectName = _projectName,
                    PhysicalPath = Path.Combine(_config.ProjectsRoot, _projectName),
                    IisType = isSubApp ? "SubApp" : "NewSite",
                    IisParentSite = isSubApp ? parentSite : string.Empty,
                    IisAliasOrPort = isSubApp ? _projectName : port.ToString(),
                    Status = "Deploying...",
                    Deployer = txtDeployer.Text.Trim()
                };
                // The record is saved with an in-progress status before the work starts, so the
                // history tab shows the deployment while it runs. The same object is handed to the
                // deploy service, and the grid is reloaded afterwards so whatever state the record
                // was left in is shown.
                DeployHistoryManager.AddRecord(record);
                LoadHistoryGrid();

                WriteLog($"=================== STARTING LOCAL PROJECT DEPLOYMENT: {_projectName.ToUpper()} ===================");
                await Task.Run(async () =>
                {
                    bool success = await DeployService.DeployAsync(_config, record, zipPath, isSubApp, parentSite, port,
                        (msg) => WriteLog(msg),
                        (percent, msg) => UpdateProgress(percent, msg));

                    this.Invoke(new MethodInvoker(() =>
                    {
                        LoadHistoryGrid();
                        SetUiEnabled(true);
                        if (success)
                        {
                            MessageBox.Show($"Project '{_projectName}' deployment completed successfully.", "Deployment Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show("Deployment process failed. System has automatically rolled back settings to avoid conflicts.", "Deployment Failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }));
                });
            }
        }

        /// <summary>
        /// Indexes follow the order tabs were added in InitializeComponent: 0 is deploy, 1 is
        /// configuration, 2 is agent server. History and guide stay usable during a deploy, so
        /// reordering tabs changes what gets locked.
        /// </summary>
        private void SetUiEnabled(bool enabled)
        {
            btnBrowseZip.Enabled = enabled;
            txtZipPath.Enabled = enabled;
            btnStartDeploy.Enabled = enabled;
            groupBoxIisConfig.Enabled = enabled;
            tabControlMain.TabPages[0].Enabled = enabled;
            tabControlMain.TabPages[1].Enabled = enabled;
            tabControlMain.TabPages[2].Enabled = enabled;
        }

        /// <summary>
        /// Progress from a worker is shown as a log line only. Invoke blocks the worker until the
        /// line is appended.
        /// </summary>
        private void UpdateProgress(int percent, string stepMsg)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                WriteLog(stepMsg);
            }));
        }

        private void tabControlMain_SelectedIndexChanged(object? sender, EventArgs e)
        {
            if (tabControlMain.SelectedTab == tabHistory)
            {
                LoadHistoryGrid();
            }
        }

        private void LoadHistoryGrid()
        {
            try
            {
                var listData = DeployHistoryManager.LoadHistory();
                // Clearing DataSource first forces the grid to regenerate its columns, even when
                // the new list has the same shape.
                dgvHistory.DataSource = null;
                dgvHistory.DataSource = listData.Select(r => 
                {
                    string status = r.Status;
                    // Status values stored in non-English text are mapped to the English labels
                    // used elsewhere. Any other value is shown as stored.
                    if (status == "Đang triển khai...") status = "Deploying...";
                    else if (status == "Thành công") status = "Success";
                    else if (status == "Thất bại") status = "Failed";
                    else if (status == "Đang gỡ bỏ...") status = "Uninstalling...";
                    else if (status == "Đã gỡ bỏ") status = "Uninstalled";
                    else if (status == "Lỗi gỡ bỏ") status = "Uninstall Error";

                    string iisDisplay = "-";
                    if (r.IisType == "SubApp") iisDisplay = "Sub-Application";
                    else if (r.IisType == "NewSite") iisDisplay = "New Website";

                    return new
                    {
                        r.Id,
                        r.ProjectName,
                        r.Deployer,
                        DeployTime = r.DeployTime.ToString("yyyy-MM-dd HH:mm:ss"),
                        Status = status,
                        IisType = iisDisplay,
                        AccessLink = GetDeployUrl(r),
                        DbName = r.DbName,
                        Channels = string.Join(", ", r.ChannelsAdded)
                    };
                }).ToList();

                if (dgvHistory.Columns.Count > 0)
                {
                    // Id stays in the grid but hidden, because the uninstall handler reads it from
                    // the selected row to find the record.
                    dgvHistory.Columns["Id"]!.Visible = false;
                    dgvHistory.Columns["ProjectName"]!.HeaderText = "Project Name";
                    dgvHistory.Columns["Deployer"]!.HeaderText = "Uploader";
                    dgvHistory.Columns["DeployTime"]!.HeaderText = "Deployment Time";
                    dgvHistory.Columns["Status"]!.HeaderText = "Status";
                    dgvHistory.Columns["IisType"]!.HeaderText = "IIS Web Type";
                    dgvHistory.Columns["AccessLink"]!.HeaderText = "Access Link";
                    dgvHistory.Columns["DbName"]!.HeaderText = "Database";
                    dgvHistory.Columns["Channels"]!.HeaderText = "Inserted XML Channels";
                }
                
                dgvHistory.Update();
                dgvHistory.Refresh();
            }
            catch (Exception ex)
            {
                WriteHistoryLog($"[ERROR] Cannot load history table: {ex.Message}");
            }
        }

        /// <summary>
        /// Callable from any thread: off the UI thread it queues itself through Invoke on the grid
        /// and returns, and the reload runs on the UI thread.
        /// </summary>
        private void RefreshHistoryGrid()
        {
            if (this.dgvHistory.InvokeRequired)
            {
                this.dgvHistory.Invoke(new MethodInvoker(() => RefreshHistoryGrid()));
                return;
            }
            LoadHistoryGrid();
        }

        /// <summary>
        /// Uninstalls the record behind the selected row after confirmation. Both the English and
        /// the non-English "uninstalled" status count as already done. The in-progress status is
        /// saved before the work so the grid shows it. Only the deploy and configuration tabs are
        /// locked, so the history log stays visible while the rollback writes to it.
        /// </summary>
        private async void btnUninstall_Click(object? sender, EventArgs e)
        {
            if (dgvHistory.SelectedRows.Count == 0)
            {
                MessageBox.Show("Please select a project from the history table to uninstall.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string? selectedId = dgvHistory.SelectedRows[0].Cells["Id"].Value?.ToString();
            if (string.IsNullOrEmpty(selectedId)) return;

            DeployRecord? record = DeployHistoryManager.GetRecord(selectedId);
            if (record == null) return;

            if (record.Status == "Uninstalled" || record.Status == "Đã gỡ bỏ")
            {
                MessageBox.Show("This project has already been uninstalled.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            DialogResult res = MessageBox.Show(
                $"Are you sure you want to completely uninstall project '{record.ProjectName}' from the system?\n\n" +
                "This action will:\n" +
                "1. Close the project Win application (if running).\n" +
                "2. Remove all inserted XML Channel tags from the system.\n" +
                "3. Restart ATDriver Server to update XML.\n" +
                "4. Remove Web configuration (Website/SubApp) from IIS.\n" +
                "5. Delete the entire extracted project directory.",
                "Confirm Complete Uninstall",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning);

            if (res == DialogResult.Yes)
            {
                record.Status = "Uninstalling...";
                DeployHistoryManager.UpdateRecord(record);
                LoadHistoryGrid();

                btnUninstall.Enabled = false;
                tabControlMain.TabPages[0].Enabled = false;
                tabControlMain.TabPages[1].Enabled = false;
                txtHistoryLog.Clear();

                WriteHistoryLog($"[SYSTEM] Starting project uninstall process: {record.ProjectName}");

                // The rollback runs on the thread pool with WriteHistoryLog as its log sink. The
                // grid reload, re-enabling and result dialog happen back on the UI thread.
                await Task.Run(async () =>
                {
                    bool success = await RollbackManager.UninstallProjectAsync(_config, record,
                        (msg) => WriteHistoryLog(msg));

                    this.Invoke(new MethodInvoker(() =>
                    {
                        LoadHistoryGrid();
                        btnUninstall.Enabled = true;
                        tabControlMain.TabPages[0].Enabled = true;
                        tabControlMain.TabPages[1].Enabled = true;

                        if (success)
                        {
                            MessageBox.Show($"Successfully uninstalled project '{record.ProjectName}' from the system.", "Uninstall Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show("Some errors occurred during uninstallation. Please check the detailed log below.", "Uninstall Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }));
                });
            }
        }

        /// <summary>
        /// If called off the UI thread, it calls itself again through Invoke, which blocks the
        /// caller until the line is written. Each line is prefixed with a local timestamp, and the
        /// caret is moved to the end so the box scrolls to the newest entry.
        /// </summary>
        private void WriteHistoryLog(string message)
        {
            if (this.txtHistoryLog.InvokeRequired)
            {
                this.txtHistoryLog.Invoke(new MethodInvoker(() => WriteHistoryLog(message)));
                return;
            }

            string time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            
            txtHistoryLog.AppendText($"[{time}] {message}{Environment.NewLine}");
            
            txtHistoryLog.SelectionStart = txtHistoryLog.Text.Length;
            txtHistoryLog.ScrollToCaret();
        }

        /// <summary>
        /// Same self-marshalling pattern as the history log, writing to the deploy console. Deploy
        /// callbacks and the IIS lookup pass their messages here.
        /// </summary>
        private void WriteLog(string message)
        {
            if (this.txtConsoleLog.InvokeRequired)
            {
                this.txtConsoleLog.Invoke(new MethodInvoker(() => WriteLog(message)));
                return;
            }

            string time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            
            txtConsoleLog.AppendText($"[{time}] {message}{Environment.NewLine}");
            
            txtConsoleLog.SelectionStart = txtConsoleLog.Text.Length;
            txtConsoleLog.ScrollToCaret();
        }




        /// <summary>
        /// Shared look for both grids. EnableHeadersVisualStyles must be false, otherwise WinForms
        /// ignores the custom header colors and font.
        /// </summary>
        private void StyleDataGridView(DataGridView dgv)
        {
            dgv.EnableHeadersVisualStyles = false;
            dgv.BorderStyle = BorderStyle.None;
            dgv.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            dgv.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            
            dgv.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(241, 242, 246);
            dgv.ColumnHeadersDefaultCellStyle.ForeColor = Color.FromArgb(47, 53, 66);
            dgv.ColumnHeadersDefaultCellStyle.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);
            dgv.ColumnHeadersHeight = 35;
            
            dgv.DefaultCellStyle.BackColor = Color.White;
            dgv.DefaultCellStyle.ForeColor = Color.FromArgb(47, 53, 66);
            dgv.DefaultCellStyle.SelectionBackColor = Color.FromArgb(235, 243, 250);
            dgv.DefaultCellStyle.SelectionForeColor = Color.FromArgb(41, 128, 185);
            dgv.DefaultCellStyle.Font = new Font("Segoe UI", 9.5f);
            
            dgv.GridColor = Color.FromArgb(220, 223, 230);
            dgv.RowHeadersVisible = false;
        }

        /// <summary>
        /// Opens the guide PDF next to the executable with its default handler, or a help web page
        /// when the PDF is missing. UseShellExecute is required for documents and URLs to open
        /// through the shell. Any failure is shown in a dialog.
        /// </summary>
        private void btnHelp_Click(object? sender, EventArgs e)
        {
            try
            {
                string guidePath = Path.Combine(Application.StartupPath, "Cloud_Publish_Guide.pdf");
                if (File.Exists(guidePath))
                {
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(guidePath) { UseShellExecute = true });
                }
                else
                {
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("https://quadanix.com/?s=QUADANIX%20Cloud%20Publish") { UseShellExecute = true });
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Cannot open help document: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnAbout_Click(object? sender, EventArgs e)
        {
            MessageBox.Show("Cloud Publish\nVersion V1.0.0.0\nDeveloped by RALVOVIO\n\nCopyright 2026 @ QUADANIX.COM. All rights reserved.", "About Cloud Publish", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private string GetDeployUrl(DeployRecord r)
        {
            if (string.IsNullOrEmpty(r.IisType)) return "-";
            if (r.IisType.Equals("NewSite", StringComparison.OrdinalIgnoreCase))
            {
                return $"http://localhost:{r.IisAliasOrPort}/";
            }
            else if (r.IisType.Equals("SubApp", StringComparison.OrdinalIgnoreCase))
            {
                int port = IisDeployer.GetWebSitePort(r.IisParentSite);
                string portSuffix = (port == 80) ? "" : $":{port}";
                return $"http://localhost{portSuffix}/{r.IisAliasOrPort}";
            }
            return "-";
        }

        /// <summary>
        /// Only values that start with "http" are styled as links. The "-" placeholder stays plain
        /// and is not clickable.
        /// </summary>
        private void dgvHistory_CellFormatting(object? sender, DataGridViewCellFormattingEventArgs e)
        {
            if (dgvHistory.Columns[e.ColumnIndex].Name == "AccessLink" && e.Value != null)
            {
                string val = e.Value.ToString() ?? string.Empty;
                if (val.StartsWith("http"))
                {
                    e.CellStyle!.ForeColor = Color.Blue;
                    e.CellStyle!.Font = new Font(dgvHistory.Font, FontStyle.Underline);
                }
            }
        }

        /// <summary>
        /// Clicks on header rows (negative index) and on non-link cells are ignored. A link opens
        /// in the default browser through the shell, and failures are reported in a dialog.
        /// </summary>
        private void dgvHistory_CellContentClick(object? sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && dgvHistory.Columns[e.ColumnIndex].Name == "AccessLink")
            {
                var val = dgvHistory.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                if (val == null) return;
                string url = val.ToString() ?? string.Empty;
                if (url.StartsWith("http"))
                {
                    try
                    {
                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(url) { UseShellExecute = true });
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Cannot open link: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// The hand cursor appears only over real link cells; CellMouseLeave always resets it,
        /// whichever cell was left.
        /// </summary>
        private void dgvHistory_CellMouseEnter(object? sender, DataGridViewCellEventArgs ev)
        {
            if (ev.RowIndex >= 0 && ev.ColumnIndex >= 0 && dgvHistory.Columns[ev.ColumnIndex].Name == "AccessLink")
            {
                var val = dgvHistory.Rows[ev.RowIndex].Cells[ev.ColumnIndex].Value;
                if (val != null && val.ToString()!.StartsWith("http"))
                {
                    dgvHistory.Cursor = Cursors.Hand;
                }
            }
        }

        private void dgvHistory_CellMouseLeave(object? sender, DataGridViewCellEventArgs ev)
        {
            dgvHistory.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Fills the read-only guide tab with fixed text. It describes the package layout and the
        /// workflow, but it is not generated from the code, so changes to the deploy steps are not
        /// reflected here automatically.
        /// </summary>
        private void PopulateGuideText()
        {
            txtGuide.Text = @"================================================================================
CLOUD PUBLISH - SCADA DEPLOYMENT GUIDE & PACKAGE TEMPLATE
================================================================================

This tool automates the extraction, configuration, database setup, XML tag merging,
and IIS deployment of SCADA project packages. To ensure a successful deployment,
please follow the package structure and guide below.

--------------------------------------------------------------------------------
1. SCADA PROJECT ZIP PACKAGE TEMPLATE
--------------------------------------------------------------------------------
Your project deployment package must be a standard .zip file containing the
following folder structure (case-insensitive):

[ProjectRoot.zip]
 │
 ├───database\
 │       └───[any_name].sql
 │           (Contains the MySQL database script. The deployer automatically
 │            detects the database name from ""CREATE DATABASE"" or ""USE""
 │            statements, runs the script, and tracks it for uninstallation.)
 │
 ├───TagFile\
 │       ├───ATFile.xml
 │       │   (Contains the ATDriver Server XML channel tags. These tags will
 │       │    be merged automatically into the system's ATDriver configuration.)
 │       └───[any_name].txt
 │           (Any .txt files in this directory represent memory configuration
 │            tags. They are automatically copied to the ""InternalMemory""
 │            folder next to the ATDriver Server before starting the driver.)
 │
 ├───Win\
 │       └───[ProjectName].exe (and all supporting executable files/DLLs)
 │           (Contains the Winform SCADA runtime application. The deployer
 │            automatically searches and launches the main .exe as Admin.)
 │
 └───Web\
         └───(All HTML, CSS, JS, and ASP.NET website files)
             (Contains the Web SCADA application files. Deployed directly to
              IIS either as a new website or a sub-application.)

--------------------------------------------------------------------------------
2. STEP-BY-STEP DEPLOYMENT PROCESS
--------------------------------------------------------------------------------
Step 1: System Configuration (Tab 2)
  - Navigate to the ""System Configuration"" tab.
  - Set the ""Projects Directory"" where extracted packages will be stored.
  - Set the ""Current Tag File"" path (the system's active ATDriver XML config).
  - Set the ""ATDriver Server File"" path (the ATDriverServer.exe executable).
  - Configure the MySQL Host, Port, Username, and Password.
  - Click ""Test Connection"" to verify MySQL, then click ""SAVE CONFIGURATION"".

Step 2: Package Selection & Deployment Setup (Tab 1)
  - Drag and drop your project .zip file onto the file path textbox, or click
    ""Browse..."" to select it. The tool will auto-detect the project name.
  - Enter a ""Deployer Name"" (e.g. Admin, Developer A) to keep track of who did the upload.
  - Choose the IIS Web Deployment Type:
    a) ""Create Sub-Application"" (Recommended): Deploys the web app under a
       parent site (e.g., Default Web Site).
    b) ""Create New Website on IIS"": Deploys as a standalone website on a custom port.
  - Click ""START DEPLOYMENT"" to execute the pipeline.

Step 3: Monitor and Verify
  - The progress bar and dark console log will display real-time pipeline steps.
  - If any step fails, the deployer automatically triggers a safe system rollback
    to protect active configurations.
  - Once completed, go to the ""Deployment History"" tab to view or run the project.
    (You can track who uploaded the project under the ""Uploader"" column).

--------------------------------------------------------------------------------
3. HISTORY & UNINSTALLATION MANAGEMENT (Tab 3)
--------------------------------------------------------------------------------
- The ""Deployment History"" tab lists all active and past projects.
- You can click the blue, underlined ""Access Link"" in the table to open any
  active Web SCADA application directly in your default web browser.
- To completely uninstall a project, select it from the grid and click
  ""UNINSTALL DEPLOYMENT"". The tool will close running Win applications, remove
  XML tags, restart the driver, delete IIS websites, delete the project folder,
  and drop the database automatically.

--------------------------------------------------------------------------------
4. CLOUD AGENT & REMOTE DEPLOYMENT (Tab 4)
--------------------------------------------------------------------------------
- Server Mode:
  - Check ""Auto-start agent"" or click ""START AGENT"" on a server machine.
  - Under ""User Key Management"", add your team members' names to generate unique keys.
  - Copy their generated token keys and share them with the remote users.
  - The agent will automatically track deployments made by each user by matching
    their token, logging their identity under the ""Uploader"" column.
- Client Mode:
  - On a developer/remote machine, check ""Deploy to Remote Cloud Server"".
  - Enter the Cloud Server's URL (e.g., http://your-ip:8085/) and the token key.
  - Click ""Test Connection"" to verify connectivity and retrieve available parent IIS sites.
  - Select the project zip and click ""START DEPLOYMENT"" to upload and deploy remotely.
================================================================================";
        }

        /// <summary>
        /// Starts the agent using the port typed in the box and the token from _config, not an
        /// unsaved value. The built-in default literal is refused. While the agent runs, the port,
        /// auto-start option and user-management group are locked, so users can only be added or
        /// deleted while it is stopped. A start failure leaves the controls in their stopped state
        /// and shows the error.
        /// </summary>
        private void StartAgent()
        {
            try
            {
                int port = 8085;
                int.TryParse(txtAgentPort.Text.Trim(), out port);
                
                string token = _config.AgentToken ?? "ATPublishCloudSecretKey123";
                if (token == "ATPublishCloudSecretKey123")
                {
                    MessageBox.Show("For security reasons, starting the Cloud Agent with the default token 'ATPublishCloudSecretKey123' is blocked. Please change it in System Configuration.", "Security Violation", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                _agentServer.Start(port, token, (msg) =>
                {
                    WriteAgentLog(msg);
                });

                btnStartAgent.Enabled = false;
                btnStopAgent.Enabled = true;
                txtAgentPort.Enabled = false;
                chkAutoStartAgent.Enabled = false;
                groupBoxAgentUsers.Enabled = false;
                lblAgentStatus.Text = $"Agent Status: RUNNING on http://*:{port}/";
                lblAgentStatus.ForeColor = Color.Green;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to start Cloud Agent Server: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reverses every control change made by StartAgent. If Stop throws, the controls are left
        /// as they were and the error is shown.
        /// </summary>
        private void StopAgent()
        {
            try
            {
                _agentServer.Stop();
                btnStartAgent.Enabled = true;
                btnStopAgent.Enabled = false;
                txtAgentPort.Enabled = true;
                chkAutoStartAgent.Enabled = true;
                groupBoxAgentUsers.Enabled = true;
                lblAgentStatus.Text = "Agent Status: STOPPED";
                lblAgentStatus.ForeColor = Color.FromArgb(192, 57, 43);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to stop Cloud Agent Server: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnStartAgent_Click(object? sender, EventArgs e)
        {
            StartAgent();
        }

        private void btnStopAgent_Click(object? sender, EventArgs e)
        {
            StopAgent();
        }

        /// <summary>
        /// Also raised when LoadConfiguration changes the checkbox. Switching mode reloads the
        /// parent-site list from the matching source.
        /// </summary>
        private void chkDeployRemotely_CheckedChanged(object? sender, EventArgs e)
        {
            groupBoxRemoteSettings.Enabled = chkDeployRemotely.Checked;
            LoadIisWebSites();
        }

        /// <summary>
        /// Only the URL is required; the token is passed even if empty and the ping decides the
        /// outcome. A successful ping reloads the site list, which uses the remote source only when
        /// remote mode is checked.
        /// </summary>
        private async void btnTestRemoteConn_Click(object? sender, EventArgs e)
        {
            string url = txtRemoteUrl.Text.Trim();
            string token = txtRemoteToken.Text.Trim();
            if (string.IsNullOrEmpty(url))
            {
                MessageBox.Show("Please enter Server URL first.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            WriteLog($"[TEST] Pinging remote server: {url}...");
            btnTestRemoteConn.Enabled = false;
            bool success = await RemoteDeployClient.PingAsync(url, token);
            btnTestRemoteConn.Enabled = true;

            if (success)
            {
                MessageBox.Show("Successfully connected to remote Cloud Agent!", "Connection Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                WriteLog("[TEST] Connection test to remote Cloud Agent passed.");
                LoadIisWebSites();
            }
            else
            {
                MessageBox.Show("Failed to connect to remote Cloud Agent. Please verify the URL, Port, Access Token, and firewall settings.", "Connection Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                WriteLog("[TEST ERROR] Connection test failed.");
            }
        }

        /// <summary>
        /// Same self-marshalling pattern as the other log writers. The agent server's callback runs
        /// on its own threads and lands here.
        /// </summary>
        private void WriteAgentLog(string message)
        {
            if (this.txtAgentLog.InvokeRequired)
            {
                this.txtAgentLog.Invoke(new MethodInvoker(() => WriteAgentLog(message)));
                return;
            }
            string time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            
            txtAgentLog.AppendText($"[{time}] {message}{Environment.NewLine}");
            
            txtAgentLog.SelectionStart = txtAgentLog.Text.Length;
            txtAgentLog.ScrollToCaret();
        }

        /// <summary>
        /// Rebuilds the row models from the dictionary. A row keeps its previous model, and with it
        /// its show/hide state, only when the username matches case-insensitively and the token is
        /// unchanged. For example, a revealed "alice" stays revealed after another user is deleted,
        /// but after Add/Update gives her a new token she is masked again.
        /// </summary>
        private void LoadAgentUsersGrid()
        {
            try
            {
                if (_config.AgentUsers == null)
                {
                    _config.AgentUsers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                }
                var tempList = new List<AgentUserGridModel>();
                foreach (var pair in _config.AgentUsers)
                {
                    var existing = _gridUsers.FirstOrDefault(u => u.Username.Equals(pair.Key, StringComparison.OrdinalIgnoreCase));
                    if (existing != null && existing.Token == pair.Value)
                    {
                        tempList.Add(existing);
                    }
                    else
                    {
                        tempList.Add(new AgentUserGridModel
                        {
                            Username = pair.Key,
                            Token = pair.Value,
                            DisplayToken = "••••••••••••••••••••••••••••••••"
                        });
                    }
                }
                _gridUsers = tempList;
                BindAgentUsersGrid();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to load agent users list: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Binds only the name and display text, so the real token reaches the grid only while a
        /// row is toggled to show. The button column is added by hand, so it is looked up by name
        /// first to avoid adding a second one on rebinds.
        /// </summary>
        private void BindAgentUsersGrid()
        {
            dgvAgentUsers.DataSource = null;
            dgvAgentUsers.DataSource = _gridUsers.Select(u => new
            {
                u.Username,
                DisplayToken = u.DisplayToken
            }).ToList();

            if (dgvAgentUsers.Columns.Count > 0)
            {
                dgvAgentUsers.Columns["Username"]!.HeaderText = "Username";
                dgvAgentUsers.Columns["DisplayToken"]!.HeaderText = "Access Token Key";
                
                if (dgvAgentUsers.Columns["btnToggleShow"] == null)
                {
                    var btnCol = new DataGridViewButtonColumn
                    {
                        Name = "btnToggleShow",
                        HeaderText = "Show",
                        Text = "👁",
                        UseColumnTextForButtonValue = true,
                        Width = 50
                    };
                    dgvAgentUsers.Columns.Add(btnCol);
                }
            }
        }

        /// <summary>
        /// Toggles one row by testing for the bullet mask. Generated tokens are GUID hex strings
        /// and never contain the bullet, so the test tells masked and shown apart. The row is found
        /// by its username in _gridUsers, and the whole grid is rebound so the change appears.
        /// </summary>
        private void dgvAgentUsers_CellContentClick(object? sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && dgvAgentUsers.Columns[e.ColumnIndex].Name == "btnToggleShow")
            {
                string? selectedUsername = dgvAgentUsers.Rows[e.RowIndex].Cells["Username"].Value?.ToString();
                var user = _gridUsers.FirstOrDefault(u => u.Username.Equals(selectedUsername, StringComparison.OrdinalIgnoreCase));
                if (user != null)
                {
                    if (user.DisplayToken.Contains("•"))
                    {
                        user.DisplayToken = user.Token;
                    }
                    else
                    {
                        user.DisplayToken = "••••••••••••••••••••••••••••••••";
                    }
                    BindAgentUsersGrid();
                }
            }
        }

        /// <summary>
        /// Adds a user or replaces an existing user's token with a new random GUID, and saves
        /// immediately without going through the save button's checks. A dictionary created here
        /// ignores case, so "Alice" and "alice" are the same key. The grid reload masks the new
        /// token.
        /// </summary>
        private void btnAddAgentUser_Click(object? sender, EventArgs e)
        {
            string username = txtNewUsername.Text.Trim();
            if (string.IsNullOrEmpty(username))
            {
                MessageBox.Show("Please enter a username to add.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (_config.AgentUsers == null)
            {
                _config.AgentUsers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            }

            string newToken = Guid.NewGuid().ToString("N");
            _config.AgentUsers[username] = newToken;
            ConfigManager.SaveConfig(_config);

            txtNewUsername.Clear();
            LoadAgentUsersGrid();
            WriteAgentLog($"[AGENT] Added/Updated access token key for user: '{username}'");
        }

        /// <summary>
        /// Removes the selected user after confirmation. The save and reload happen only if the key
        /// was actually in the dictionary.
        /// </summary>
        private void btnDeleteAgentUser_Click(object? sender, EventArgs e)
        {
            if (dgvAgentUsers.SelectedRows.Count == 0)
            {
                MessageBox.Show("Please select a user from the table to delete.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string? selectedUsername = dgvAgentUsers.SelectedRows[0].Cells["Username"].Value?.ToString();
            if (string.IsNullOrEmpty(selectedUsername)) return;

            var res = MessageBox.Show($"Are you sure you want to delete user '{selectedUsername}' and revoke their access key?", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (res == DialogResult.Yes)
            {
                if (_config.AgentUsers != null && _config.AgentUsers.Remove(selectedUsername))
                {
                    ConfigManager.SaveConfig(_config);
                    LoadAgentUsersGrid();
                    WriteAgentLog($"[AGENT] Deleted user: '{selectedUsername}'");
                }
            }
        }

        /// <summary>
        /// Copies the real token, not the masked text, by looking the user up in _gridUsers.
        /// Nothing happens if the row has no match or an empty token.
        /// </summary>
        private void btnCopyAgentToken_Click(object? sender, EventArgs e)
        {
            if (dgvAgentUsers.SelectedRows.Count == 0)
            {
                MessageBox.Show("Please select a user from the table to copy their key.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string? selectedUsername = dgvAgentUsers.SelectedRows[0].Cells["Username"].Value?.ToString();
            var user = _gridUsers.FirstOrDefault(u => u.Username.Equals(selectedUsername, StringComparison.OrdinalIgnoreCase));
            if (user != null && !string.IsNullOrEmpty(user.Token))
            {
                Clipboard.SetText(user.Token);
                MessageBox.Show("Access token copied to clipboard!", "Copied", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Disposes the designer component container, if one exists, before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every control and wires most event handlers.
        /// SuspendLayout/ResumeLayout batch the layout work until all properties are set. Tabs are
        /// added in the order deploy, configuration, agent server, history, guide, and SetUiEnabled
        /// and the uninstall handler rely on those indexes. The remote-settings group and the
        /// stop-agent button start disabled, and later code toggles them. The history grid's cell
        /// events and the agent grid's click event are attached in Form1_Load instead.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
            tabControlMain = new TabControl();
            tabDeploy = new TabPage();
            chkDeployRemotely = new CheckBox();
            groupBoxRemoteSettings = new GroupBox();
            btnTestRemoteConn = new Button();
            txtRemoteToken = new TextBox();
            lblRemoteToken = new Label();
            txtRemoteUrl = new TextBox();
            lblRemoteUrl = new Label();
            groupBoxIisConfig = new GroupBox();
            comboBoxParentSites = new ComboBox();
            lblParentSite = new Label();
            txtIisPort = new TextBox();
            lblIisPort = new Label();
            rbSubApp = new RadioButton();
            rbNewSite = new RadioButton();
            btnStartDeploy = new Button();
            txtConsoleLog = new TextBox();
            groupBoxProjectInfo = new GroupBox();
            txtDeployer = new TextBox();
            lblDeployer = new Label();
            lblProjectNameVal = new Label();
            lblProjectName = new Label();
            btnBrowseZip = new Button();
            txtZipPath = new TextBox();
            lblZipFile = new Label();
            tabConfig = new TabPage();
            btnSaveConfig = new Button();
            groupBoxDbConfig = new GroupBox();
            txtDbPort = new TextBox();
            lblDbPort = new Label();
            btnTestDb = new Button();
            txtDbPassword = new TextBox();
            lblDbPassword = new Label();
            txtDbUsername = new TextBox();
            lblDbUsername = new Label();
            txtDbServer = new TextBox();
            lblDbServer = new Label();
            groupBoxPaths = new GroupBox();
            btnBrowseDriver = new Button();
            txtDriverPath = new TextBox();
            lblDriverPath = new Label();
            btnBrowseTagFile = new Button();
            txtTagFilePath = new TextBox();
            lblTagFilePath = new Label();
            btnBrowseProjRoot = new Button();
            txtProjectsRoot = new TextBox();
            lblProjectsRoot = new Label();
            tabServer = new TabPage();
            groupBoxAgentUsers = new GroupBox();
            dgvAgentUsers = new DataGridView();
            lblNewUsername = new Label();
            txtNewUsername = new TextBox();
            btnAddAgentUser = new Button();
            btnDeleteAgentUser = new Button();
            btnCopyAgentToken = new Button();
            txtAgentLog = new TextBox();
            groupBoxAgentSettings = new GroupBox();
            lblAgentStatus = new Label();
            btnStopAgent = new Button();
            btnStartAgent = new Button();
            txtAgentPort = new TextBox();
            lblAgentPort = new Label();
            chkAutoStartAgent = new CheckBox();
            tabHistory = new TabPage();
            txtHistoryLog = new TextBox();
            btnUninstall = new Button();
            dgvHistory = new DataGridView();
            tabGuide = new TabPage();
            panelGuide = new Panel();
            txtGuide = new TextBox();
            lblCopyright = new Label();
            panelFooter = new Panel();
            btnHelp = new Button();
            btnAbout = new Button();
            panelHeader = new Panel();
            lblHeaderTitle = new Label();

            tabControlMain.SuspendLayout();
            tabDeploy.SuspendLayout();
            groupBoxRemoteSettings.SuspendLayout();
            groupBoxIisConfig.SuspendLayout();
            groupBoxProjectInfo.SuspendLayout();
            tabConfig.SuspendLayout();
            groupBoxDbConfig.SuspendLayout();
            groupBoxPaths.SuspendLayout();
            tabServer.SuspendLayout();
            groupBoxAgentUsers.SuspendLayout();
            ((ISupportInitialize)dgvAgentUsers).BeginInit();
            groupBoxAgentSettings.SuspendLayout();
            tabHistory.SuspendLayout();
            ((ISupportInitialize)dgvHistory).BeginInit();
            tabGuide.SuspendLayout();
            panelGuide.SuspendLayout();
            panelFooter.SuspendLayout();
            panelHeader.SuspendLayout();
            SuspendLayout();
            tabControlMain.Controls.Add(tabDeploy);
            tabControlMain.Controls.Add(tabConfig);
            tabControlMain.Controls.Add(tabServer);
            tabControlMain.Controls.Add(tabHistory);
            tabControlMain.Controls.Add(tabGuide);
            tabControlMain.Dock = DockStyle.Fill;
            tabControlMain.Font = new Font("Segoe UI", 10F);
            tabControlMain.Location = new Point(0, 40);
            tabControlMain.Name = "tabControlMain";
            tabControlMain.SelectedIndex = 0;
            tabControlMain.Size = new Size(884, 586);
            tabControlMain.TabIndex = 0;
            tabControlMain.SelectedIndexChanged += tabControlMain_SelectedIndexChanged;
            tabDeploy.BackColor = Color.FromArgb(245, 246, 250);
            tabDeploy.Controls.Add(chkDeployRemotely);
            tabDeploy.Controls.Add(groupBoxRemoteSettings);
            tabDeploy.Controls.Add(groupBoxIisConfig);
            tabDeploy.Controls.Add(btnStartDeploy);
            tabDeploy.Controls.Add(txtConsoleLog);
            tabDeploy.Controls.Add(groupBoxProjectInfo);
            tabDeploy.Location = new Point(4, 32);
            tabDeploy.Name = "tabDeploy";
            tabDeploy.Padding = new Padding(15);
            tabDeploy.Size = new Size(876, 550);
            tabDeploy.TabIndex = 0;
            tabDeploy.Text = "Deploy Project";
            chkDeployRemotely.AutoSize = true;
            chkDeployRemotely.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            chkDeployRemotely.Location = new Point(20, 265);
            chkDeployRemotely.Name = "chkDeployRemotely";
            chkDeployRemotely.Size = new Size(287, 27);
            chkDeployRemotely.TabIndex = 6;
            chkDeployRemotely.Text = "Deploy to Remote Cloud Server";
            chkDeployRemotely.UseVisualStyleBackColor = true;
            chkDeployRemotely.CheckedChanged += chkDeployRemotely_CheckedChanged;
            groupBoxRemoteSettings.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBoxRemoteSettings.Controls.Add(btnTestRemoteConn);
            groupBoxRemoteSettings.Controls.Add(txtRemoteToken);
            groupBoxRemoteSettings.Controls.Add(lblRemoteToken);
            groupBoxRemoteSettings.Controls.Add(txtRemoteUrl);
            groupBoxRemoteSettings.Controls.Add(lblRemoteUrl);
            groupBoxRemoteSettings.Enabled = false;
            groupBoxRemoteSettings.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            groupBoxRemoteSettings.Location = new Point(18, 295);
            groupBoxRemoteSettings.Name = "groupBoxRemoteSettings";
            groupBoxRemoteSettings.Size = new Size(840, 80);
            groupBoxRemoteSettings.TabIndex = 7;
            groupBoxRemoteSettings.TabStop = false;
            groupBoxRemoteSettings.Text = "Remote Cloud Server Settings";
            btnTestRemoteConn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnTestRemoteConn.Font = new Font("Segoe UI", 9F);
            btnTestRemoteConn.Location = new Point(700, 30);
            btnTestRemoteConn.Name = "btnTestRemoteConn";
            btnTestRemoteConn.Size = new Size(125, 33);
            btnTestRemoteConn.TabIndex = 4;
            btnTestRemoteConn.Text = "Test Connection";
            btnTestRemoteConn.UseVisualStyleBackColor = true;
            btnTestRemoteConn.Click += btnTestRemoteConn_Click;
            txtRemoteToken.Font = new Font("Segoe UI", 10F);
            txtRemoteToken.Location = new Point(475, 31);
            txtRemoteToken.Name = "txtRemoteToken";
            txtRemoteToken.PasswordChar = '*';
            txtRemoteToken.Size = new Size(200, 30);
            txtRemoteToken.TabIndex = 3;
            lblRemoteToken.AutoSize = true;
            lblRemoteToken.Font = new Font("Segoe UI", 10F);
            lblRemoteToken.Location = new Point(355, 35);
            lblRemoteToken.Name = "lblRemoteToken";
            lblRemoteToken.Size = new Size(113, 23);
            lblRemoteToken.TabIndex = 2;
            lblRemoteToken.Text = "Access Token:";
            txtRemoteUrl.Font = new Font("Segoe UI", 10F);
            txtRemoteUrl.Location = new Point(125, 31);
            txtRemoteUrl.Name = "txtRemoteUrl";
            txtRemoteUrl.Size = new Size(210, 30);
            txtRemoteUrl.TabIndex = 1;
            txtRemoteUrl.Text = "http://127.0.0.1:8085";
            lblRemoteUrl.AutoSize = true;
            lblRemoteUrl.Font = new Font("Segoe UI", 10F);
            lblRemoteUrl.Location = new Point(20, 35);
            lblRemoteUrl.Name = "lblRemoteUrl";
            lblRemoteUrl.Size = new Size(96, 23);
            lblRemoteUrl.TabIndex = 0;
            lblRemoteUrl.Text = "Server URL:";
            groupBoxIisConfig.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBoxIisConfig.Controls.Add(comboBoxParentSites);
            groupBoxIisConfig.Controls.Add(lblParentSite);
            groupBoxIisConfig.Controls.Add(txtIisPort);
            groupBoxIisConfig.Controls.Add(lblIisPort);
            groupBoxIisConfig.Controls.Add(rbSubApp);
            groupBoxIisConfig.Controls.Add(rbNewSite);
            groupBoxIisConfig.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            groupBoxIisConfig.Location = new Point(18, 140);
            groupBoxIisConfig.Name = "groupBoxIisConfig";
            groupBoxIisConfig.Size = new Size(840, 115);
            groupBoxIisConfig.TabIndex = 4;
            groupBoxIisConfig.TabStop = false;
            groupBoxIisConfig.Text = "IIS Web Deployment Configuration";
            comboBoxParentSites.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxParentSites.Font = new Font("Segoe UI", 10F);
            comboBoxParentSites.FormattingEnabled = true;
            comboBoxParentSites.Location = new Point(461, 68);
            comboBoxParentSites.Name = "comboBoxParentSites";
            comboBoxParentSites.Size = new Size(250, 31);
            comboBoxParentSites.TabIndex = 5;
            lblParentSite.AutoSize = true;
            lblParentSite.Font = new Font("Segoe UI", 10F);
            lblParentSite.Location = new Point(320, 72);
            lblParentSite.Name = "lblParentSite";
            lblParentSite.Size = new Size(128, 23);
            lblParentSite.TabIndex = 4;
            lblParentSite.Text = "Parent Website:";
            txtIisPort.Font = new Font("Segoe UI", 10F);
            txtIisPort.Location = new Point(145, 68);
            txtIisPort.Name = "txtIisPort";
            txtIisPort.Size = new Size(100, 30);
            txtIisPort.TabIndex = 3;
            txtIisPort.Text = "8080";
            lblIisPort.AutoSize = true;
            lblIisPort.Font = new Font("Segoe UI", 10F);
            lblIisPort.Location = new Point(20, 72);
            lblIisPort.Name = "lblIisPort";
            lblIisPort.Size = new Size(99, 23);
            lblIisPort.TabIndex = 2;
            lblIisPort.Text = "Port to Use:";
            rbSubApp.AutoSize = true;
            rbSubApp.Checked = true;
            rbSubApp.Font = new Font("Segoe UI", 10F);
            rbSubApp.Location = new Point(320, 30);
            rbSubApp.Name = "rbSubApp";
            rbSubApp.Size = new Size(208, 27);
            rbSubApp.TabIndex = 1;
            rbSubApp.TabStop = true;
            rbSubApp.Text = "Create Sub-Application";
            rbSubApp.UseVisualStyleBackColor = true;
            rbSubApp.CheckedChanged += rbSubApp_CheckedChanged;
            rbNewSite.AutoSize = true;
            rbNewSite.Font = new Font("Segoe UI", 10F);
            rbNewSite.Location = new Point(20, 30);
            rbNewSite.Name = "rbNewSite";
            rbNewSite.Size = new Size(234, 27);
            rbNewSite.TabIndex = 0;
            rbNewSite.Text = "Create New Website on IIS";
            rbNewSite.UseVisualStyleBackColor = true;
            rbNewSite.CheckedChanged += rbNewSite_CheckedChanged;
            btnStartDeploy.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnStartDeploy.BackColor = Color.FromArgb(0, 150, 136);
            btnStartDeploy.FlatAppearance.BorderSize = 0;
            btnStartDeploy.FlatAppearance.MouseOverBackColor = Color.FromArgb(0, 175, 160);
            btnStartDeploy.FlatAppearance.MouseDownBackColor = Color.FromArgb(0, 150, 136);
            btnStartDeploy.FlatStyle = FlatStyle.Flat;
            btnStartDeploy.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            btnStartDeploy.ForeColor = Color.White;
            btnStartDeploy.Location = new Point(658, 260);
            btnStartDeploy.Name = "btnStartDeploy";
            btnStartDeploy.Size = new Size(200, 33);
            btnStartDeploy.TabIndex = 2;
            btnStartDeploy.Text = "START DEPLOYMENT";
            btnStartDeploy.UseVisualStyleBackColor = false;
            btnStartDeploy.Click += btnStartDeploy_Click;
            txtConsoleLog.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtConsoleLog.BackColor = Color.FromArgb(30, 30, 30);
            txtConsoleLog.Font = new Font("Consolas", 10F);
            txtConsoleLog.ForeColor = Color.FromArgb(240, 240, 240);
            txtConsoleLog.Location = new Point(18, 385);
            txtConsoleLog.Multiline = true;
            txtConsoleLog.Name = "txtConsoleLog";
            txtConsoleLog.ReadOnly = true;
            txtConsoleLog.ScrollBars = ScrollBars.Vertical;
            txtConsoleLog.Size = new Size(840, 120);
            txtConsoleLog.TabIndex = 1;
            groupBoxProjectInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBoxProjectInfo.Controls.Add(txtDeployer);
            groupBoxProjectInfo.Controls.Add(lblDeployer);
            groupBoxProjectInfo.Controls.Add(lblProjectNameVal);
            groupBoxProjectInfo.Controls.Add(lblProjectName);
            groupBoxProjectInfo.Controls.Add(btnBrowseZip);
            groupBoxProjectInfo.Controls.Add(txtZipPath);
            groupBoxProjectInfo.Controls.Add(lblZipFile);
            groupBoxProjectInfo.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            groupBoxProjectInfo.Location = new Point(18, 18);
            groupBoxProjectInfo.Name = "groupBoxProjectInfo";
            groupBoxProjectInfo.Size = new Size(840, 110);
            groupBoxProjectInfo.TabIndex = 0;
            groupBoxProjectInfo.TabStop = false;
            groupBoxProjectInfo.Text = "Select Project Package (Zip File)";
            txtDeployer.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            txtDeployer.Font = new Font("Segoe UI", 10F);
            txtDeployer.Location = new Point(545, 68);
            txtDeployer.Name = "txtDeployer";
            txtDeployer.Size = new Size(175, 30);
            txtDeployer.TabIndex = 6;
            txtDeployer.Text = string.Empty;
            lblDeployer.AutoSize = true;
            lblDeployer.Font = new Font("Segoe UI", 10F);
            lblDeployer.Location = new Point(410, 72);
            lblDeployer.Name = "lblDeployer";
            lblDeployer.Size = new Size(133, 23);
            lblDeployer.TabIndex = 5;
            lblDeployer.Text = "Deployer Name:";
            lblProjectNameVal.AutoSize = true;
            lblProjectNameVal.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            lblProjectNameVal.ForeColor = Color.FromArgb(41, 128, 185);
            lblProjectNameVal.Location = new Point(140, 72);
            lblProjectNameVal.Name = "lblProjectNameVal";
            lblProjectNameVal.Size = new Size(138, 23);
            lblProjectNameVal.TabIndex = 4;
            lblProjectNameVal.Text = "(Undetermined)";
            lblProjectName.AutoSize = true;
            lblProjectName.Font = new Font("Segoe UI", 10F);
            lblProjectName.Location = new Point(20, 72);
            lblProjectName.Name = "lblProjectName";
            lblProjectName.Size = new Size(118, 23);
            lblProjectName.TabIndex = 3;
            lblProjectName.Text = "Project Name:";
            btnBrowseZip.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnBrowseZip.Font = new Font("Segoe UI", 10F);
            btnBrowseZip.Location = new Point(740, 28);
            btnBrowseZip.Name = "btnBrowseZip";
            btnBrowseZip.Size = new Size(80, 30);
            btnBrowseZip.TabIndex = 2;
            btnBrowseZip.Text = "Browse...";
            btnBrowseZip.UseVisualStyleBackColor = true;
            btnBrowseZip.Click += btnBrowseZip_Click;
            txtZipPath.AllowDrop = true;
            txtZipPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtZipPath.Font = new Font("Segoe UI", 10F);
            txtZipPath.Location = new Point(140, 28);
            txtZipPath.Name = "txtZipPath";
            txtZipPath.Size = new Size(585, 30);
            txtZipPath.TabIndex = 1;
            txtZipPath.TextChanged += txtZipPath_TextChanged;
            txtZipPath.DragDrop += txtZipPath_DragDrop;
            txtZipPath.DragEnter += txtZipPath_DragEnter;
            lblZipFile.AutoSize = true;
            lblZipFile.Font = new Font("Segoe UI", 10F);
            lblZipFile.Location = new Point(20, 32);
            lblZipFile.Name = "lblZipFile";
            lblZipFile.Size = new Size(109, 23);
            lblZipFile.TabIndex = 0;
            lblZipFile.Text = "Zip File (.zip):";
            tabConfig.BackColor = Color.FromArgb(245, 246, 250);
            tabConfig.Controls.Add(btnSaveConfig);
            tabConfig.Controls.Add(groupBoxDbConfig);
            tabConfig.Controls.Add(groupBoxPaths);
            tabConfig.Location = new Point(4, 32);
            tabConfig.Name = "tabConfig";
            tabConfig.Padding = new Padding(15);
            tabConfig.Size = new Size(876, 550);
            tabConfig.TabIndex = 1;
            tabConfig.Text = "System Configuration";
            btnSaveConfig.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnSaveConfig.BackColor = Color.FromArgb(41, 128, 185);
            btnSaveConfig.FlatAppearance.BorderSize = 0;
            btnSaveConfig.FlatAppearance.MouseOverBackColor = Color.FromArgb(52, 152, 219);
            btnSaveConfig.FlatAppearance.MouseDownBackColor = Color.FromArgb(41, 128, 185);
            btnSaveConfig.FlatStyle = FlatStyle.Flat;
            btnSaveConfig.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            btnSaveConfig.ForeColor = Color.White;
            btnSaveConfig.Location = new Point(658, 487);
            btnSaveConfig.Name = "btnSaveConfig";
            btnSaveConfig.Size = new Size(200, 45);
            btnSaveConfig.TabIndex = 2;
            btnSaveConfig.Text = "SAVE CONFIGURATION";
            btnSaveConfig.UseVisualStyleBackColor = false;
            btnSaveConfig.Click += btnSaveConfig_Click;
            groupBoxDbConfig.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBoxDbConfig.Controls.Add(txtDbPort);
            groupBoxDbConfig.Controls.Add(lblDbPort);
            groupBoxDbConfig.Controls.Add(btnTestDb);
            groupBoxDbConfig.Controls.Add(txtDbPassword);
            groupBoxDbConfig.Controls.Add(lblDbPassword);
            groupBoxDbConfig.Controls.Add(txtDbUsername);
            groupBoxDbConfig.Controls.Add(lblDbUsername);
            groupBoxDbConfig.Controls.Add(txtDbServer);
            groupBoxDbConfig.Controls.Add(lblDbServer);
            groupBoxDbConfig.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            groupBoxDbConfig.Location = new Point(18, 200);
            groupBoxDbConfig.Name = "groupBoxDbConfig";
            groupBoxDbConfig.Size = new Size(840, 290);
            groupBoxDbConfig.TabIndex = 1;
            groupBoxDbConfig.TabStop = false;
            groupBoxDbConfig.Text = "2. Database Configuration (MySQL 5.6)";
            txtDbPort.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtDbPort.Font = new Font("Segoe UI", 10F);
            txtDbPort.Location = new Point(220, 80);
            txtDbPort.Name = "txtDbPort";
            txtDbPort.Size = new Size(580, 30);
            txtDbPort.TabIndex = 3;
            txtDbPort.Text = "3306";
            lblDbPort.AutoSize = true;
            lblDbPort.Font = new Font("Segoe UI", 10F);
            lblDbPort.Location = new Point(20, 83);
            lblDbPort.Name = "lblDbPort";
            lblDbPort.Size = new Size(103, 23);
            lblDbPort.TabIndex = 2;
            lblDbPort.Text = "MySQL Port:";
            btnTestDb.Font = new Font("Segoe UI", 10F);
            btnTestDb.Location = new Point(220, 230);
            btnTestDb.Name = "btnTestDb";
            btnTestDb.Size = new Size(180, 35);
            btnTestDb.TabIndex = 10;
            btnTestDb.Text = "Test Connection";
            btnTestDb.UseVisualStyleBackColor = true;
            btnTestDb.Click += btnTestDb_Click;
            txtDbPassword.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtDbPassword.Font = new Font("Segoe UI", 10F);
            txtDbPassword.Location = new Point(220, 180);
            txtDbPassword.Name = "txtDbPassword";
            txtDbPassword.PasswordChar = '*';
            txtDbPassword.Size = new Size(580, 30);
            txtDbPassword.TabIndex = 7;
            lblDbPassword.AutoSize = true;
            lblDbPassword.Font = new Font("Segoe UI", 10F);
            lblDbPassword.Location = new Point(20, 183);
            lblDbPassword.Name = "lblDbPassword";
            lblDbPassword.Size = new Size(84, 23);
            lblDbPassword.TabIndex = 6;
            lblDbPassword.Text = "Password:";
            txtDbUsername.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtDbUsername.Font = new Font("Segoe UI", 10F);
            txtDbUsername.Location = new Point(220, 130);
            txtDbUsername.Name = "txtDbUsername";
            txtDbUsername.Size = new Size(580, 30);
            txtDbUsername.TabIndex = 5;
            lblDbUsername.AutoSize = true;
            lblDbUsername.Font = new Font("Segoe UI", 10F);
            lblDbUsername.Location = new Point(20, 133);
            lblDbUsername.Name = "lblDbUsername";
            lblDbUsername.Size = new Size(91, 23);
            lblDbUsername.TabIndex = 4;
            lblDbUsername.Text = "Username:";
            txtDbServer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtDbServer.Font = new Font("Segoe UI", 10F);
            txtDbServer.Location = new Point(220, 30);
            txtDbServer.Name = "txtDbServer";
            txtDbServer.Size = new Size(580, 30);
            txtDbServer.TabIndex = 1;
            lblDbServer.AutoSize = true;
            lblDbServer.Font = new Font("Segoe UI", 10F);
            lblDbServer.Location = new Point(20, 33);
            lblDbServer.Name = "lblDbServer";
            lblDbServer.Size = new Size(107, 23);
            lblDbServer.TabIndex = 0;
            lblDbServer.Text = "MySQL Host:";
            groupBoxPaths.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBoxPaths.Controls.Add(btnBrowseDriver);
            groupBoxPaths.Controls.Add(txtDriverPath);
            groupBoxPaths.Controls.Add(lblDriverPath);
            groupBoxPaths.Controls.Add(btnBrowseTagFile);
            groupBoxPaths.Controls.Add(txtTagFilePath);
            groupBoxPaths.Controls.Add(lblTagFilePath);
            groupBoxPaths.Controls.Add(btnBrowseProjRoot);
            groupBoxPaths.Controls.Add(txtProjectsRoot);
            groupBoxPaths.Controls.Add(lblProjectsRoot);
            groupBoxPaths.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            groupBoxPaths.Location = new Point(18, 18);
            groupBoxPaths.Name = "groupBoxPaths";
            groupBoxPaths.Size = new Size(840, 170);
            groupBoxPaths.TabIndex = 0;
            groupBoxPaths.TabStop = false;
            groupBoxPaths.Text = "1. System Paths";
            btnBrowseDriver.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnBrowseDriver.Font = new Font("Segoe UI", 10F);
            btnBrowseDriver.Location = new Point(740, 120);
            btnBrowseDriver.Name = "btnBrowseDriver";
            btnBrowseDriver.Size = new Size(80, 30);
            btnBrowseDriver.TabIndex = 8;
            btnBrowseDriver.Text = "Browse...";
            btnBrowseDriver.UseVisualStyleBackColor = true;
            btnBrowseDriver.Click += btnBrowseDriver_Click;
            txtDriverPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtDriverPath.Font = new Font("Segoe UI", 10F);
            txtDriverPath.Location = new Point(220, 120);
            txtDriverPath.Name = "txtDriverPath";
            txtDriverPath.Size = new Size(505, 30);
            txtDriverPath.TabIndex = 7;
            lblDriverPath.AutoSize = true;
            lblDriverPath.Font = new Font("Segoe UI", 10F);
            lblDriverPath.Location = new Point(20, 123);
            lblDriverPath.Name = "lblDriverPath";
            lblDriverPath.Size = new Size(178, 23);
            lblDriverPath.TabIndex = 6;
            lblDriverPath.Text = "4. ATDriver Server File:";
            btnBrowseTagFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnBrowseTagFile.Font = new Font("Segoe UI", 10F);
            btnBrowseTagFile.Location = new Point(740, 75);
            btnBrowseTagFile.Name = "btnBrowseTagFile";
            btnBrowseTagFile.Size = new Size(80, 30);
            btnBrowseTagFile.TabIndex = 5;
            btnBrowseTagFile.Text = "Browse...";
            btnBrowseTagFile.UseVisualStyleBackColor = true;
            btnBrowseTagFile.Click += btnBrowseTagFile_Click;
            txtTagFilePath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtTagFilePath.Font = new Font("Segoe UI", 10F);
            txtTagFilePath.Location = new Point(220, 75);
            txtTagFilePath.Name = "txtTagFilePath";
            txtTagFilePath.Size = new Size(505, 30);
            txtTagFilePath.TabIndex = 4;
            lblTagFilePath.AutoSize = true;
            lblTagFilePath.Font = new Font("Segoe UI", 10F);
            lblTagFilePath.Location = new Point(20, 78);
            lblTagFilePath.Name = "lblTagFilePath";
            lblTagFilePath.Size = new Size(151, 23);
            lblTagFilePath.TabIndex = 3;
            lblTagFilePath.Text = "3. Current Tag File:";
            btnBrowseProjRoot.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnBrowseProjRoot.Font = new Font("Segoe UI", 10F);
            btnBrowseProjRoot.Location = new Point(740, 30);
            btnBrowseProjRoot.Name = "btnBrowseProjRoot";
            btnBrowseProjRoot.Size = new Size(80, 30);
            btnBrowseProjRoot.TabIndex = 2;
            btnBrowseProjRoot.Text = "Browse...";
            btnBrowseProjRoot.UseVisualStyleBackColor = true;
            btnBrowseProjRoot.Click += btnBrowseProjRoot_Click;
            txtProjectsRoot.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtProjectsRoot.Font = new Font("Segoe UI", 10F);
            txtProjectsRoot.Location = new Point(220, 30);
            txtProjectsRoot.Name = "txtProjectsRoot";
            txtProjectsRoot.Size = new Size(505, 30);
            txtProjectsRoot.TabIndex = 1;
            lblProjectsRoot.AutoSize = true;
            lblProjectsRoot.Font = new Font("Segoe UI", 10F);
            lblProjectsRoot.Location = new Point(20, 33);
            lblProjectsRoot.Name = "lblProjectsRoot";
            lblProjectsRoot.Size = new Size(166, 23);
            lblProjectsRoot.TabIndex = 0;
            lblProjectsRoot.Text = "1. Projects Directory:";
            tabServer.BackColor = Color.FromArgb(245, 246, 250);
            tabServer.Controls.Add(groupBoxAgentUsers);
            tabServer.Controls.Add(txtAgentLog);
            tabServer.Controls.Add(groupBoxAgentSettings);
            tabServer.Location = new Point(4, 32);
            tabServer.Name = "tabServer";
            tabServer.Padding = new Padding(15);
            tabServer.Size = new Size(876, 550);
            tabServer.TabIndex = 4;
            tabServer.Text = "Cloud Agent (Server)";
            groupBoxAgentUsers.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBoxAgentUsers.Controls.Add(dgvAgentUsers);
            groupBoxAgentUsers.Controls.Add(lblNewUsername);
            groupBoxAgentUsers.Controls.Add(txtNewUsername);
            groupBoxAgentUsers.Controls.Add(btnAddAgentUser);
            groupBoxAgentUsers.Controls.Add(btnDeleteAgentUser);
            groupBoxAgentUsers.Controls.Add(btnCopyAgentToken);
            groupBoxAgentUsers.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            groupBoxAgentUsers.Location = new Point(18, 110);
            groupBoxAgentUsers.Name = "groupBoxAgentUsers";
            groupBoxAgentUsers.Size = new Size(840, 200);
            groupBoxAgentUsers.TabIndex = 1;
            groupBoxAgentUsers.TabStop = false;
            groupBoxAgentUsers.Text = "User Key Management (Access Tokens)";
            dgvAgentUsers.AllowUserToAddRows = false;
            dgvAgentUsers.AllowUserToDeleteRows = false;
            dgvAgentUsers.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvAgentUsers.BackgroundColor = Color.White;
            dgvAgentUsers.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvAgentUsers.Location = new Point(20, 30);
            dgvAgentUsers.MultiSelect = false;
            dgvAgentUsers.Name = "dgvAgentUsers";
            dgvAgentUsers.ReadOnly = true;
            dgvAgentUsers.RowHeadersWidth = 51;
            dgvAgentUsers.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvAgentUsers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgvAgentUsers.Size = new Size(550, 150);
            dgvAgentUsers.TabIndex = 0;
            lblNewUsername.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblNewUsername.AutoSize = true;
            lblNewUsername.Font = new Font("Segoe UI", 9.5F);
            lblNewUsername.Location = new Point(580, 33);
            lblNewUsername.Name = "lblNewUsername";
            lblNewUsername.Size = new Size(84, 21);
            lblNewUsername.TabIndex = 1;
            lblNewUsername.Text = "Username:";
            txtNewUsername.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            txtNewUsername.Font = new Font("Segoe UI", 9.5F);
            txtNewUsername.Location = new Point(665, 30);
            txtNewUsername.Name = "txtNewUsername";
            txtNewUsername.Size = new Size(155, 29);
            txtNewUsername.TabIndex = 2;
            btnAddAgentUser.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnAddAgentUser.Font = new Font("Segoe UI", 9.5F, FontStyle.Bold);
            btnAddAgentUser.Location = new Point(580, 75);
            btnAddAgentUser.Name = "btnAddAgentUser";
            btnAddAgentUser.Size = new Size(115, 35);
            btnAddAgentUser.TabIndex = 3;
            btnAddAgentUser.Text = "Add/Update";
            btnAddAgentUser.UseVisualStyleBackColor = true;
            btnAddAgentUser.Click += btnAddAgentUser_Click;
            btnDeleteAgentUser.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnDeleteAgentUser.Font = new Font("Segoe UI", 9.5F, FontStyle.Bold);
            btnDeleteAgentUser.Location = new Point(705, 75);
            btnDeleteAgentUser.Name = "btnDeleteAgentUser";
            btnDeleteAgentUser.Size = new Size(115, 35);
            btnDeleteAgentUser.TabIndex = 4;
            btnDeleteAgentUser.Text = "Delete User";
            btnDeleteAgentUser.UseVisualStyleBackColor = true;
            btnDeleteAgentUser.Click += btnDeleteAgentUser_Click;
            btnCopyAgentToken.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnCopyAgentToken.Font = new Font("Segoe UI", 9.5F, FontStyle.Bold);
            btnCopyAgentToken.Location = new Point(580, 125);
            btnCopyAgentToken.Name = "btnCopyAgentToken";
            btnCopyAgentToken.Size = new Size(240, 35);
            btnCopyAgentToken.TabIndex = 5;
            btnCopyAgentToken.Text = "Copy Selected User Key";
            btnCopyAgentToken.UseVisualStyleBackColor = true;
            btnCopyAgentToken.Click += btnCopyAgentToken_Click;
            txtAgentLog.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtAgentLog.BackColor = Color.FromArgb(30, 30, 30);
            txtAgentLog.Font = new Font("Consolas", 10F);
            txtAgentLog.ForeColor = Color.FromArgb(240, 240, 240);
            txtAgentLog.Location = new Point(18, 320);
            txtAgentLog.Multiline = true;
            txtAgentLog.Name = "txtAgentLog";
            txtAgentLog.ReadOnly = true;
            txtAgentLog.ScrollBars = ScrollBars.Vertical;
            txtAgentLog.Size = new Size(840, 215);
            txtAgentLog.TabIndex = 2;
            groupBoxAgentSettings.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBoxAgentSettings.Controls.Add(lblAgentStatus);
            groupBoxAgentSettings.Controls.Add(btnStopAgent);
            groupBoxAgentSettings.Controls.Add(btnStartAgent);
            groupBoxAgentSettings.Controls.Add(txtAgentPort);
            groupBoxAgentSettings.Controls.Add(lblAgentPort);
            groupBoxAgentSettings.Controls.Add(chkAutoStartAgent);
            groupBoxAgentSettings.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            groupBoxAgentSettings.Location = new Point(18, 18);
            groupBoxAgentSettings.Name = "groupBoxAgentSettings";
            groupBoxAgentSettings.Size = new Size(840, 85);
            groupBoxAgentSettings.TabIndex = 0;
            groupBoxAgentSettings.TabStop = false;
            groupBoxAgentSettings.Text = "Cloud Agent Server Configuration";
            lblAgentStatus.AutoSize = true;
            lblAgentStatus.Font = new Font("Segoe UI", 9.5F, FontStyle.Bold);
            lblAgentStatus.ForeColor = Color.FromArgb(192, 57, 43);
            lblAgentStatus.Location = new Point(680, 37);
            lblAgentStatus.Name = "lblAgentStatus";
            lblAgentStatus.Size = new Size(135, 21);
            lblAgentStatus.TabIndex = 5;
            lblAgentStatus.Text = "Status: STOPPED";
            btnStopAgent.BackColor = Color.FromArgb(231, 76, 60);
            btnStopAgent.Enabled = false;
            btnStopAgent.FlatAppearance.BorderSize = 0;
            btnStopAgent.FlatAppearance.MouseOverBackColor = Color.FromArgb(242, 94, 78);
            btnStopAgent.FlatAppearance.MouseDownBackColor = Color.FromArgb(231, 76, 60);
            btnStopAgent.FlatStyle = FlatStyle.Flat;
            btnStopAgent.Font = new Font("Segoe UI", 9.5F, FontStyle.Bold);
            btnStopAgent.ForeColor = Color.White;
            btnStopAgent.Location = new Point(560, 30);
            btnStopAgent.Name = "btnStopAgent";
            btnStopAgent.Size = new Size(110, 35);
            btnStopAgent.TabIndex = 4;
            btnStopAgent.Text = "STOP AGENT";
            btnStopAgent.UseVisualStyleBackColor = false;
            btnStopAgent.Click += btnStopAgent_Click;
            btnStartAgent.BackColor = Color.FromArgb(0, 150, 136);
            btnStartAgent.FlatAppearance.BorderSize = 0;
            btnStartAgent.FlatAppearance.MouseOverBackColor = Color.FromArgb(0, 175, 160);
            btnStartAgent.FlatAppearance.MouseDownBackColor = Color.FromArgb(0, 150, 136);
            btnStartAgent.FlatStyle = FlatStyle.Flat;
            btnStartAgent.Font = new Font("Segoe UI", 9.5F, FontStyle.Bold);
            btnStartAgent.ForeColor = Color.White;
            btnStartAgent.Location = new Point(440, 30);
            btnStartAgent.Name = "btnStartAgent";
            btnStartAgent.Size = new Size(110, 35);
            btnStartAgent.TabIndex = 3;
            btnStartAgent.Text = "START AGENT";
            btnStartAgent.UseVisualStyleBackColor = false;
            btnStartAgent.Click += btnStartAgent_Click;
            txtAgentPort.Font = new Font("Segoe UI", 9.5F);
            txtAgentPort.Location = new Point(365, 33);
            txtAgentPort.Name = "txtAgentPort";
            txtAgentPort.Size = new Size(60, 29);
            txtAgentPort.TabIndex = 2;
            txtAgentPort.Text = "8085";
            lblAgentPort.AutoSize = true;
            lblAgentPort.Font = new Font("Segoe UI", 9.5F);
            lblAgentPort.Location = new Point(320, 37);
            lblAgentPort.Name = "lblAgentPort";
            lblAgentPort.Size = new Size(41, 21);
            lblAgentPort.TabIndex = 1;
            lblAgentPort.Text = "Port:";
            chkAutoStartAgent.AutoSize = true;
            chkAutoStartAgent.Font = new Font("Segoe UI", 9.5F);
            chkAutoStartAgent.Location = new Point(20, 35);
            chkAutoStartAgent.Name = "chkAutoStartAgent";
            chkAutoStartAgent.Size = new Size(297, 25);
            chkAutoStartAgent.TabIndex = 0;
            chkAutoStartAgent.Text = "Auto-start agent on application launch";
            chkAutoStartAgent.UseVisualStyleBackColor = true;
            tabHistory.BackColor = Color.FromArgb(245, 246, 250);
            tabHistory.Controls.Add(txtHistoryLog);
            tabHistory.Controls.Add(btnUninstall);
            tabHistory.Controls.Add(dgvHistory);
            tabHistory.Location = new Point(4, 32);
            tabHistory.Name = "tabHistory";
            tabHistory.Padding = new Padding(15);
            tabHistory.Size = new Size(876, 550);
            tabHistory.TabIndex = 2;
            tabHistory.Text = "Deployment History";
            txtHistoryLog.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtHistoryLog.BackColor = Color.FromArgb(30, 30, 30);
            txtHistoryLog.Font = new Font("Consolas", 10F);
            txtHistoryLog.ForeColor = Color.FromArgb(240, 240, 240);
            txtHistoryLog.Location = new Point(18, 321);
            txtHistoryLog.Multiline = true;
            txtHistoryLog.Name = "txtHistoryLog";
            txtHistoryLog.ReadOnly = true;
            txtHistoryLog.ScrollBars = ScrollBars.Vertical;
            txtHistoryLog.Size = new Size(840, 194);
            txtHistoryLog.TabIndex = 2;
            btnUninstall.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnUninstall.BackColor = Color.FromArgb(231, 76, 60);
            btnUninstall.FlatAppearance.BorderSize = 0;
            btnUninstall.FlatAppearance.MouseOverBackColor = Color.FromArgb(242, 94, 78);
            btnUninstall.FlatAppearance.MouseDownBackColor = Color.FromArgb(231, 76, 60);
            btnUninstall.FlatStyle = FlatStyle.Flat;
            btnUninstall.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            btnUninstall.ForeColor = Color.White;
            btnUninstall.Location = new Point(658, 275);
            btnUninstall.Name = "btnUninstall";
            btnUninstall.Size = new Size(200, 40);
            btnUninstall.TabIndex = 1;
            btnUninstall.Text = "UNINSTALL DEPLOYMENT";
            btnUninstall.UseVisualStyleBackColor = false;
            btnUninstall.Click += btnUninstall_Click;
            dgvHistory.AllowUserToAddRows = false;
            dgvHistory.AllowUserToDeleteRows = false;
            dgvHistory.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgvHistory.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvHistory.BackgroundColor = Color.White;
            dgvHistory.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvHistory.Location = new Point(18, 15);
            dgvHistory.MultiSelect = false;
            dgvHistory.Name = "dgvHistory";
            dgvHistory.ReadOnly = true;
            dgvHistory.RowHeadersWidth = 51;
            dgvHistory.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvHistory.Size = new Size(840, 250);
            dgvHistory.TabIndex = 0;
            tabGuide.BackColor = Color.FromArgb(245, 246, 250);
            tabGuide.Controls.Add(panelGuide);
            tabGuide.Location = new Point(4, 32);
            tabGuide.Name = "tabGuide";
            tabGuide.Padding = new Padding(15);
            tabGuide.Size = new Size(876, 550);
            tabGuide.TabIndex = 3;
            tabGuide.Text = "Guide & Templates";
            panelGuide.Controls.Add(txtGuide);
            panelGuide.Dock = DockStyle.Fill;
            panelGuide.Location = new Point(15, 15);
            panelGuide.Name = "panelGuide";
            panelGuide.Size = new Size(846, 520);
            panelGuide.TabIndex = 0;
            txtGuide.BackColor = Color.White;
            txtGuide.Dock = DockStyle.Fill;
            txtGuide.Font = new Font("Consolas", 10F);
            txtGuide.ForeColor = Color.FromArgb(44, 62, 80);
            txtGuide.Location = new Point(0, 0);
            txtGuide.Multiline = true;
            txtGuide.Name = "txtGuide";
            txtGuide.ReadOnly = true;
            txtGuide.ScrollBars = ScrollBars.Vertical;
            txtGuide.Size = new Size(846, 520);
            txtGuide.TabIndex = 0;
            lblCopyright.AutoSize = true;
            lblCopyright.Font = new Font("Segoe UI", 9F);
            lblCopyright.ForeColor = Color.FromArgb(127, 140, 141);
            lblCopyright.Location = new Point(12, 8);
            lblCopyright.Name = "lblCopyright";
            lblCopyright.Size = new Size(362, 20);
            lblCopyright.TabIndex = 0;
            lblCopyright.Text = "Copyright 2026 @ QUADANIX.COM. All rights reserved.";
            panelFooter.BackColor = Color.FromArgb(248, 249, 250);
            panelFooter.Controls.Add(lblCopyright);
            panelFooter.Dock = DockStyle.Bottom;
            panelFooter.Location = new Point(0, 626);
            panelFooter.Name = "panelFooter";
            panelFooter.Size = new Size(884, 35);
            panelFooter.TabIndex = 2;
            btnHelp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnHelp.Cursor = Cursors.Hand;
            btnHelp.FlatAppearance.BorderSize = 0;
            btnHelp.FlatStyle = FlatStyle.Flat;
            btnHelp.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            btnHelp.ForeColor = Color.FromArgb(41, 128, 185);
            btnHelp.Location = new Point(700, 6);
            btnHelp.Name = "btnHelp";
            btnHelp.Size = new Size(80, 28);
            btnHelp.TabIndex = 1;
            btnHelp.Text = "Help (?)";
            btnHelp.UseVisualStyleBackColor = true;
            btnHelp.Click += btnHelp_Click;
            btnAbout.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnAbout.Cursor = Cursors.Hand;
            btnAbout.FlatAppearance.BorderSize = 0;
            btnAbout.FlatStyle = FlatStyle.Flat;
            btnAbout.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            btnAbout.ForeColor = Color.FromArgb(41, 128, 185);
            btnAbout.Location = new Point(790, 6);
            btnAbout.Name = "btnAbout";
            btnAbout.Size = new Size(80, 28);
            btnAbout.TabIndex = 2;
            btnAbout.Text = "About";
            btnAbout.UseVisualStyleBackColor = true;
            btnAbout.Click += btnAbout_Click;
            panelHeader.BackColor = Color.FromArgb(248, 249, 250);
            panelHeader.Controls.Add(lblHeaderTitle);
            panelHeader.Controls.Add(btnAbout);
            panelHeader.Controls.Add(btnHelp);
            panelHeader.Dock = DockStyle.Top;
            panelHeader.Location = new Point(0, 0);
            panelHeader.Name = "panelHeader";
            panelHeader.Size = new Size(884, 40);
            panelHeader.TabIndex = 1;
            lblHeaderTitle.AutoSize = true;
            lblHeaderTitle.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            lblHeaderTitle.ForeColor = Color.FromArgb(41, 128, 185);
            lblHeaderTitle.Location = new Point(12, 9);
            lblHeaderTitle.Name = "lblHeaderTitle";
            lblHeaderTitle.Size = new Size(341, 23);
            lblHeaderTitle.TabIndex = 0;
            lblHeaderTitle.Text = "Cloud Publish";
            lblHeaderTitle.Visible = false;
            AutoScaleDimensions = new SizeF(8F, 20F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(884, 661);
            Controls.Add(tabControlMain);
            Controls.Add(panelFooter);
            Controls.Add(panelHeader);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MinimumSize = new Size(900, 700);
            Name = "Form1";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Cloud Publish";
            Load += Form1_Load;
            tabControlMain.ResumeLayout(false);
            tabDeploy.ResumeLayout(false);
            tabDeploy.PerformLayout();
            groupBoxRemoteSettings.ResumeLayout(false);
            groupBoxRemoteSettings.PerformLayout();
            groupBoxIisConfig.ResumeLayout(false);
            groupBoxIisConfig.PerformLayout();
            groupBoxProjectInfo.ResumeLayout(false);
            groupBoxProjectInfo.PerformLayout();
            tabConfig.ResumeLayout(false);
            groupBoxDbConfig.ResumeLayout(false);
            groupBoxDbConfig.PerformLayout();
            groupBoxPaths.ResumeLayout(false);
            groupBoxPaths.PerformLayout();
            tabServer.ResumeLayout(false);
            tabServer.PerformLayout();
            groupBoxAgentUsers.ResumeLayout(false);
            groupBoxAgentUsers.PerformLayout();
            ((ISupportInitialize)dgvAgentUsers).EndInit();
            groupBoxAgentSettings.ResumeLayout(false);
            groupBoxAgentSettings.PerformLayout();
            tabHistory.ResumeLayout(false);
            tabHistory.PerformLayout();
            ((ISupportInitialize)dgvHistory).EndInit();
            tabGuide.ResumeLayout(false);
            panelGuide.ResumeLayout(false);
            panelGuide.PerformLayout();
            panelFooter.ResumeLayout(false);
            panelFooter.PerformLayout();
            panelHeader.ResumeLayout(false);
            panelHeader.PerformLayout();
            ResumeLayout(false);
        }
    }
}
