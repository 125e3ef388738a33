using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using QUADANIX.ToolExtensions;
using QUADANIX.ToolExtensions.TagCollection;
using QUADANIX.ToolExtensions.Data;
using QUADANIX.iEnergyTools.Core;
using QUADANIX.iEnergyTools.Core.Handler;
using QUADANIX.ToolExtensions.ExtensionMethods;

namespace QUADANIX.iEnergyTools.Energy.Calculator
{
    /// <summary>
    /// Energy calculator factory by energy method.
    /// </summary>
    public class iEnergyCalculatorforPM : Component
    {
        /// <summary>
        /// Driver object.
        /// </summary>
        private iDriver driver;

        /// <summary>
        /// Current energy.
        /// </summary>
        private DataWrapper caculatorEnergy;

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
            // The setter moves the ConstructionCompleted subscription from the old driver to the
            // new one, so reassigning never leaves a handler on a driver that is no longer used.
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
        /// Caculator energy tag name.
        /// </summary>
        [Category("QUADANIX - Data Settings"), Description("Current energy tag name."),
            Editor(typeof(SmartTagEditor), typeof(UITypeEditor))]
        public string CaculatorEnergyTagName { get; set; }

        /// <summary>
        /// Current energy tag name.
        /// </summary>
        [Category("QUADANIX - Data Settings"), Description("Current energy tag name."),
            Editor(typeof(SmartTagEditor), typeof(UITypeEditor))]
        public string CurrentEnergyTagName { get; set; }

        /// <summary>
        /// Collection of last energy tags.
        /// </summary>
        [Category("QUADANIX - Data Settings"), Description("Collection of past energy tags."),
            Editor(typeof(EnergyCalculatorSettingsEditor), typeof(UITypeEditor))]
        public string LastEnergyTagNameCollection { get; set; } = string.Empty;

        /// <summary>
        /// Time unit.
        /// </summary>
        [Description("Select time unit.")] public TimeUnit TimeUnit { get; set; }

        /// <summary>
        /// Sample time.
        /// </summary>
        [Category("QUADANIX - Data Settings"), Description("Sample time in milliseconds.")]
        public uint SampleTime { get; set; } = 5000;

        /// <summary>
        /// Decimal places.
        /// </summary>
        [Category("QUADANIX - Data Settings"), Description("Number of decimal places.")]
        public int DecimalPlaces { get; set; } = 3;

        /// <summary>
        ///  Data type.
        /// </summary>
        public DataType DataType { get; set; }



        /// <summary>
        /// Driver construction completed event.
        /// </summary>
        private void Driver_ConstructionCompleted()
        {
            // Both tags must resolve; if either name is missing or unknown on the driver, nothing
            // is wired and the component stays idle.
            var calculatorEnergyTag = driver.GetTagByName(CaculatorEnergyTagName);
            var currentEnergyTag = driver.GetTagByName(CurrentEnergyTagName);
            if (calculatorEnergyTag == null || currentEnergyTag == null)
                return;

            // The history list is built only after the required tags are confirmed, so a
            // half-configured component creates no wrappers.
            Deserialization();
            
            caculatorEnergy = new DataWrapper(calculatorEnergyTag);
            
            // A value that does not parse leaves the starting total at 0, so the calculation then
            // starts from zero rather than failing.
            double.TryParse(caculatorEnergy.Value, out var currentEnergy);
            
            // The thresholds of plus and minus 1E+15 are wide enough that readings are not clipped
            // in practice.
            var statist = new StatistByEnergy(new SettingsByEnergy
            {
                Tag = currentEnergyTag,
                SamplingTime = SampleTime,
                TimeUnit = TimeUnit,
                HighThreshold = 1E+15,
                LowThreshold = -1E+15,
                dataType = DataType
            }, currentEnergy);
            statist.ValueChanged += UpdateValue;
            statist.Reset += ResetValue;
            statist.Start();
        }

        /// <summary>
        /// Update value of statist event.
        /// </summary>
        private void UpdateValue(object sender, ValueChangedEventArgsbyEnergy e)
        {
            // The value is written as returned by ToString, without applying DecimalPlaces.
            caculatorEnergy.Update(e.NewRecord.Value.ToString());
        }

        /// <summary>
        /// Reset value of statist event.
        /// </summary>
        private void ResetValue(object sender, ResetEventArgsByEnergy e)
        {
            // The current total restarts at zero at each period reset before the history tags are
            // shifted.
            caculatorEnergy.Update("0");
            if (lastEnergyCollection == null || lastEnergyCollection.Count == 0)
                return;

            var max = lastEnergyCollection.Count;
            // The loop walks from the end toward the start so each slot takes its neighbour's
            // value before that neighbour is overwritten. With three tags holding A, B, C, the
            // result is new, A, B, and the oldest value C drops off.
            for (var i = max - 1; i > 0; i--)
            {
                var oldValue = lastEnergyCollection[i - 1].Value;
                lastEnergyCollection[i].Update(oldValue);
            }
            // Slot 0 always receives the total of the period that just closed.
            lastEnergyCollection[0].Update(e.Record.Value.ToString());

        }

        /// <summary>
        /// Deserialzation last energy tag collection string to list.
        /// </summary>
        private void Deserialization()
        {
            if (string.IsNullOrEmpty(LastEnergyTagNameCollection))
                return;

            // The stored format is tag names joined by '|', usually with a leading '|' such as
            // "|T1|T2". That leading separator yields an empty first entry, which is skipped.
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

                // The name is not checked, so an unknown tag still adds a wrapper built from
                // whatever GetTagByName returned.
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
