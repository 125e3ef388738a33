/*
 * Records statistics of one driver tag in a database. Setting Driver hooks its
 * construction-completed event. When that event fires, the tag named by ParameterTagName is looked
 * up, a Statist is built from ParameterSettings and started, and one of two write handlers is
 * attached according to LogOnlyReset. Each handler first makes sure the database and table exist.
 * It then writes one ParameterField with the average, maximum and minimum rounded to
 * DecimalPlaces, plus the alias, tag name and time unit. Both the connector and the handlers are
 * set up only in that event, so no row can be written before the driver finishes construction.
 */
using System;
using QUADANIX.iEnergyTools.Core;
using QUADANIX.iEnergyTools.Core.Database;
using QUADANIX.iEnergyTools.Core.Handler;
using QUADANIX.ToolExtensions;
using QUADANIX.ToolExtensions.ExtensionMethods;
using QUADANIX.ToolExtensions.TagCollection;
using System.Drawing.Design;
using System.ComponentModel;

namespace QUADANIX.iEnergyTools.Parameter.Logger
{
    /// <summary>
    /// i: QUADANIX - Parameter Logger.
    /// </summary>
    public partial class iParameterLogger : Component
    {
        private iDriver driver;

        /// <summary>
        /// Created from DatabaseLog when the driver completes construction and used by both write
        /// handlers, so it stays null until then.
        /// </summary>
        private ParameterLogConnector connector;

        /// <summary>
        /// Select driver object.
        /// </summary>
        [System.ComponentModel.Category("QUADANIX - Data Settings")]
        [System.ComponentModel.Description("Select driver object.")]
        public iDriver Driver
        {
            get { return driver; }
            // The handler is removed from the old driver before the swap, so only the current
            // driver triggers setup. Assigning the same driver again removes and re-adds it, which
            // leaves a single subscription; assigning null detaches.
            set
            {
                if (driver != null)
                    driver.ConstructionCompleted -= Driver_ConstructionCompleted;
                driver = value;
                if (driver != null)
                    driver.ConstructionCompleted += Driver_ConstructionCompleted;
            }
        }

        /// <summary>
        /// Select parameter tag name.
        /// </summary>
        [System.ComponentModel.Category("QUADANIX - Data Settings")]
        [System.ComponentModel.Description("Select parameter tag name.")]
        [Editor(typeof(SmartTagEditor), typeof(UITypeEditor))]
        public string ParameterTagName { get; set; }

        /// <summary>
        /// Parameter settings.
        /// </summary>
        [System.ComponentModel.Category("QUADANIX - Data Settings")]
        [System.ComponentModel.Description("Parameter settings.")]
        public Settings ParameterSettings { get; set; } = new Settings()
        {
            LowThreshold = 0,
            HighThreshold = 1000,
        };

        /// <summary>
        /// Number of decimal places.
        /// </summary>
        [System.ComponentModel.Category("QUADANIX - Data Settings")]
        [System.ComponentModel.Description("Number of decimal places.")]
        public int DecimalPlaces { get; set; } = 3;

        /// <summary>
        /// Alias of parameter tag.
        /// </summary>
        [System.ComponentModel.Category("QUADANIX - Database Settings")]
        [System.ComponentModel.Description("Alias of parameter tag.")]
        public string ParameterName { get; set; } = "Parameter";

        /// <summary>
        /// Settings of database.
        /// </summary>
        [System.ComponentModel.Category("QUADANIX - Database Settings")]
        [System.ComponentModel.Description("Settings of database.")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public DatabaseSettings DatabaseLog { get; set; } = new DatabaseSettings()
        {
            ServerName = "localhost",
            UserID = "root",
            Password = "YOUR_PASSWORD",
            DatabaseName = "quadanix",
            TableName = "parameter_log"
        };

        /// <summary>
        /// Log only reset.
        /// </summary>
        [System.ComponentModel.Category("QUADANIX - Database Settings")]
        [System.ComponentModel.Description("Log only reset.")]
        public bool LogOnlyReset { get; set; } = true;

        /// <summary>
        /// Initializes a new instance of the System.ComponentModel.Component class.
        /// </summary>
        public iParameterLogger()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the System.ComponentModel.Component class using the specified container.
        /// </summary>
        /// <param name="container">An object that implements System.ComponentModel.IContainer.</param>
        public iParameterLogger(IContainer container)
        {
            // Registering with the container lets the container dispose this component together
            // with its other members.
            container.Add(this);
            InitializeComponent();
        }

        /// <summary>
        /// Runs on each ConstructionCompleted raised by the driver, and every run creates a new
        /// connector and a new Statist.
        /// </summary>
        private void Driver_ConstructionCompleted()
        {
            // If no tag matches ParameterTagName, nothing is set up and no records are ever
            // written.
            ITag tag = driver.GetTagByName(ParameterTagName);
            if (tag == null)
                return;
            connector = new ParameterLogConnector(DatabaseLog);
            // The tag is stored on the shared ParameterSettings object, which is how the Statist
            // built next learns which tag to follow.
            ParameterSettings.Tag = tag;
            Statist statist = new Statist(ParameterSettings, 0);

            // Only one event is subscribed: with LogOnlyReset true a row is written per Reset,
            // otherwise a row is written per ValueChanged.
            if (LogOnlyReset)
                statist.Reset += UpdateWhenReset;
            else
                statist.ValueChanged += UpdateWhenChanged;

            statist.Start();
        }

        /// <summary>
        /// Writes the new record carried by a value change. The database and table checks run on
        /// every event, and a false result from either drops this record without retrying.
        /// </summary>
        private void UpdateWhenChanged(object sender, ValueChangedEventArgs e)
        {
            if (!connector.CreateDatabaseIfNotExists())
                return;
            if (!connector.CreateTableIfNotExists())
                return;

            // Rounding uses DecimalPlaces, so 12.34567 at the default 3 becomes 12.346. A
            // DecimalPlaces value outside 0 to 15 makes Math.Round throw.
            connector.UpdateParameterFiled(new ParameterField()
            {
                StartTime = e.StartTime,
                EndTime = e.EndTime,
                ParameterName = ParameterName,
                ParameterTagName = ParameterTagName,
                Average = Math.Round(e.NewRecord.Average, DecimalPlaces),
                Maximum = Math.Round(e.NewRecord.Maximum, DecimalPlaces),
                Minimum = Math.Round(e.NewRecord.Minimum, DecimalPlaces),
                TimeUnit = ParameterSettings.TimeUnit,
            });
        }

        /// <summary>
        /// Performs the same write as UpdateWhenChanged but takes its figures from the record of
        /// the period that has just reset.
        /// </summary>
        private void UpdateWhenReset(object sender, ResetEventArgs e)
        {
            if (!connector.CreateDatabaseIfNotExists())
                return;
            if (!connector.CreateTableIfNotExists())
                return;

            connector.UpdateParameterFiled(new ParameterField()
            {
                StartTime = e.StartTime,
                EndTime = e.EndTime,
                ParameterName = ParameterName,
                ParameterTagName = ParameterTagName,
                Average = Math.Round(e.Record.Average, DecimalPlaces),
                Maximum = Math.Round(e.Record.Maximum, DecimalPlaces),
                Minimum = Math.Round(e.Record.Minimum, DecimalPlaces),
                TimeUnit = ParameterSettings.TimeUnit,
            });
        }
    }
}
