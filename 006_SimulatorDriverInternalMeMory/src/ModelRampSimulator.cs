/*
 * Turns the rows of a ListView into triangle waves written to driver tags. AddTag puts one tag's
 * settings into the list, either updating its row or appending a new one. RunRamp reads every row
 * back, keeps the rows that parse and resolve to a tag, and starts a one-shot timer. On each tick,
 * every kept tag gets a value that rises linearly from 0 to Amplitude over half its cycle and
 * falls back to 0 over the other half. The tick handler runs on a timer thread and shares the
 * flag, the kept tags and the per-tag start times with RunRamp.
 */
namespace SimulatorDriverInternalMeMory
{
    using QUADANIX;
    using QUADANIX.ToolExtensions.Data;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public class ModelRampSimulator
    {
        /// <summary>
        /// RunRamp sets this and the tick handler reads it. While it is true, the next tick drops
        /// all stored start times, so every ramp begins again at 0.
        /// </summary>
        public bool flag { get; set; }
        /// <summary>
        /// Column 0 holds the tag name, and columns 1 to 3 hold the high level, low level and cycle
        /// time. The first row whose name equals TagName is updated in place and the method
        /// returns; otherwise a new row is appended. An empty setting takes its default: 2 for the
        /// high level, 500 for the low level and 500 for the cycle time.
        /// </summary>
        public void AddTag(ListView listview)
        {
            foreach (ListViewItem item in listview.Items)
            {
                if (item.SubItems[0].Text == this.TagName)
                {
                    if (this.HighLevel != "")
                        item.SubItems[1].Text = this.HighLevel;
                    else
                        item.SubItems[1].Text = "2";
                    if (this.LowLevel != "")
                        item.SubItems[2].Text = this.LowLevel;
                    else
                        item.SubItems[2].Text = "500";
                    if (this.CycleTime != "")
                        item.SubItems[3].Text = this.CycleTime;
                    else
                        item.SubItems[3].Text = "500";
                    return;
                }
            }
            string[] items = new string[6];
            items[0] = this.TagName;
            if (this.HighLevel != "")
                items[1] = this.HighLevel;
            else
                items[1] = "2";
            if (this.LowLevel != "")
                items[2] = this.LowLevel;
            else
                items[2] = "500";
            if (this.CycleTime != "")
                items[3] = this.CycleTime;
            else
                items[3] = "500";
            listview.Items.Add(new ListViewItem(items));
        }
        /// <summary>
        /// Rebuilds the kept tags from the rows and arms the timer. A row is skipped when any of
        /// columns 1 to 3 fails to parse as a double, or when its name does not resolve to a tag.
        /// Column 1 becomes Amplitude and column 3 becomes CycleTime in milliseconds. Any
        /// exception, such as a row with fewer than four sub-items, is swallowed and the timer is
        /// left unstarted.
        /// </summary>
        public void RunRamp(ListView listView, iDriver iDriver)
        {
            try
            {
                flag = true;
                simulationRampTags.Clear();
                foreach (ListViewItem item in listView.Items)
                {
                    string tagname = item.SubItems[0].Text;
                    double Amplitude;
                    bool sAmplitude = Double.TryParse(item.SubItems[1].Text, out Amplitude);
                    double HSG;
                    bool sHSG = Double.TryParse(item.SubItems[2].Text, out HSG);
                    double CycleTime;
                    bool sCycleTime = Double.TryParse(item.SubItems[3].Text, out CycleTime);
                    if (sAmplitude && sHSG && sCycleTime)
                    {
                        DataTool tag = new DataTool(iDriver, tagname);
                        if (tag.IsTag == false)
                        {
                            continue;
                        }
                        else
                        {
                            simulationRampTags.Add(new SimulationRampTag
                            {
                                Amplitude = Amplitude,
                                HSG = HSG,
                                CycleTime = CycleTime,
                                Data = tag,
                                TagName = tagname
                            });
                        }
                    }
                }
                // The timer is one-shot and the handler re-arms it at the end, so the interval
                // runs from the end of one tick's writes and ticks never overlap.
                timerIntervalScanRamp.AutoReset = false;
                // SampleTime that is empty, zero or not a number falls back to a 2000 ms interval.
                int sampleTime;
                if (!int.TryParse(SampleTime, out sampleTime) || sampleTime == 0)
                {
                    timerIntervalScanRamp.Interval = 2000;
                }
                else
                {
                    timerIntervalScanRamp.Interval = sampleTime; ;
                }
                // The handler is taken off before it is added, so a second run still writes each tag
                // once per tick.
                timerIntervalScanRamp.Elapsed -= TimerIntervalScanRamp_Elapsed;
                timerIntervalScanRamp.Elapsed += TimerIntervalScanRamp_Elapsed;
                timerIntervalScanRamp.Start();
            }
            catch
            { }
        }
        /// <summary>
        /// These are scratch values shared by all tags within one tick; they hold only the most
        /// recent tag's result.
        /// </summary>
        private string strResultRamp;
        private double dbResultRamp;
        private double tanAlpha;
        /// <summary>
        /// Holds the start of each tag's current cycle, keyed by the tag object itself. RunRamp
        /// creates new objects, so entries from an earlier run leave only through the Clear that
        /// the flag triggers.
        /// </summary>
        private Dictionary<SimulationRampTag, DateTime> tRampStarts = new Dictionary<SimulationRampTag, DateTime>();
        /// <summary>
        /// The time since a tag's cycle start picks its phase. Example with Amplitude 2 and
        /// CycleTime 500: the slope is 2 / 250 = 0.008 per ms, so at 100 ms the value is 0.8. At
        /// 300 ms the fall has run 50 ms and 200 ms remain, giving 1.6. At 500 ms or later nothing
        /// is written. If a write throws, the empty catch skips the restart and ticks stop.
        /// </summary>
        private void TimerIntervalScanRamp_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                timerIntervalScanRamp.Stop();
                foreach (SimulationRampTag simulationRampTag in simulationRampTags)
                {
                    // flag restarts every ramp; otherwise each tag keeps its own cycle start.
                    if (flag == true)
                    {
                        flag = false;
                        tRampStarts.Clear();
                    }
                    DateTime tStart;
                    // A tag with no entry starts its cycle now, so its first value is at or near
                    // 0.
                    if (!tRampStarts.TryGetValue(simulationRampTag, out tStart))
                    {
                        tStart = DateTime.Now;
                        tRampStarts[simulationRampTag] = tStart;
                    }
                    double elapsed_time_ramp = DateTime.Now.Subtract(tStart).TotalMilliseconds;
                    if (elapsed_time_ramp < simulationRampTag.CycleTime / 2)
                    {
                        tanAlpha = simulationRampTag.Amplitude / (simulationRampTag.CycleTime / 2);
                        dbResultRamp = elapsed_time_ramp * tanAlpha;
                        // Convert.ToString formats the double with the current culture.
                        strResultRamp = Convert.ToString(dbResultRamp);
                        ITag tag = simulationRampTag.Data.Tag;
                        tag.ASynWrite(strResultRamp);
                    }
                    else if ((elapsed_time_ramp >= simulationRampTag.CycleTime / 2) && (elapsed_time_ramp < simulationRampTag.CycleTime))
                    {
                        // Time into the fall, measured from this tag's half cycle.
                        double elapsed_time_ramp2 = elapsed_time_ramp - simulationRampTag.CycleTime / 2;
                        double t1 = (double)(simulationRampTag.CycleTime / 2) - elapsed_time_ramp2;
                        tanAlpha = simulationRampTag.Amplitude / (simulationRampTag.CycleTime / 2);
                        dbResultRamp = t1 * tanAlpha;
                        strResultRamp = Convert.ToString(dbResultRamp);
                        ITag tag = simulationRampTag.Data.Tag;
                        tag.ASynWrite(strResultRamp);
                    }
                    else
                    {
                        // Past a full cycle nothing is written this tick; the next tick
                        // starts a new rise for this tag.
                        tRampStarts.Remove(simulationRampTag);
                    }
                }
                timerIntervalScanRamp.Start();
            }
            catch
            { }
        }
        public System.Timers.Timer timerIntervalScanRamp = new System.Timers.Timer();
        /// <summary>
        /// Only RunRamp fills this list, and each tick iterates over it.
        /// </summary>
        private List<SimulationRampTag> simulationRampTags = new List<SimulationRampTag>();
        public string TagName { get; set; }
        public string HighLevel { get; set; }
        public string LowLevel { get; set; }
        public string CycleTime { get; set; }
        /// <summary>
        /// The timer interval in milliseconds, as text. RunRamp reads it; AddTag never writes it to
        /// the list.
        /// </summary>
        public string SampleTime { get; set; }
    }
}
