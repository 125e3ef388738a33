/*
 * Exposes FTP upload settings as a designer component and, once the selected driver reports
 * ConstructionCompleted, starts an FtpController on the resolved folder. The settings are copied
 * into a new FTPModel at that moment, so later property changes do not reach the running
 * controller.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Timers;
using System.Drawing.Design;

namespace QUADANIX.iFTPTools.Upload
{
    public class iFTPUploader : Component
    {
        #region Properties
        private iDriver driver;
        // The running controller, kept with the component so that its watcher lives as long.
        private FtpController controller;

        [Category("QUADANIX Settings")]
        [Description("Select driver object.")]
        public iDriver Driver
        {
            get { return driver; }
            set
            {
                // Unsubscribing from the previous driver first means only the current driver can
                // start a controller, and assigning the same driver twice never adds a second
                // handler.
                if (driver != null) driver.ConstructionCompleted -= driver_ConstructionCompleted;
                driver = value;
                if (driver != null) driver.ConstructionCompleted += driver_ConstructionCompleted;
            }
        }

        [Category("QUADANIX Settings")]
        [Description("FTP server address")]
        public string Server { get; set; }

        [Category("QUADANIX Settings")]
        [Description("UserName")]
        public string UserName { get; set; } = "";

        [Category("QUADANIX Settings")]
        [Description("Password")]
        public string Password { get; set; } = "";

        [Category("QUADANIX Settings")]
        [Description("If you choice true, when it send completed that will delete this file")]
        public bool DeleteWhenComplete { get; set; }

        [Category("QUADANIX Settings")]
        [Description("Folder path")]
        public string Folder { get; set; } = "~/ftp";
        #endregion

        #region Control Designer
        private IContainer components = null;
        public iFTPUploader()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adding itself to the container lets that container dispose this component along with the
        /// others it holds.
        /// </summary>
        public iFTPUploader(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        #endregion

        #region Methods
        /// <summary>
        /// Each ConstructionCompleted builds a fresh controller and stores it in the field in place
        /// of any earlier one.
        /// </summary>
        private void driver_ConstructionCompleted()
        {
            string monitorFolderPath = GetMonitorFolderPath();
            controller = new FtpController(monitorFolderPath, new FTPModel()
            {
                Server = this.Server,
                UserName = this.UserName,
                Password = this.Password,
                DeleteWhenComplete = this.DeleteWhenComplete
            });
            controller.Load();
        }

        /// <summary>
        /// Get full path of folder
        /// </summary>
        private string GetMonitorFolderPath()
        {
            // Example: "~/ftp" becomes "<assembly folder>/ftp". Replace removes every "~/" in the
            // value, not only the leading one.
            if (!Folder.StartsWith("~/")) return Folder;
            string applicationBaseDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            return Path.Combine(applicationBaseDir, Folder.Replace("~/", ""));
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
