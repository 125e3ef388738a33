namespace SimulatorDriverInternalMeMory
{
    using QUADANIX;
    using QUADANIX.ToolExtensions.Data;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public class ModelRampSimulator
    {
        public bool flag { get; set; }
        /// <summary>
        /// Updates the row whose first column equals TagName, else appends one; empty fields get
        /// defaults "2", "500", "500".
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
        /// Rebuilds the tag list from the rows and starts the scan timer; rows that fail to parse
        /// or name no tag are skipped.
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
                timerIntervalScanRamp.AutoReset = false;
                // Convert.ToInt16 on SampleTime throws for null, non-numeric or out-of-range text;
                // the empty catch below then leaves the timer unstarted with no error shown.
                if (Convert.ToInt16(SampleTime) == 0)
                {
                    timerIntervalScanRamp.Interval = 2000;
                }
                else
                {
                    timerIntervalScanRamp.Interval = (double)Convert.ToInt16(SampleTime); ;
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
        private string strResultRamp;
        private double dbResultRamp;
        private DateTime tRamp;
        private DateTime tRamp1;
        private bool flagCanhXuong;
        private double tanAlpha;
        /// <summary>
        /// Elapsed handler; it stops the timer at entry and restarts it at the end, so ticks never
        /// overlap and the period is the interval plus the work time.
        /// </summary>
        private void TimerIntervalScanRamp_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                timerIntervalScanRamp.Stop();
                foreach (SimulationRampTag simulationRampTag in simulationRampTags)
                {
                    // tRamp and flag are shared by every tag, so all ramps run on the one clock
                    // started by the first tag in a cycle.
                    if (flag == true)
                    {
                        tRamp = DateTime.Now;
                        flag = false;
                    }
                    // Milliseconds since the current cycle began; it is compared directly with
                    // CycleTime, so CycleTime is in milliseconds.
                    double elapsed_time_ramp = DateTime.Now.Subtract(tRamp).TotalMilliseconds;
                    if (elapsed_time_ramp < simulationRampTag.CycleTime / 2)
                    {
                        // Rising slope reaches Amplitude at half a cycle: Amplitude 10, CycleTime
                        // 1000 gives 0.02 per ms, so 250 ms writes 5.
                        tanAlpha = simulationRampTag.Amplitude / (simulationRampTag.CycleTime / 2);
                        dbResultRamp = elapsed_time_ramp * tanAlpha;
                        strResultRamp = Convert.ToString(dbResultRamp);
                        ITag tag = simulationRampTag.Data.Tag;
                        tag.ASynWrite(strResultRamp);
                        flagCanhXuong = true;
                    }
                    else if ((elapsed_time_ramp >= simulationRampTag.CycleTime / 2) && (elapsed_time_ramp < simulationRampTag.CycleTime))
                    {
                        // flagCanhXuong marks the first tick after the rise, so tRamp1 is taken
                        // once at the start of the fall.
                        if (flagCanhXuong == true)
                        {
                            flagCanhXuong = false;
                            tRamp1 = DateTime.Now;
                        }
                        // TimeOfDay subtraction turns negative if midnight falls between tRamp1
                        // and now.
                        double elapsed_time_ramp2 = (DateTime.Now.TimeOfDay - tRamp1.TimeOfDay).TotalMilliseconds;
                        // Falling side counts down from half a cycle: 100 ms into the fall with
                        // CycleTime 1000 gives 400 * 0.02 = 8.
                        double t1 = (double)(simulationRampTag.CycleTime / 2) - elapsed_time_ramp2;
                        tanAlpha = simulationRampTag.Amplitude / (simulationRampTag.CycleTime / 2);
                        dbResultRamp = t1 * tanAlpha;
                        strResultRamp = Convert.ToString(dbResultRamp);
                        ITag tag = simulationRampTag.Data.Tag;
                        tag.ASynWrite(strResultRamp);
                    }
                    else
                    {
                        // Past a full cycle nothing is written this tick; the next tag or tick
                        // resets tRamp and starts a new rise.
                        flag = true;
                    }
                }
                timerIntervalScanRamp.Start();
            }
            catch
            { }
        }
        public System.Timers.Timer timerIntervalScanRamp = new System.Timers.Timer();
        private List<SimulationRampTag> simulationRampTags = new List<SimulationRampTag>();
        public string TagName { get; set; }
        public string HighLevel { get; set; }
        public string LowLevel { get; set; }
        public string CycleTime { get; set; }
        public string SampleTime { get; set; }
    }
}
