using QUADANIX.ToolExtensions.Data;
using System;
using System.Globalization;

namespace QUADANIX.iWinTools.Alarm
{
    /// <summary>
    /// The condition an AlarmTag is in now.
    /// </summary>
    public class AlarmCondition
    {
        public AlarmStatus Status { get; internal set; }
    }

    /// <summary>
    /// Judges the tracking value against the low and high levels, again whenever one of their tags changes:
    /// SetPoint when the high level is below the low level, Alarm when the value or a level is not a number,
    /// LowAlarm below the low level, HighAlarm above the high level, else Normal (a value equal to a level is
    /// Normal).
    /// </summary>
    public class AlarmTag
    {
        private readonly DataTool tracking;
        private readonly DataTool lowLevel;
        private readonly DataTool highLevel;
        private readonly object sync = new object();

        public AlarmTag(iDriver driver, AlarmParametter parametter)
        {
            tracking = new DataTool(driver, parametter.Tracking);
            lowLevel = new DataTool(driver, parametter.LowLevel);
            highLevel = new DataTool(driver, parametter.HighLevel);
            // A tracking text that is neither a known tag nor a quoted value gives nothing to watch.
            if (tracking.Value == null)
                return;
            ActiveCondition = new AlarmCondition { Status = Evaluate() };
            foreach (DataTool data in new[] { tracking, lowLevel, highLevel })
            {
                if (data.IsTag)
                    data.Tag.TagValueChanged += (sender, e) => Update();
            }
        }

        /// <summary>
        /// Null when the tracking text names nothing.
        /// </summary>
        public AlarmCondition ActiveCondition { get; }

        /// <summary>
        /// Raised after ActiveCondition.Status has changed.
        /// </summary>
        public event EventHandler StatusChanged;

        private void Update()
        {
            lock (sync)
            {
                AlarmStatus status = Evaluate();
                if (status == ActiveCondition.Status)
                    return;
                ActiveCondition.Status = status;
                StatusChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private AlarmStatus Evaluate()
        {
            double value, low, high;
            bool hasLevels = TryRead(lowLevel, out low) & TryRead(highLevel, out high);
            if (hasLevels && high < low)
                return AlarmStatus.SetPoint;
            if (!hasLevels || !TryRead(tracking, out value))
                return AlarmStatus.Alarm;
            if (value < low)
                return AlarmStatus.LowAlarm;
            if (value > high)
                return AlarmStatus.HighAlarm;
            return AlarmStatus.Normal;
        }

        private static bool TryRead(DataTool data, out double number)
        {
            return double.TryParse(data.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        }
    }
}
