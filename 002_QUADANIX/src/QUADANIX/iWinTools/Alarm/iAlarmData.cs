/*
 * Watches one tracking value through an alarm condition and, on each status change, writes a text
 * report and a content value into two output tags. Setting Driver hooks its ConstructionCompleted
 * event. When that event fires, the output tags are looked up by name, an AlarmTag is built from
 * the Tracking, LowLevel and HighLevel strings, and DataTool readers are created for the values
 * the report quotes. ActionAlarm then runs once for the current status and again on every
 * StatusChanged. ActionAlarm is only called from that handler, so nothing is written before the
 * driver has finished construction.
 */
using QUADANIX.ToolExtensions.Data;
using QUADANIX.ToolExtensions.ExtensionMethods;
using QUADANIX.ToolExtensions.TagCollection;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
namespace QUADANIX.iWinTools.Alarm
{
    /// <summary>
    /// Status values read from the alarm condition's Status; ActionAlarm writes a different Status
    /// line for each of these and writes nothing for any other value.
    /// </summary>
    public enum AlarmStatus
    {
        Normal,
        SetPoint,
        Alarm,
        LowAlarm,
        HighAlarm
    }
    [ToolboxBitmap(typeof(System.Diagnostics.EventLog))]
    public class iAlarmData : Component
    {
        /// <summary>
        /// Output tags resolved by name in Driver_ConstructionCompleted; each write checks for
        /// null, so a null tag just skips its output.
        /// </summary>
        private ITag tagAlarmContent;
        private ITag tagAlarmData;
        /// <summary>
        /// Built anew on each ConstructionCompleted; the StatusChanged handler reads this field,
        /// not a captured local, when it fires.
        /// </summary>
        private AlarmTag alarmTag;
        private DataTool content;
        private DataTool tracking;
        private DataTool highLevel;
        private DataTool lowLevel;
        private DataTool dataWriteOnAlarm;
        private DataTool dataWriteOffAlarm;
        private iDriver driver;

        [CategoryAttribute("QUADANIX Settings"),
        DescriptionAttribute("Select driver object.")]
        public iDriver Driver
        {
            get => driver;
            // Detaches from the previous driver before swapping, so a replaced driver's
            // ConstructionCompleted no longer rebuilds this component; null is allowed on either
            // side.
            set
            {
                if (driver != null)
                {
                    driver.ConstructionCompleted -= Driver_ConstructionCompleted;
                }
                driver = value;
                if (driver != null)
                {
                    driver.ConstructionCompleted += Driver_ConstructionCompleted;
                }
            }
        }
        [CategoryAttribute("QUADANIX Settings"),
        DescriptionAttribute("Select tracking tag Alarm."),
        Editor(typeof(SmartTagEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Tracking { get; set; }
        /// <summary>
        /// Like HighLevel, this is handed unchanged to AlarmParametter and to a DataTool whose
        /// Value appears in the report's Low Level line.
        /// </summary>
        [CategoryAttribute("QUADANIX Settings"),
        DescriptionAttribute("Enter low level of Alarm, the value will be written between 2 quotation marks (\"\")." + "\nIf select from SmartTag editor, the low level will by the value of tag is selected."),
        Editor(typeof(SmartTagEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string LowLevel { get; set; }
        [CategoryAttribute("QUADANIX Settings"),
        DescriptionAttribute("Enter high level of Alarm, the value will be written between 2 quotation marks (\"\")." + "\nIf select from SmartTag editor, the high level will by the value of tag is selected."),
        Editor(typeof(SmartTagEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string HighLevel { get; set; }
        [CategoryAttribute("QUADANIX Settings"),
        DescriptionAttribute("It contains alarm content. Select tag output of Alarm. When the tracking tag has raised alarm, tag output is said to be active."),
        Editor(typeof(SmartTagEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string AlarmContent { get; set; }
        /// <summary>
        /// Read through a DataTool; its current Value is written to the AlarmContent tag on every
        /// handled status, whatever the status is.
        /// </summary>
        [CategoryAttribute("QUADANIX Settings"),
        DescriptionAttribute("This is content to output AlarmContent tag"),
        Editor(typeof(SmartTagEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Content { get; set; }
        [CategoryAttribute("QUADANIX Settings"),
        DescriptionAttribute("It contains alarm data such as 'Datetime', 'Info Tag', 'Status'. When the tracking tag has raised alarm, tag output is said to be active."),
        Editor(typeof(SmartTagEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string AlarmData { get; set; }
        /// <summary>
        /// Only used as the Tag text in the report string.
        /// </summary>
        [CategoryAttribute("QUADANIX Settings"),
        DescriptionAttribute("Alias support for AlarmData")]
        public string Alias { get; set; }

        private System.ComponentModel.IContainer components = null;

        public iAlarmData()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Registers with the container first so that it is disposed along with it.
        /// </summary>
        public iAlarmData(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }
        /// <summary>
        /// Order matters: tags and AlarmTag come first, and if the alarm has no active condition
        /// the method returns before creating readers or subscribing, so ActionAlarm never runs.
        /// </summary>
        public void Driver_ConstructionCompleted()
        {
            tagAlarmData = Driver.GetTagByName(AlarmData);
            tagAlarmContent = Driver.GetTagByName(AlarmContent);
            alarmTag = new AlarmTag(Driver, new AlarmParametter
            {
                Tracking = Tracking,
                LowLevel = LowLevel,
                HighLevel = HighLevel
            });
            if (alarmTag.ActiveCondition == null)
                return;
            tracking = new DataTool(driver, Tracking);
            highLevel = new DataTool(driver, HighLevel);
            lowLevel = new DataTool(driver, LowLevel);
            content = new DataTool(driver, Content);
            // The handler ignores the event arguments and reads the status again from
            // ActiveCondition.
            alarmTag.StatusChanged += (sender, e) => ActionAlarm(alarmTag.ActiveCondition.Status);
            // Writes the outputs once for the current status, so they reflect the state without
            // waiting for the first change.
            ActionAlarm(alarmTag.ActiveCondition.Status);
        }
        private void ActionAlarm(AlarmStatus alarmStatus)
        {
            // Any exception from reading values or writing tags is caught and dropped here, so it
            // never reaches the caller.
            try
            {
                // Each case builds the same report and differs only in its Status text, e.g.
                // HighAlarm yields the lines DataTime, Tag (Alias), Value (tracking), High Level,
                // Low Level, then "Status: High Alarm".
                switch (alarmStatus)
                {
                    case AlarmStatus.Normal:
                        string info = string.Format(" DataTime: {0}\n Tag: {1}\n Value: {2}\n", DateTime.Now, Alias, tracking.Value) +
                            " High Level: " + highLevel.Value + "\n Low Level: " + lowLevel.Value + "\n Status: Normal";
                        if (tagAlarmContent != null)
                            tagAlarmContent.ASynWrite(content.Value);
                        if (tagAlarmData != null)
                            tagAlarmData.ASynWrite(info);
                        break;
                    case AlarmStatus.LowAlarm:
                        string info2 = string.Format(" DataTime: {0}\n Tag: {1}\n Value: {2}\n", DateTime.Now, Alias, tracking.Value) +
                            " High Level: " + highLevel.Value + "\n Low Level: " + lowLevel.Value + "\n Status: Low Alarm";
                        if (tagAlarmContent != null)
                            tagAlarmContent.ASynWrite(content.Value);
                        if (tagAlarmData != null)
                            tagAlarmData.ASynWrite(info2);
                        break;
                    case AlarmStatus.HighAlarm:
                        string info3 = string.Format(" DataTime: {0}\n Tag: {1}\n Value: {2}\n", DateTime.Now, Alias, tracking.Value) +
                            " High Level: " + highLevel.Value + "\n Low Level: " + lowLevel.Value + "\n Status: High Alarm";
                        if (tagAlarmContent != null)
                            tagAlarmContent.ASynWrite(content.Value);
                        if (tagAlarmData != null)
                            tagAlarmData.ASynWrite(info3);
                        break;
                    case AlarmStatus.Alarm:
                        string info4 = string.Format(" DataTime: {0}\n Tag: {1}\n Value: {2}\n", DateTime.Now, Alias, tracking.Value) +
                            " High Level: " + highLevel.Value + "\n Low Level: " + lowLevel.Value + "\n Status: Alarm";
                        if (tagAlarmContent != null)
                            tagAlarmContent.ASynWrite(content.Value);
                        if (tagAlarmData != null)
                            tagAlarmData.ASynWrite(info4);
                        break;
                    // SetPoint reports that the high set point is below the low one rather than an
                    // alarm state.
                    case AlarmStatus.SetPoint:
                        string info5 = string.Format(" DataTime: {0}\n Tag: {1}\n Value: {2}\n", DateTime.Now, Alias, tracking.Value) +
                            " High Level: " + highLevel.Value + "\n Low Level: " + lowLevel.Value + "\n Status: HighSetPoint < LowSetPoint";
                        if (tagAlarmContent != null)
                            tagAlarmContent.ASynWrite(content.Value);
                        if (tagAlarmData != null)
                            tagAlarmData.ASynWrite(info5);
                        break;
                    default:
                        break;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Disposes the inner container only on an explicit Dispose, not on a finalizer path.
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
