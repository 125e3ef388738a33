/*
 * Drives driver tags with sine waves taken from the rows of a ListView. AddTag writes a tag's
 * amplitude, period and phase into the list. RunSinSimulator records one shared start time, keeps
 * the rows that parse and resolve to a tag, and starts a one-shot timer. Each tick computes
 * Amplitude times the sine of the time since that start, scaled by the tag's cycle time and
 * shifted by its phase. It writes the result to every kept tag, then re-arms the timer.
 */
namespace SimulatorDriverInternalMeMory
{
    using QUADANIX;
    using QUADANIX.ToolExtensions.Data;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public class ModelSineSimulator
    {
        /// <summary>
        /// A start time shared by every tag, reset on each call to RunSinSimulator.
        /// </summary>
        private DateTime t0;
        /// <summary>
        /// Rows use the same layout as the ramp model: the name, then the amplitude, the Time value
        /// (read back later as the cycle time) and the phase. A matching row is updated and the
        /// method returns; otherwise a row is appended. Empty settings default to 2, 500 and 500.
        /// </summary>
        public void AddTag(ListView listView)
        {
            foreach (ListViewItem item in listView.Items)
            {
                if (item.SubItems[0].Text == this.TagName)
                {
                    if (Amplitude != "")
                        item.SubItems[1].Text = this.Amplitude;
                    else
                        item.SubItems[1].Text = "2";
                    if (this.Time != "")
                        item.SubItems[2].Text = this.Time;
                    else
                        item.SubItems[2].Text = "500";
                    if (this.PhaseDeviation != "")
                        item.SubItems[3].Text = this.PhaseDeviation;
                    else
                        item.SubItems[3].Text = "500";
                    return;
                }
            }
            string[] items = new string[6];
            items[0] = this.TagName;
            if (this.Amplitude != "")
                items[1] = this.Amplitude;
            else
                items[1] = "2";
            if (this.Time != "")
                items[2] = this.Time;
            else
                items[2] = "500";
            if (this.PhaseDeviation != "")
                items[3] = this.PhaseDeviation;
            else
                items[3] = "500";
            listView.Items.Add(new ListViewItem(items));
        }

        private string strResult;
        private double dbResult;
        private DateTime t1;
        /// <summary>
        /// A row is kept when its amplitude and cycle time parse. A phase that fails to parse is
        /// left at 0 by TryParse, so the row is still used, with no shift.
        /// </summary>
        public void RunSinSimulator(ListView listView, iDriver iDriver1)
        {
            t0 = new DateTime();
            t0 = DateTime.Now;

            simulationSinTags.Clear();
            foreach (ListViewItem item in listView.Items)
            {
                string tagname = item.SubItems[0].Text;
                double Amplitude;
                bool sAmpliude = double.TryParse(item.SubItems[1].Text, out Amplitude);
                double CycleTime;
                bool sCycleTime = double.TryParse(item.SubItems[2].Text, out CycleTime);
                double PhaseDeviation;
                bool sPhaseDeviation = double.TryParse(item.SubItems[3].Text, out PhaseDeviation);
                if (sAmpliude && sCycleTime)
                {
                    DataTool tag = new DataTool(iDriver1, tagname);
                    if (tag.IsTag == false)
                    {
                        continue;
                    }
                    else
                    {
                        simulationSinTags.Add(new SimulationSinTag
                        {
                            Amplitude = Amplitude,
                            CycleTime = CycleTime,
                            PhaseDeviation = PhaseDeviation,
                            Data = tag,
                            TagName = tagname
                        });
                    }
                }
            }
            timerIntervalScanSin.AutoReset = false;
            // An empty, zero or unparsable SampleTime falls back to the default interval.
            int sampleTime;
            if (!int.TryParse(SampleTime, out sampleTime) || sampleTime == 0)
            {
                timerIntervalScanSin.Interval = 2000;
            }
            else
            {
                timerIntervalScanSin.Interval = sampleTime; ;
            }
            // Taken off before it is added, as in the ramp model.
            timerIntervalScanSin.Elapsed -= TimerIntervalScanSin_Elapsed;
            timerIntervalScanSin.Elapsed += TimerIntervalScanSin_Elapsed;
            timerIntervalScanSin.Start();
        }
        private void TimerIntervalScanSin_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // This handler has no catch, so if a write throws, the restart at the end is not
            // reached.
            timerIntervalScanSin.Stop();
            t1 = new DateTime();
            t1 = DateTime.Now;
            double elapsed_time_sin = t1.Subtract(t0).TotalMilliseconds;
            foreach (SimulationSinTag simulationSinTag in simulationSinTags)
            {
                // t is the elapsed time in ms, the same unit as CycleTime.
                double t = elapsed_time_sin;
                // 6.28 approximates 2π, so the argument advances about one turn every CycleTime
                // ms, and the phase is added in radians. Example: Amplitude 2, CycleTime 500,
                // phase 0 and t 125 give 2 · sin(1.57) ≈ 2.
                dbResult = simulationSinTag.Amplitude * Math.Sin(((6.28) / simulationSinTag.CycleTime) * t + simulationSinTag.PhaseDeviation);
                strResult = Convert.ToString(dbResult);
                ITag tag = simulationSinTag.Data.Tag;
                tag.ASynWrite(strResult);
            }
            timerIntervalScanSin.Start();
        }
        /// <summary>
        /// Each call to RunSinSimulator rebuilds this list, and every tick reads it.
        /// </summary>
        private List<SimulationSinTag> simulationSinTags = new List<SimulationSinTag>();
        public System.Timers.Timer timerIntervalScanSin = new System.Timers.Timer();
        public string TagName { get; set; }
        public string Amplitude { get; set; }
        public string PhaseDeviation { get; set; }
        public string Time { get; set; }
        public string SampleTime { get; set; }
    }
}
