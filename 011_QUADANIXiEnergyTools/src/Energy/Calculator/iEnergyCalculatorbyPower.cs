using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using QUADANIX.iEnergyTools.Core;
using QUADANIX.iEnergyTools.Core.Handler;
using QUADANIX.iEnergyTools.Power;
using QUADANIX.ToolExtensions;
using QUADANIX.ToolExtensions.Data;
using QUADANIX.ToolExtensions.ExtensionMethods;
using QUADANIX.ToolExtensions.TagCollection;

namespace QUADANIX.iEnergyTools.Energy.Calculator
{
    /// <summary>
    /// Energy calculator factory by power method.
    /// </summary>
    public class iEnergyCalculatorbyPower : Component
    {
        /// <summary>
        /// Driver object.
        /// </summary>
        private iDriver driver;

        /// <summary>
        /// Current energy.
        /// </summary>
        private DataWrapper currentEnergy;

        /// <summary>
        /// Last energys
        /// </summary>
        private List<DataWrapper> lastEnergyCollection;

        /// <summary>
        /// Gets or sets driver object.
        /// </summary>
        [Category("QUADANIX - Data Settings"), Description("Select driver object.")]
        public iDriver Driver
        {
            get { return driver; }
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
        /// Current energy tag name.
        /// </summary>
        [Category("QUADANIX - Data Settings"), Description("Current energy tag name."),
            Editor(typeof(SmartTagEditor), typeof(UITypeEditor))]
        public string CurrentEnergyTagName { get; set; }

        /// <summary>
        /// Current power tag name.
        /// </summary>
        [Category("QUADANIX - Data Settings"), Description("Current power tag name."),
            Editor(typeof(SmartTagEditor), typeof(UITypeEditor))]
        public string PowerTagName { get; set; }

        /// <summary>
        /// Collection of last energy tags.
        /// </summary>
        [Category("QUADANIX - Data Settings"), Description("Current energy tag name."),
            Editor(typeof(EnergyCalculatorSettingsEditor), typeof(UITypeEditor))]
        public string LastEnergyTagNameCollection { get; set; } = string.Empty;

        /// <summary>
        /// Power settings.
        /// </summary>
        [Category("QUADANIX - Data Settings"), Description("Power settings.")]
        public PowerSettings PowerSettings { get; set; } = new PowerSettings();

        /// <summary>
        /// Decimal places.
        /// </summary>
        [Category("QUADANIX - Data Settings"), Description("Number of decimal places.")]
        public int DecimalPlaces { get; set; } = 3;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public iEnergyCalculatorbyPower()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor with container.
        /// </summary>
        public iEnergyCalculatorbyPower(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        /// <summary>
        /// Driver construction completed event.
        /// </summary>
        private void Driver_ConstructionCompleted()
        {
            // Both the power tag and the energy tag must resolve; otherwise no integration is
            // started.
            var powerTag = driver.GetTagByName(PowerTagName);
            var energyTag = driver.GetTagByName(CurrentEnergyTagName);
            if (powerTag == null || energyTag == null)
                return;

            Deserialization();

            currentEnergy = new DataWrapper(energyTag);
            // The integral resumes from the stored energy value, or from 0 if it does not parse.
            double.TryParse(currentEnergy.Value, out var initialEnergy);
            var statist = new Statist(new Settings
            {
                Tag = powerTag,
                SamplingTime = PowerSettings.SamplingTime,
                TimeUnit = PowerSettings.TimeUnit,
                LowThreshold = -PowerSettings.Capacity,
                HighThreshold = PowerSettings.Capacity
            }, initialEnergy);

            // Gain converts the integral from power units into energy units. It is the ratio of
            // the two enum values as numbers, and the cast to double avoids integer division. For
            // example, with enum values 1000 and 1, the gain is 1000.0.
            statist.Gain = (double)(int)PowerSettings.PowerUnit / (int)PowerSettings.EnergyUnit;
            statist.ValueChanged += UpdateValue;
            statist.Reset += ResetValue;
            statist.Start();
        }

        /// <summary>
        /// Update value of statist event.
        /// </summary>
        private void UpdateValue(object sender, ValueChangedEventArgs e)
        {
            // The running integral is formatted with DecimalPlaces using the current culture's "N"
            // format, which can include group separators.
            currentEnergy.Update(e.NewRecord.Integral.ToString($"N{DecimalPlaces}"));
            if (lastEnergyCollection == null)
                return;
            // The history tags are refreshed on every sample without a value, which keeps their
            // wrappers current.
            foreach (var data in lastEnergyCollection)
                data.Update();
        }

        /// <summary>
        /// Reset value of statist event.
        /// </summary>
        private void ResetValue(object sender, ResetEventArgs e)
        {
            currentEnergy.Update("0");
            if (lastEnergyCollection == null || lastEnergyCollection.Count == 0)
                return;

            var max = lastEnergyCollection.Count;
            // The loop shifts from the tail toward the head so no slot is overwritten before it is
            // copied. The oldest value is discarded.
            for (var i = max - 1; i > 0; i--)
            {
                var oldValue = lastEnergyCollection[i - 1].Value;
                lastEnergyCollection[i].Update(oldValue);
            }
            // Slot 0 receives the finished period's integral in the same "N" format as the current
            // value.
            lastEnergyCollection[0].Update(e.Record.Integral.ToString($"N{DecimalPlaces}"));
        }

        /// <summary>
        /// Deserialzation data wrapper one time.
        /// </summary>
        private void Deserialization()
        {
            if (string.IsNullOrEmpty(LastEnergyTagNameCollection))
                return;

            // Names are joined by '|' with a possible leading separator, and the resulting empty
            // parts are skipped.
            var tagCollection = LastEnergyTagNameCollection.Split('|');
            var count = tagCollection.Length;
            if (count == 0)
                return;

            lastEnergyCollection = new List<DataWrapper>();
            for (var i = 0; i < count; i++)
            {
                var tagName = tagCollection[i];
                if (string.IsNullOrEmpty(tagName))
                    continue;
                // Unknown names are not filtered out; a wrapper is added for whatever GetTagByName
                // returns.
                var tag = driver.GetTagByName(tagName);
                lastEnergyCollection.Add(new DataWrapper(tag));
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
