namespace QUADANIX.BlockchainPublisher
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tabMain = new System.Windows.Forms.TabControl();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.tabPublish = new System.Windows.Forms.TabPage();
            this.tabLogs = new System.Windows.Forms.TabPage();
            this.tabHistory = new System.Windows.Forms.TabPage();
            this.tabPinned = new System.Windows.Forms.TabPage();
            this.tabSettings = new System.Windows.Forms.TabPage();
            this.gridRecords = new System.Windows.Forms.DataGridView();
            this.txtResult = new System.Windows.Forms.TextBox();
            this.panelPublish = new System.Windows.Forms.Panel();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnPublish = new System.Windows.Forms.Button();
            this.lblFile = new System.Windows.Forms.Label();
            this.lblChainStatus = new System.Windows.Forms.Label();
            this.gridLogs = new System.Windows.Forms.DataGridView();
            this.panelLogs = new System.Windows.Forms.Panel();
            this.btnRefreshLogs = new System.Windows.Forms.Button();
            this.lblLogCount = new System.Windows.Forms.Label();
            this.gridHistory = new System.Windows.Forms.DataGridView();
            this.gridPinned = new System.Windows.Forms.DataGridView();
            this.panelPinned = new System.Windows.Forms.Panel();
            this.btnRefreshPinned = new System.Windows.Forms.Button();
            this.btnUnpin = new System.Windows.Forms.Button();
            this.lblPinataApiUrl = new System.Windows.Forms.Label();
            this.txtPinataApiUrl = new System.Windows.Forms.TextBox();
            this.lblPinataApiKey = new System.Windows.Forms.Label();
            this.txtPinataApiKey = new System.Windows.Forms.TextBox();
            this.lblPinataSecretKey = new System.Windows.Forms.Label();
            this.txtPinataSecretKey = new System.Windows.Forms.TextBox();
            this.btnTestPinata = new System.Windows.Forms.Button();
            this.lblRpcUrl = new System.Windows.Forms.Label();
            this.txtRpcUrl = new System.Windows.Forms.TextBox();
            this.lblContractAddress = new System.Windows.Forms.Label();
            this.txtContractAddress = new System.Windows.Forms.TextBox();
            this.lblPrivateKey = new System.Windows.Forms.Label();
            this.txtPrivateKey = new System.Windows.Forms.TextBox();
            this.chkSavePrivateKey = new System.Windows.Forms.CheckBox();
            this.chkAutoPublish = new System.Windows.Forms.CheckBox();
            this.btnSaveSettings = new System.Windows.Forms.Button();
            this.lblWalletAddressCaption = new System.Windows.Forms.Label();
            this.lblWalletAddress = new System.Windows.Forms.Label();
            this.lblBalanceCaption = new System.Windows.Forms.Label();
            this.lblBalance = new System.Windows.Forms.Label();
            this.btnRefreshBalance = new System.Windows.Forms.Button();
            this.colLogId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLogStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLogDataType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLogCid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLogCidHash = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLogExpectedHash = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLogTimestamp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLogLogger = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPinnedCid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPinnedName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPinnedSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPinnedDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPinnedOnChain = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabMain.SuspendLayout();
            this.tabPublish.SuspendLayout();
            this.tabLogs.SuspendLayout();
            this.tabHistory.SuspendLayout();
            this.tabPinned.SuspendLayout();
            this.tabSettings.SuspendLayout();
            this.panelPublish.SuspendLayout();
            this.panelLogs.SuspendLayout();
            this.panelPinned.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRecords)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLogs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridHistory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPinned)).BeginInit();
            this.SuspendLayout();
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.tabPublish);
            this.tabMain.Controls.Add(this.tabLogs);
            this.tabMain.Controls.Add(this.tabHistory);
            this.tabMain.Controls.Add(this.tabPinned);
            this.tabMain.Controls.Add(this.tabSettings);
            this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabMain.Location = new System.Drawing.Point(0, 0);
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new System.Drawing.Size(1000, 560);
            this.tabMain.TabIndex = 0;
            this.tabMain.Name = "tabMain";
            // 
            // txtLog
            // 
            this.txtLog.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txtLog.Location = new System.Drawing.Point(0, 560);
            this.txtLog.Multiline = true;
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLog.Size = new System.Drawing.Size(1000, 140);
            this.txtLog.TabIndex = 1;
            this.txtLog.Name = "txtLog";
            // 
            // tabPublish
            // 
            this.tabPublish.Controls.Add(this.gridRecords);
            this.tabPublish.Controls.Add(this.txtResult);
            this.tabPublish.Controls.Add(this.panelPublish);
            this.tabPublish.Location = new System.Drawing.Point(4, 22);
            this.tabPublish.Padding = new System.Windows.Forms.Padding(3);
            this.tabPublish.Size = new System.Drawing.Size(992, 534);
            this.tabPublish.TabIndex = 0;
            this.tabPublish.Text = "Publish";
            this.tabPublish.UseVisualStyleBackColor = true;
            this.tabPublish.Name = "tabPublish";
            // 
            // tabLogs
            // 
            this.tabLogs.Controls.Add(this.gridLogs);
            this.tabLogs.Controls.Add(this.panelLogs);
            this.tabLogs.Location = new System.Drawing.Point(4, 22);
            this.tabLogs.Padding = new System.Windows.Forms.Padding(3);
            this.tabLogs.Size = new System.Drawing.Size(992, 534);
            this.tabLogs.TabIndex = 1;
            this.tabLogs.Text = "On-chain Logs";
            this.tabLogs.UseVisualStyleBackColor = true;
            this.tabLogs.Name = "tabLogs";
            // 
            // tabHistory
            // 
            this.tabHistory.Controls.Add(this.gridHistory);
            this.tabHistory.Location = new System.Drawing.Point(4, 22);
            this.tabHistory.Padding = new System.Windows.Forms.Padding(3);
            this.tabHistory.Size = new System.Drawing.Size(992, 534);
            this.tabHistory.TabIndex = 2;
            this.tabHistory.Text = "Publish History";
            this.tabHistory.UseVisualStyleBackColor = true;
            this.tabHistory.Name = "tabHistory";
            // 
            // tabPinned
            // 
            this.tabPinned.Controls.Add(this.gridPinned);
            this.tabPinned.Controls.Add(this.panelPinned);
            this.tabPinned.Location = new System.Drawing.Point(4, 22);
            this.tabPinned.Padding = new System.Windows.Forms.Padding(3);
            this.tabPinned.Size = new System.Drawing.Size(992, 534);
            this.tabPinned.TabIndex = 3;
            this.tabPinned.Text = "Pinned Files";
            this.tabPinned.UseVisualStyleBackColor = true;
            this.tabPinned.Name = "tabPinned";
            // 
            // tabSettings
            // 
            this.tabSettings.Controls.Add(this.lblPinataApiUrl);
            this.tabSettings.Controls.Add(this.txtPinataApiUrl);
            this.tabSettings.Controls.Add(this.lblPinataApiKey);
            this.tabSettings.Controls.Add(this.txtPinataApiKey);
            this.tabSettings.Controls.Add(this.lblPinataSecretKey);
            this.tabSettings.Controls.Add(this.txtPinataSecretKey);
            this.tabSettings.Controls.Add(this.btnTestPinata);
            this.tabSettings.Controls.Add(this.lblRpcUrl);
            this.tabSettings.Controls.Add(this.txtRpcUrl);
            this.tabSettings.Controls.Add(this.lblContractAddress);
            this.tabSettings.Controls.Add(this.txtContractAddress);
            this.tabSettings.Controls.Add(this.lblPrivateKey);
            this.tabSettings.Controls.Add(this.txtPrivateKey);
            this.tabSettings.Controls.Add(this.chkSavePrivateKey);
            this.tabSettings.Controls.Add(this.chkAutoPublish);
            this.tabSettings.Controls.Add(this.btnSaveSettings);
            this.tabSettings.Controls.Add(this.lblWalletAddressCaption);
            this.tabSettings.Controls.Add(this.lblWalletAddress);
            this.tabSettings.Controls.Add(this.lblBalanceCaption);
            this.tabSettings.Controls.Add(this.lblBalance);
            this.tabSettings.Controls.Add(this.btnRefreshBalance);
            this.tabSettings.Location = new System.Drawing.Point(4, 22);
            this.tabSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tabSettings.Size = new System.Drawing.Size(992, 534);
            this.tabSettings.TabIndex = 4;
            this.tabSettings.Text = "Settings";
            this.tabSettings.UseVisualStyleBackColor = true;
            this.tabSettings.Name = "tabSettings";
            // 
            // gridRecords
            // 
            this.gridRecords.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridRecords.AllowUserToAddRows = false;
            this.gridRecords.AllowUserToDeleteRows = false;
            this.gridRecords.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridRecords.ReadOnly = true;
            this.gridRecords.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridRecords.TabIndex = 0;
            this.gridRecords.Name = "gridRecords";
            // 
            // txtResult
            // 
            this.txtResult.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txtResult.Multiline = true;
            this.txtResult.ReadOnly = true;
            this.txtResult.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtResult.Size = new System.Drawing.Size(986, 100);
            this.txtResult.TabIndex = 1;
            this.txtResult.Name = "txtResult";
            // 
            // panelPublish
            // 
            this.panelPublish.Controls.Add(this.btnOpen);
            this.panelPublish.Controls.Add(this.btnPublish);
            this.panelPublish.Controls.Add(this.lblFile);
            this.panelPublish.Controls.Add(this.lblChainStatus);
            this.panelPublish.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPublish.Size = new System.Drawing.Size(986, 70);
            this.panelPublish.TabIndex = 2;
            this.panelPublish.Name = "panelPublish";
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(8, 8);
            this.btnOpen.Size = new System.Drawing.Size(120, 26);
            this.btnOpen.TabIndex = 0;
            this.btnOpen.Text = "Open .atchain...";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnPublish
            // 
            this.btnPublish.Location = new System.Drawing.Point(136, 8);
            this.btnPublish.Size = new System.Drawing.Size(120, 26);
            this.btnPublish.TabIndex = 1;
            this.btnPublish.Text = "Publish";
            this.btnPublish.UseVisualStyleBackColor = true;
            this.btnPublish.Name = "btnPublish";
            this.btnPublish.Click += new System.EventHandler(this.btnPublish_Click);
            // 
            // lblFile
            // 
            this.lblFile.AutoSize = true;
            this.lblFile.Location = new System.Drawing.Point(266, 14);
            this.lblFile.TabIndex = 2;
            this.lblFile.Text = "";
            this.lblFile.Name = "lblFile";
            // 
            // lblChainStatus
            // 
            this.lblChainStatus.AutoSize = true;
            this.lblChainStatus.Location = new System.Drawing.Point(8, 44);
            this.lblChainStatus.TabIndex = 3;
            this.lblChainStatus.Text = "No file opened";
            this.lblChainStatus.Name = "lblChainStatus";
            // 
            // gridLogs
            // 
            this.gridLogs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridLogs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colLogId,
            this.colLogStatus,
            this.colLogDataType,
            this.colLogCid,
            this.colLogCidHash,
            this.colLogExpectedHash,
            this.colLogTimestamp,
            this.colLogLogger});
            this.gridLogs.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridLogs.AllowUserToAddRows = false;
            this.gridLogs.AllowUserToDeleteRows = false;
            this.gridLogs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridLogs.ReadOnly = true;
            this.gridLogs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridLogs.TabIndex = 0;
            this.gridLogs.Name = "gridLogs";
            // 
            // panelLogs
            // 
            this.panelLogs.Controls.Add(this.btnRefreshLogs);
            this.panelLogs.Controls.Add(this.lblLogCount);
            this.panelLogs.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelLogs.Size = new System.Drawing.Size(986, 40);
            this.panelLogs.TabIndex = 1;
            this.panelLogs.Name = "panelLogs";
            // 
            // btnRefreshLogs
            // 
            this.btnRefreshLogs.Location = new System.Drawing.Point(8, 7);
            this.btnRefreshLogs.Size = new System.Drawing.Size(120, 26);
            this.btnRefreshLogs.TabIndex = 0;
            this.btnRefreshLogs.Text = "Refresh";
            this.btnRefreshLogs.UseVisualStyleBackColor = true;
            this.btnRefreshLogs.Name = "btnRefreshLogs";
            this.btnRefreshLogs.Click += new System.EventHandler(this.btnRefreshLogs_Click);
            // 
            // lblLogCount
            // 
            this.lblLogCount.AutoSize = true;
            this.lblLogCount.Location = new System.Drawing.Point(140, 13);
            this.lblLogCount.TabIndex = 1;
            this.lblLogCount.Text = "";
            this.lblLogCount.Name = "lblLogCount";
            // 
            // gridHistory
            // 
            this.gridHistory.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gridHistory.AllowUserToAddRows = false;
            this.gridHistory.AllowUserToDeleteRows = false;
            this.gridHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridHistory.ReadOnly = true;
            this.gridHistory.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridHistory.TabIndex = 0;
            this.gridHistory.Name = "gridHistory";
            // 
            // gridPinned
            // 
            this.gridPinned.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridPinned.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colPinnedCid,
            this.colPinnedName,
            this.colPinnedSize,
            this.colPinnedDate,
            this.colPinnedOnChain});
            this.gridPinned.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridPinned.AllowUserToAddRows = false;
            this.gridPinned.AllowUserToDeleteRows = false;
            this.gridPinned.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridPinned.ReadOnly = true;
            this.gridPinned.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridPinned.TabIndex = 0;
            this.gridPinned.Name = "gridPinned";
            // 
            // panelPinned
            // 
            this.panelPinned.Controls.Add(this.btnRefreshPinned);
            this.panelPinned.Controls.Add(this.btnUnpin);
            this.panelPinned.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPinned.Size = new System.Drawing.Size(986, 40);
            this.panelPinned.TabIndex = 1;
            this.panelPinned.Name = "panelPinned";
            // 
            // btnRefreshPinned
            // 
            this.btnRefreshPinned.Location = new System.Drawing.Point(8, 7);
            this.btnRefreshPinned.Size = new System.Drawing.Size(120, 26);
            this.btnRefreshPinned.TabIndex = 0;
            this.btnRefreshPinned.Text = "Refresh";
            this.btnRefreshPinned.UseVisualStyleBackColor = true;
            this.btnRefreshPinned.Name = "btnRefreshPinned";
            this.btnRefreshPinned.Click += new System.EventHandler(this.btnRefreshPinned_Click);
            // 
            // btnUnpin
            // 
            this.btnUnpin.Location = new System.Drawing.Point(136, 7);
            this.btnUnpin.Size = new System.Drawing.Size(120, 26);
            this.btnUnpin.TabIndex = 1;
            this.btnUnpin.Text = "Unpin selected";
            this.btnUnpin.UseVisualStyleBackColor = true;
            this.btnUnpin.Name = "btnUnpin";
            this.btnUnpin.Click += new System.EventHandler(this.btnUnpin_Click);
            // 
            // lblPinataApiUrl
            // 
            this.lblPinataApiUrl.AutoSize = true;
            this.lblPinataApiUrl.Location = new System.Drawing.Point(15, 23);
            this.lblPinataApiUrl.TabIndex = 0;
            this.lblPinataApiUrl.Text = "Pinata API URL";
            this.lblPinataApiUrl.Name = "lblPinataApiUrl";
            // 
            // txtPinataApiUrl
            // 
            this.txtPinataApiUrl.Location = new System.Drawing.Point(170, 20);
            this.txtPinataApiUrl.Size = new System.Drawing.Size(500, 20);
            this.txtPinataApiUrl.TabIndex = 1;
            this.txtPinataApiUrl.Name = "txtPinataApiUrl";
            // 
            // lblPinataApiKey
            // 
            this.lblPinataApiKey.AutoSize = true;
            this.lblPinataApiKey.Location = new System.Drawing.Point(15, 53);
            this.lblPinataApiKey.TabIndex = 2;
            this.lblPinataApiKey.Text = "Pinata API key";
            this.lblPinataApiKey.Name = "lblPinataApiKey";
            // 
            // txtPinataApiKey
            // 
            this.txtPinataApiKey.Location = new System.Drawing.Point(170, 50);
            this.txtPinataApiKey.Size = new System.Drawing.Size(500, 20);
            this.txtPinataApiKey.TabIndex = 3;
            this.txtPinataApiKey.Name = "txtPinataApiKey";
            // 
            // lblPinataSecretKey
            // 
            this.lblPinataSecretKey.AutoSize = true;
            this.lblPinataSecretKey.Location = new System.Drawing.Point(15, 83);
            this.lblPinataSecretKey.TabIndex = 4;
            this.lblPinataSecretKey.Text = "Pinata secret key";
            this.lblPinataSecretKey.Name = "lblPinataSecretKey";
            // 
            // txtPinataSecretKey
            // 
            this.txtPinataSecretKey.Location = new System.Drawing.Point(170, 80);
            this.txtPinataSecretKey.Size = new System.Drawing.Size(500, 20);
            this.txtPinataSecretKey.TabIndex = 5;
            this.txtPinataSecretKey.PasswordChar = '*';
            this.txtPinataSecretKey.Name = "txtPinataSecretKey";
            // 
            // btnTestPinata
            // 
            this.btnTestPinata.Location = new System.Drawing.Point(170, 110);
            this.btnTestPinata.Size = new System.Drawing.Size(120, 26);
            this.btnTestPinata.TabIndex = 6;
            this.btnTestPinata.Text = "Test Pinata";
            this.btnTestPinata.UseVisualStyleBackColor = true;
            this.btnTestPinata.Name = "btnTestPinata";
            this.btnTestPinata.Click += new System.EventHandler(this.btnTestPinata_Click);
            // 
            // lblRpcUrl
            // 
            this.lblRpcUrl.AutoSize = true;
            this.lblRpcUrl.Location = new System.Drawing.Point(15, 163);
            this.lblRpcUrl.TabIndex = 7;
            this.lblRpcUrl.Text = "RPC URL";
            this.lblRpcUrl.Name = "lblRpcUrl";
            // 
            // txtRpcUrl
            // 
            this.txtRpcUrl.Location = new System.Drawing.Point(170, 160);
            this.txtRpcUrl.Size = new System.Drawing.Size(500, 20);
            this.txtRpcUrl.TabIndex = 8;
            this.txtRpcUrl.Name = "txtRpcUrl";
            // 
            // lblContractAddress
            // 
            this.lblContractAddress.AutoSize = true;
            this.lblContractAddress.Location = new System.Drawing.Point(15, 193);
            this.lblContractAddress.TabIndex = 9;
            this.lblContractAddress.Text = "Contract address";
            this.lblContractAddress.Name = "lblContractAddress";
            // 
            // txtContractAddress
            // 
            this.txtContractAddress.Location = new System.Drawing.Point(170, 190);
            this.txtContractAddress.Size = new System.Drawing.Size(500, 20);
            this.txtContractAddress.TabIndex = 10;
            this.txtContractAddress.Name = "txtContractAddress";
            // 
            // lblPrivateKey
            // 
            this.lblPrivateKey.AutoSize = true;
            this.lblPrivateKey.Location = new System.Drawing.Point(15, 223);
            this.lblPrivateKey.TabIndex = 11;
            this.lblPrivateKey.Text = "Private key";
            this.lblPrivateKey.Name = "lblPrivateKey";
            // 
            // txtPrivateKey
            // 
            this.txtPrivateKey.Location = new System.Drawing.Point(170, 220);
            this.txtPrivateKey.Size = new System.Drawing.Size(500, 20);
            this.txtPrivateKey.TabIndex = 12;
            this.txtPrivateKey.PasswordChar = '*';
            this.txtPrivateKey.Name = "txtPrivateKey";
            // 
            // chkSavePrivateKey
            // 
            this.chkSavePrivateKey.AutoSize = true;
            this.chkSavePrivateKey.Location = new System.Drawing.Point(170, 250);
            this.chkSavePrivateKey.TabIndex = 13;
            this.chkSavePrivateKey.Text = "Save the private key in the credential store";
            this.chkSavePrivateKey.UseVisualStyleBackColor = true;
            this.chkSavePrivateKey.Name = "chkSavePrivateKey";
            // 
            // chkAutoPublish
            // 
            this.chkAutoPublish.AutoSize = true;
            this.chkAutoPublish.Location = new System.Drawing.Point(170, 275);
            this.chkAutoPublish.TabIndex = 14;
            this.chkAutoPublish.Text = "Auto publish";
            this.chkAutoPublish.UseVisualStyleBackColor = true;
            this.chkAutoPublish.Name = "chkAutoPublish";
            // 
            // btnSaveSettings
            // 
            this.btnSaveSettings.Location = new System.Drawing.Point(170, 305);
            this.btnSaveSettings.Size = new System.Drawing.Size(120, 26);
            this.btnSaveSettings.TabIndex = 15;
            this.btnSaveSettings.Text = "Save settings";
            this.btnSaveSettings.UseVisualStyleBackColor = true;
            this.btnSaveSettings.Name = "btnSaveSettings";
            this.btnSaveSettings.Click += new System.EventHandler(this.btnSaveSettings_Click);
            // 
            // lblWalletAddressCaption
            // 
            this.lblWalletAddressCaption.AutoSize = true;
            this.lblWalletAddressCaption.Location = new System.Drawing.Point(15, 358);
            this.lblWalletAddressCaption.TabIndex = 16;
            this.lblWalletAddressCaption.Text = "Wallet address";
            this.lblWalletAddressCaption.Name = "lblWalletAddressCaption";
            // 
            // lblWalletAddress
            // 
            this.lblWalletAddress.AutoSize = true;
            this.lblWalletAddress.Location = new System.Drawing.Point(170, 358);
            this.lblWalletAddress.TabIndex = 17;
            this.lblWalletAddress.Text = "";
            this.lblWalletAddress.Name = "lblWalletAddress";
            // 
            // lblBalanceCaption
            // 
            this.lblBalanceCaption.AutoSize = true;
            this.lblBalanceCaption.Location = new System.Drawing.Point(15, 388);
            this.lblBalanceCaption.TabIndex = 18;
            this.lblBalanceCaption.Text = "Balance";
            this.lblBalanceCaption.Name = "lblBalanceCaption";
            // 
            // lblBalance
            // 
            this.lblBalance.AutoSize = true;
            this.lblBalance.Location = new System.Drawing.Point(170, 388);
            this.lblBalance.TabIndex = 19;
            this.lblBalance.Text = "";
            this.lblBalance.Name = "lblBalance";
            // 
            // btnRefreshBalance
            // 
            this.btnRefreshBalance.Location = new System.Drawing.Point(170, 415);
            this.btnRefreshBalance.Size = new System.Drawing.Size(120, 26);
            this.btnRefreshBalance.TabIndex = 20;
            this.btnRefreshBalance.Text = "Refresh balance";
            this.btnRefreshBalance.UseVisualStyleBackColor = true;
            this.btnRefreshBalance.Name = "btnRefreshBalance";
            this.btnRefreshBalance.Click += new System.EventHandler(this.btnRefreshBalance_Click);
            // 
            // colLogId
            // 
            this.colLogId.HeaderText = "Log ID";
            this.colLogId.Name = "colLogId";
            this.colLogId.ReadOnly = true;
            // 
            // colLogStatus
            // 
            this.colLogStatus.HeaderText = "Status";
            this.colLogStatus.Name = "colLogStatus";
            this.colLogStatus.ReadOnly = true;
            // 
            // colLogDataType
            // 
            this.colLogDataType.HeaderText = "Type";
            this.colLogDataType.Name = "colLogDataType";
            this.colLogDataType.ReadOnly = true;
            // 
            // colLogCid
            // 
            this.colLogCid.HeaderText = "CID";
            this.colLogCid.Name = "colLogCid";
            this.colLogCid.ReadOnly = true;
            // 
            // colLogCidHash
            // 
            this.colLogCidHash.HeaderText = "CID hash";
            this.colLogCidHash.Name = "colLogCidHash";
            this.colLogCidHash.ReadOnly = true;
            // 
            // colLogExpectedHash
            // 
            this.colLogExpectedHash.HeaderText = "Expected last hash";
            this.colLogExpectedHash.Name = "colLogExpectedHash";
            this.colLogExpectedHash.ReadOnly = true;
            // 
            // colLogTimestamp
            // 
            this.colLogTimestamp.HeaderText = "Time";
            this.colLogTimestamp.Name = "colLogTimestamp";
            this.colLogTimestamp.ReadOnly = true;
            // 
            // colLogLogger
            // 
            this.colLogLogger.HeaderText = "Logger";
            this.colLogLogger.Name = "colLogLogger";
            this.colLogLogger.ReadOnly = true;
            // 
            // colPinnedCid
            // 
            this.colPinnedCid.HeaderText = "CID";
            this.colPinnedCid.Name = "colPinnedCid";
            this.colPinnedCid.ReadOnly = true;
            // 
            // colPinnedName
            // 
            this.colPinnedName.HeaderText = "Name";
            this.colPinnedName.Name = "colPinnedName";
            this.colPinnedName.ReadOnly = true;
            // 
            // colPinnedSize
            // 
            this.colPinnedSize.HeaderText = "Size";
            this.colPinnedSize.Name = "colPinnedSize";
            this.colPinnedSize.ReadOnly = true;
            // 
            // colPinnedDate
            // 
            this.colPinnedDate.HeaderText = "Pinned";
            this.colPinnedDate.Name = "colPinnedDate";
            this.colPinnedDate.ReadOnly = true;
            // 
            // colPinnedOnChain
            // 
            this.colPinnedOnChain.HeaderText = "On chain";
            this.colPinnedOnChain.Name = "colPinnedOnChain";
            this.colPinnedOnChain.ReadOnly = true;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.tabMain);
            this.Controls.Add(this.txtLog);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "QUADANIX Blockchain Publisher";
            ((System.ComponentModel.ISupportInitialize)(this.gridRecords)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLogs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridHistory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPinned)).EndInit();
            this.tabMain.ResumeLayout(false);
            this.tabPublish.ResumeLayout(false);
            this.tabLogs.ResumeLayout(false);
            this.tabHistory.ResumeLayout(false);
            this.tabPinned.ResumeLayout(false);
            this.tabSettings.ResumeLayout(false);
            this.tabSettings.PerformLayout();
            this.panelPublish.ResumeLayout(false);
            this.panelPublish.PerformLayout();
            this.panelLogs.ResumeLayout(false);
            this.panelLogs.PerformLayout();
            this.panelPinned.ResumeLayout(false);
            this.panelPinned.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TextBox txtLog;
        private System.Windows.Forms.TabPage tabPublish;
        private System.Windows.Forms.TabPage tabLogs;
        private System.Windows.Forms.TabPage tabHistory;
        private System.Windows.Forms.TabPage tabPinned;
        private System.Windows.Forms.TabPage tabSettings;
        private System.Windows.Forms.DataGridView gridRecords;
        private System.Windows.Forms.TextBox txtResult;
        private System.Windows.Forms.Panel panelPublish;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Button btnPublish;
        private System.Windows.Forms.Label lblFile;
        private System.Windows.Forms.Label lblChainStatus;
        private System.Windows.Forms.DataGridView gridLogs;
        private System.Windows.Forms.Panel panelLogs;
        private System.Windows.Forms.Button btnRefreshLogs;
        private System.Windows.Forms.Label lblLogCount;
        private System.Windows.Forms.DataGridView gridHistory;
        private System.Windows.Forms.DataGridView gridPinned;
        private System.Windows.Forms.Panel panelPinned;
        private System.Windows.Forms.Button btnRefreshPinned;
        private System.Windows.Forms.Button btnUnpin;
        private System.Windows.Forms.Label lblPinataApiUrl;
        private System.Windows.Forms.TextBox txtPinataApiUrl;
        private System.Windows.Forms.Label lblPinataApiKey;
        private System.Windows.Forms.TextBox txtPinataApiKey;
        private System.Windows.Forms.Label lblPinataSecretKey;
        private System.Windows.Forms.TextBox txtPinataSecretKey;
        private System.Windows.Forms.Button btnTestPinata;
        private System.Windows.Forms.Label lblRpcUrl;
        private System.Windows.Forms.TextBox txtRpcUrl;
        private System.Windows.Forms.Label lblContractAddress;
        private System.Windows.Forms.TextBox txtContractAddress;
        private System.Windows.Forms.Label lblPrivateKey;
        private System.Windows.Forms.TextBox txtPrivateKey;
        private System.Windows.Forms.CheckBox chkSavePrivateKey;
        private System.Windows.Forms.CheckBox chkAutoPublish;
        private System.Windows.Forms.Button btnSaveSettings;
        private System.Windows.Forms.Label lblWalletAddressCaption;
        private System.Windows.Forms.Label lblWalletAddress;
        private System.Windows.Forms.Label lblBalanceCaption;
        private System.Windows.Forms.Label lblBalance;
        private System.Windows.Forms.Button btnRefreshBalance;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLogId;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLogStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLogDataType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLogCid;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLogCidHash;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLogExpectedHash;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLogTimestamp;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLogLogger;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPinnedCid;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPinnedName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPinnedSize;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPinnedDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPinnedOnChain;
    }
}
