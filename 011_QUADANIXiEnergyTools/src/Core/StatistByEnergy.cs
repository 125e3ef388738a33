using System;
using System.Threading;
using QUADANIX.iEnergyTools.Core.Extensions;
using QUADANIX.iEnergyTools.Core.Handler;

namespace QUADANIX.iEnergyTools.Core
{
    /// <summary>
    /// Samples a meter's cumulative energy tag every SamplingTime ms and keeps the energy of the
    /// current TimeUnit period: each good reading adds its rise over the last good reading. When a
    /// sample falls past the period's end, Reset gives the closed record and the next period starts
    /// again from zero. The first period resumes from the initial value. Sampling runs on its own
    /// thread, which keeps the statist alive.
    /// </summary>
    public class StatistByEnergy
    {
        private readonly SettingsByEnergy settings;
        private RecordByEnergy record;
        private TagPoint lastPoint;
        private bool started;
        private DateTime startTime;
        private DateTime endTime;
        private Thread thread;

        public StatistByEnergy(SettingsByEnergy settings, double initialValue)
        {
            this.settings = settings;
            record = new RecordByEnergy { Value = initialValue };
        }

        public event EventHandler<ValueChangedEventArgsbyEnergy> ValueChanged;

        public event EventHandler<ResetEventArgsByEnergy> Reset;

        /// <summary>
        /// Starts sampling; a second call does nothing.
        /// </summary>
        public void Start()
        {
            if (thread != null) return;
            thread = Statist.StartSampling(() => settings.SamplingTime, Step, "StatistByEnergy");
        }

        /// <summary>
        /// One sample taken at the given time. The reading is a floating point number
        /// (DataType.Float, the only type).
        /// </summary>
        private void Step(DateTime timeStamp)
        {
            if (!started)
            {
                started = true;
                StartPeriod(timeStamp);
            }
            else if (timeStamp > endTime)
            {
                Reset?.Invoke(this, new ResetEventArgsByEnergy
                {
                    StartTime = startTime,
                    EndTime = endTime,
                    Record = record.Copy()
                });

                // The rise from the last reading of the closed period counts in the new one.
                record = new RecordByEnergy();
                StartPeriod(timeStamp);
            }

            ITag tag = settings.Tag;
            TagPoint point = TagPoint.Read(tag, tag?.Value, timeStamp, settings.LowThreshold, settings.HighThreshold);
            RecordByEnergy oldRecord = record.Copy();
            if (point.Status)
            {
                if (lastPoint != null) record.Value += point.Value - lastPoint.Value;
                lastPoint = point;
            }

            ValueChanged?.Invoke(this, new ValueChangedEventArgsbyEnergy
            {
                TimeStamp = timeStamp,
                StartTime = startTime,
                EndTime = endTime,
                OldRecord = oldRecord,
                NewRecord = record.Copy()
            });
        }

        private void StartPeriod(DateTime timeStamp)
        {
            startTime = timeStamp.GetStartWithTimeUnit(settings.TimeUnit);
            endTime = timeStamp.GetEndWithTimeUnit(settings.TimeUnit);
        }
    }
}
