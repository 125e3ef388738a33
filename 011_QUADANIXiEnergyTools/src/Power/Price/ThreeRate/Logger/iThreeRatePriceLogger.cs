/*
 * Turns a power tag into a running cost and logs it to MySQL under data type Price. When the
 * chosen driver signals construction complete, the component finds the power tag, builds a
 * PowerLogConnector and one rate tool per time level. It then starts a Statist seeded with the
 * value already stored for the current period. On each Changing event, BeginUpdate sets the
 * statist's gain from the rate that applies at the sample's time stamp. Results are written either
 * on each reset or on each value change, depending on LogOnlyReset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using QUADANIX.iEnergyTools.Core;
using QUADANIX.iEnergyTools.Core.Database;
using QUADANIX.iEnergyTools.Core.Extensions;
using QUADANIX.iEnergyTools.Core.Handler;
using QUADANIX.ToolExtensions;
using QUADANIX.ToolExtensions.Data;
using QUADANIX.ToolExtensions.ExtensionMethods;
using QUADANIX.ToolExtensions.TagCollection;

namespace QUADANIX.iEnergyTools.Power.Price.ThreeRate.Logger
{
    public class iThreeRatePriceLogger : Component
    {
        /// <summary>
        /// The driver whose ConstructionCompleted event is subscribed. It is set through the Driver
        /// property so the handler moves with it.
        /// </summary>
        private iDriver driver;
        /// <summary>
        /// Rate source per time level, filled in Driver_ConstructionCompleted. BeginUpdate indexes
        /// it with any of the three levels.
        /// </summary>
        private Dictionary<TimeLevel, DataTool> mappingRate;
        /// <summary>
        /// Created in Driver_ConstructionCompleted before the Statist, so GetInitValue and the log
        /// handlers can use it.
        /// </summary>
        private PowerLogConnector connector;

        #region Cấu hình

        [Category("QUADANIX - Data Settings")]
        [Description("Select driver object.")]
        public iDriver Driver
        {
            get => driver;
            set
            {
                // Unsubscribing from the old driver before switching stops a replaced driver from
                // starting a second logger.
                if (driver != null) driver.ConstructionCompleted -= Driver_ConstructionCompleted;
                driver = value;
                if (driver != null) driver.ConstructionCompleted += Driver_ConstructionCompleted;
            }
        }

        [Category("QUADANIX - Data Settings")]
        [Description("Current price tag name.")]
        [Editor(typeof(SmartTagEditor), typeof(UITypeEditor))]
        public string CurrentPriceTagName { get; set; }

        [Category("QUADANIX - Data Settings")]
        [Description("Current power tag name.")]
        [Editor(typeof(SmartTagEditor), typeof(UITypeEditor))]
        public string PowerTagName { get; set; }

        /// <summary>
        /// The text goes to a DataTool together with the driver. BeginUpdate parses its Value as a
        /// number and uses 0 when parsing fails.
        /// </summary>
        [Category("QUADANIX - Data Settings")]
        [Description("Enter off-peak hour rate. The value will be written between 2 quotation marks (\"\").\n " +
                     "If select from SmartTag editor, the low level will by the value of tag is selected.")]
        [Editor(typeof(SmartTagEditor), typeof(UITypeEditor))]
        public string OffPeakHourRate { get; set; }

        [Category("QUADANIX - Data Settings")]
        [Description("Enter standard hour rate. The value will be written between 2 quotation marks (\"\").\n " +
                     "If select from SmartTag editor, the low level will by the value of tag is selected.")]
        [Editor(typeof(SmartTagEditor), typeof(UITypeEditor))]
        public string StandardHourRate { get; set; }

        [Category("QUADANIX - Data Settings")]
        [Description("Enter peak hour rate. The value will be written between 2 quotation marks (\"\").\n " +
                     "If select from SmartTag editor, the low level will by the value of tag is selected.")]
        [Editor(typeof(SmartTagEditor), typeof(UITypeEditor))]
        public string PeakHourRate { get; set; }

        [Category("QUADANIX - Database Settings")]
        [Description("Choose the direction of energy data.")]
        public Direction Direction { get; set; }

        [Category("QUADANIX - Data Settings")]
        [Description("Power settings.")]
        public PowerSettings PowerSettings { get; set; } = new PowerSettings();

        [Category("QUADANIX - Data Settings")]
        [Description("Number of decimal places.")]
        public int DecimalPlaces { get; set; } = 3;

        [Category("QUADANIX - Database Settings")]
        [Description("Settings of database.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DatabaseSettings DatabaseLog { get; set; } = new DatabaseSettings
        {
            ServerName = "localhost",
            UserID = "root",
            Password = "<db-password>",
            DatabaseName = "quadanix",
            TableName = "power_log"
        };

        /// <summary>
        /// When true, writes happen only on Reset. When false, every ValueChanged writes the
        /// running value.
        /// </summary>
        [Category("QUADANIX - Database Settings")]
        [Description("Log only reset.")]
        public bool LogOnlyReset { get; set; } = true;

        [Category("QUADANIX - Database Settings")]
        [Description("Name of device.")]
        public string DeviceName { get; set; } = "Device";

        [Category("QUADANIX - Database Settings")]
        [Description("Name of power group.")]
        public string GroupName { get; set; } = "Group";

        #endregion

        private IContainer components = null;
        
        public iThreeRatePriceLogger()
        {
            InitializeComponent();
        }

        public iThreeRatePriceLogger(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        private void Driver_ConstructionCompleted()
        {
            // GetTag power
            var powerTag = driver.GetTagByName(PowerTagName);
            // Without the power tag nothing is created and no logging starts. The connector must
            // exist before the Statist below, because building the Statist calls GetInitValue.
            if (powerTag == null) return;

            // Create logger
            connector = new PowerLogConnector(DatabaseLog);

            // Create data tool
            mappingRate = new Dictionary<TimeLevel, DataTool>
            {
                {TimeLevel.OffPreakHour, new DataTool(driver, OffPeakHourRate) },
                {TimeLevel.StandardHour, new DataTool(driver, StandardHourRate) },
                {TimeLevel.PeakHour, new DataTool(driver, PeakHourRate) }
            };

            // Create statist object
            var statist = new Statist(new Settings
            {
                Tag = powerTag,
                SamplingTime = PowerSettings.SamplingTime,
                TimeUnit = PowerSettings.TimeUnit,
                LowThreshold = 0,
                HighThreshold = PowerSettings.Capacity
            }, GetInitValue())
            {
                Name = DeviceName
            };

            // Create event
            statist.Changing += BeginUpdate;
            // Changing always drives the gain. Only one of Reset or ValueChanged writes to the
            // database, and that choice is made once here, so changing LogOnlyReset later does not
            // affect a running statist.
            if (LogOnlyReset) statist.Reset += UpdateWhenReset;
            else statist.ValueChanged += UpdateWhenChanged;

            // Start logger
            statist.Start();
        }

        /// <summary>
        /// Handler for the statist's Changing event. It picks the rate for the time level of
        /// e.TimeStamp and sets Gain = (int)PowerUnit * price / (int)EnergyUnit. With enum values 1
        /// and 1000 and a price of 2000, Gain = 1 * 2000 / 1000 = 2. A rate that does not parse
        /// gives a price of 0, so the gain is 0.
        /// </summary>
        private void BeginUpdate(object sender, ChangingEventArgs e)
        {
            // Update gain
            if (sender is Statist statist)
            {
                // Get price of current time level
                var level = e.TimeStamp.GetTimeLevel();
                double.TryParse(mappingRate[level].Value, out var price);

                // Calculate gain
                statist.Gain = ((int)PowerSettings.PowerUnit * price) / (double)PowerSettings.EnergyUnit;
            }
        }

        /// <summary>
        /// Asks the connector for the value stored under the current period's window, using the
        /// same keys the handlers write, and the statist starts from that value. Returns 0 when the
        /// database or table cannot be prepared.
        /// </summary>
        private double GetInitValue()
        {
            // Create database
            if (!connector.CreateDatabaseIfNotExists()) return 0;
            if (!connector.CreateTableIfNotExists()) return 0;

            var now = DateTime.Now;

            return connector.GetValue(new PowerField
            {
                StartTime = now.GetStartWithTimeUnit(PowerSettings.TimeUnit),
                EndTime = now.GetEndWithTimeUnit(PowerSettings.TimeUnit),
                DeviceTagName = PowerTagName,
                DeviceName = DeviceName,
                GroupName = GroupName,
                Direction = Direction,
                DataType = PowerDataType.Price,
                TimeUnit = PowerSettings.TimeUnit
            });
        }

        /// <summary>
        /// Writes the running integral, rounded to DecimalPlaces, under the statist's current
        /// window; with 3 places, 12.34567 becomes 12.346. The schema checks run on every call, and
        /// a failed check skips the write.
        /// </summary>
        private void UpdateWhenChanged(object sender, ValueChangedEventArgs e)
        {
            // Create database
            if (!connector.CreateDatabaseIfNotExists()) return;
            if (!connector.CreateTableIfNotExists()) return;

            // Log to database
            connector.UpdateDataFiled(new PowerField
            {
                StartTime = e.StartTime,
                EndTime = e.EndTime,
                DeviceTagName = PowerTagName,
                DeviceName = DeviceName,
                GroupName = GroupName,
                Value = Math.Round(e.NewRecord.Integral, DecimalPlaces),
                Direction = Direction,
                DataType = PowerDataType.Price,
                TimeUnit = PowerSettings.TimeUnit
            });
        }

        /// <summary>
        /// Does the same write as UpdateWhenChanged, but with the record of the period that has
        /// just reset.
        /// </summary>
        private void UpdateWhenReset(object sender, ResetEventArgs e)
        {
            // Create database
            if (!connector.CreateDatabaseIfNotExists()) return;
            if (!connector.CreateTableIfNotExists()) return;

            // Log to database
            connector.UpdateDataFiled(new PowerField
            {
                StartTime = e.StartTime,
                EndTime = e.EndTime,
                DeviceTagName = PowerTagName,
                DeviceName = DeviceName,
                GroupName = GroupName,
                Value = Math.Round(e.Record.Integral, DecimalPlaces),
                Direction = Direction,
                DataType = PowerDataType.Price,
                TimeUnit = PowerSettings.TimeUnit
            });
        }

        /// <summary>
        /// Disposes the designer container on an explicit dispose, then disposes the base
        /// component.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
