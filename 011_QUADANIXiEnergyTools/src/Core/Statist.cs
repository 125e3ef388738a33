using System;
using System.Threading;
using QUADANIX.iEnergyTools.Core.Extensions;
using QUADANIX.iEnergyTools.Core.Handler;
using QUADANIX.iEnergyTools.Core.Rules;

namespace QUADANIX.iEnergyTools.Core
{
    /// <summary>
    /// Samples the tag of its settings every SamplingTime ms and keeps the record of the current
    /// TimeUnit period: the good points are integrated by the trapezoid rule (hours) times Gain.
    /// Changing is raised before each step, so a handler can set Gain for it; ValueChanged after
    /// it. When a sample falls past the period's end, Reset gives the closed record and the next
    /// period starts again from zero. The first period resumes from the initial value. Sampling
    /// runs on its own thread, which keeps the statist alive.
    /// </summary>
    public class Statist
    {
        private readonly Settings settings;
        private readonly TagPointCollection pointCollection = new TagPointCollection(2);
        private readonly IRuler ruler = new TrapezoidRuler();
        private Record record;
        private double area;
        private bool hasValue;
        private bool started;
        private DateTime startTime;
        private DateTime endTime;
        private Thread thread;

        public Statist(Settings settings, double initialValue)
        {
            this.settings = settings;
            record = new Record { Integral = initialValue };
        }

        public string Name { get; set; }

        /// <summary>
        /// Factor applied to each step's area before it is added to the integral.
        /// </summary>
        public double Gain { get; set; } = 1;

        public event EventHandler<ChangingEventArgs> Changing;

        public event EventHandler<ValueChangedEventArgs> ValueChanged;

        public event EventHandler<ResetEventArgs> Reset;

        /// <summary>
        /// Starts sampling; a second call does nothing.
        /// </summary>
        public void Start()
        {
            if (thread != null) return;
            thread = StartSampling(() => settings.SamplingTime, Step, "Statist " + Name);
        }

        /// <summary>
        /// Runs step at a fixed rate on a background thread. A step that throws is skipped, so one
        /// failing handler does not stop the sampling.
        /// </summary>
        internal static Thread StartSampling(Func<uint> samplingTime, Action<DateTime> step, string name)
        {
            var sampling = new Thread(() =>
            {
                DateTime next = DateTime.Now;
                while (true)
                {
                    try
                    {
                        step(DateTime.Now);
                    }
                    catch (Exception)
                    {
                    }

                    next = next.AddMilliseconds(samplingTime());
                    TimeSpan wait = next - DateTime.Now;
                    if (wait > TimeSpan.Zero) Thread.Sleep(wait);
                    else next = DateTime.Now;
                }
            }) { IsBackground = true, Name = name };
            sampling.Start();
            return sampling;
        }

        /// <summary>
        /// One sample taken at the given time.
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
                Reset?.Invoke(this, new ResetEventArgs
                {
                    Name = Name,
                    StartTime = startTime,
                    EndTime = endTime,
                    Record = record.Copy()
                });

                // The last point stays in the collection, so the interval across the boundary
                // belongs to the new period.
                record = new Record();
                area = 0;
                hasValue = false;
                ruler.Reset();
                StartPeriod(timeStamp);
            }

            ITag tag = settings.Tag;
            string text = tag?.Value;
            Changing?.Invoke(this, new ChangingEventArgs { Name = Name, TimeStamp = timeStamp, Value = text });

            TagPoint point = TagPoint.Read(tag, text, timeStamp, settings.LowThreshold, settings.HighThreshold);
            Record oldRecord = record.Copy();

            pointCollection.Add(point);
            double stepArea = ruler.Calculate(pointCollection.Get());
            pointCollection.Reset();

            area += stepArea;
            record.Integral += Gain * stepArea;
            if (point.Status)
            {
                record.Maximum = hasValue ? Math.Max(record.Maximum, point.Value) : point.Value;
                record.Minimum = hasValue ? Math.Min(record.Minimum, point.Value) : point.Value;
                hasValue = true;
            }
            // The average is weighted by time; before the first good interval it is the last good
            // value.
            if (ruler.TotalTime > 0) record.Average = area / ruler.TotalTime;
            else if (point.Status) record.Average = point.Value;

            ValueChanged?.Invoke(this, new ValueChangedEventArgs
            {
                Name = Name,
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
