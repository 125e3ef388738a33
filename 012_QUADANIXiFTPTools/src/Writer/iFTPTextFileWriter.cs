/*
 * Exposes text file writing settings as a designer component and, when the selected driver reports
 * ConstructionCompleted, starts a TextFileController on the resolved folder. The parameter list is
 * kept as the string edited by TransmissionParametersSettingsEditor and turned into ParamModel
 * rows by GetParams, which looks up each tag on the driver.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Timers;
using System.Reflection;
using System.IO;
using QUADANIX.ToolExtensions.ExtensionMethods;

namespace QUADANIX.iFTPTools.Writer
{
    public class iFTPTextFileWriter : Component
    {
        #region Properties

        private iDriver driver;

        [Category("QUADANIX Settings")]
        [Description("Select driver object.")]
        public iDriver Driver
        {
            get { return driver; }
            set
            {
                // Moving the handler from the old driver to the new one keeps a single
                // subscription, even when the same driver is assigned again.
                if (driver != null) driver.ConstructionCompleted -= driver_ConstructionCompleted;
                driver = value;
                if (driver != null) driver.ConstructionCompleted += driver_ConstructionCompleted;
            }
        }

        [Category("QUADANIX Settings")]
        [Description("Time unit.")]
        public TimeUnit TimeUnit { get; set; }

        [Category("QUADANIX Settings")]
        [Description("Name of FTP file.")]
        public string FileName { get; set; } = "FTP";

        /// <summary>
        /// Polling interval of the controller's timer in milliseconds; it sets how soon after a
        /// boundary passes the file gets written.
        /// </summary>
        [Category("QUADANIX Settings")]
        [Description("Time rate.")]
        public uint TimeRate { get; set; } = 5000;

        [Category("QUADANIX Settings")]
        [Description("Folder path")]
        public string Folder { get; set; } = "~/ftp";

        /// <summary>
        /// Holds name&amp;tag&amp;unit entries joined by '|', as produced by the editor form.
        /// </summary>
        [Category("QUADANIX Settings")]
        [Description("Choose transmission parameters.")]
        [Editor(typeof(TransmissionParametersSettingsEditor), typeof(UITypeEditor))]
        public string Collection { get; set; } = "";

        #endregion

        #region Control Designer

        private IContainer components = null;
        public iFTPTextFileWriter()
        {
            InitializeComponent();
        }

        public iFTPTextFileWriter(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        #endregion

        #region Methods

        private void driver_ConstructionCompleted()
        {
            string folderPath = GetFolderPath();
            // FileName, TimeRate and TimeUnit are copied now, but Params is a lazy sequence, so
            // Collection and the driver are read again on every write.
            TextFileController textFileController = new TextFileController(folderPath, new TextFileModel()
            {
                FileName = this.FileName,
                TimeRate = this.TimeRate,
                TimeUnit = this.TimeUnit,
                Params = GetParams(),
            });
            textFileController.Load();
        }

        /// <summary>
        /// Iterator: nothing runs until the sequence is enumerated, which WriteFile does on every
        /// write, so edits to Collection or to the driver's tags show up in later files.
        /// </summary>
        private IEnumerable<ParamModel> GetParams()
        {
            string[] dataSerialization = Collection.Split('|');
            int countItems = dataSerialization.Length;
            if (countItems > 0)
            {
                for (int index = 0; index < countItems; ++index)
                {
                    string[] data = dataSerialization[index].Split('&');
                    // Malformed entries, empty names or units, and tags the driver returns null
                    // for are skipped; an empty Collection yields no rows, so files are written
                    // empty.
                    if (data.Length != 3) continue;
                    string name = data[0].Trim();
                    ITag tag = driver.GetTagByName(data[1].Trim());
                    string unit = data[2].Trim();
                    if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(unit) && tag != null)
                        yield return new ParamModel()
                        {
                            Name = name,
                            Tag = tag,
                            Unit = unit
                        };
                }
            }

        }

        /// <summary>
        /// Get full path of folder
        /// </summary>
        private string GetFolderPath()
        {
            // Same resolution as the uploader: "~/ftp" becomes "ftp" under this assembly's folder,
            // so with both components on their defaults the writer's output folder is the one the
            // uploader watches.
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

        #region Generated Code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
