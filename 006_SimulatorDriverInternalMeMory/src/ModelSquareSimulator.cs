/*
 * Drives driver tags with square waves taken from the rows of a ListView. AddTag writes a tag's
 * two levels and two durations into the list. RunSquare keeps the rows that parse and resolve to a
 * tag, then starts a one-shot timer with a fixed one-second interval. Each tick writes Amplitude
 * during a tag's on time, then HSG during its off time, then restarts the period. The tick handler
 * shares the flag, the kept tags and the per-tag start times with RunSquare.
 */
namespace SimulatorDriverInternalMeMory
{
    using QUADANIX;
    using QUADANIX.ToolExtensions.Data;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public class ModelSquareSimulator
    {
        /// <summary>
        /// RunSquare sets this. While it is true, the next tick drops all stored start times, so
        /// every tag begins a new on phase.
        /// </summary>
        public bool flag = false;
        /// <summary>
        /// Holds the start of each tag's current period, keyed by the tag object itself. Entries
        /// from an earlier run leave only through the Clear that the flag triggers.
        /// </summary>
        private Dictionary<SimulationSquareTag, DateTime> tSquareStarts = new Dictionary<SimulationSquareTag, DateTime>();
        /// <summary>
        /// Column 0 holds the name, and columns 1 to 4 hold the high level, low level, TON and
        /// TOFF. A matching row is updated and the method returns; otherwise a row is appended.
        /// Empty settings default to 2, 500, 500 and 500.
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
                    if (this.TON != "")
                        item.SubItems[3].Text = this.TON;
                    else
                        item.SubItems[3].Text = "500";
                    if (this.TOFF != "")
                        item.SubItems[4].Text = this.TOFF;
                    else
                        item.SubItems[4].Text = "500";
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
            if (this.TON != "")
                items[3] = this.TON;
            else
                items[3] = "500";
            if (this.TOFF != "")
                items[4] = this.TOFF;
            else
                items[4] = "500";
            listview.Items.Add(new ListViewItem(items));
        }
        /// <summary>
        /// A row is kept only when all four of columns 1 to 4 parse and its name resolves to a tag.
        /// Column 1 becomes Amplitude (the on value), column 2 becomes HSG (the off value), and
        /// columns 3 and 4 become TON and TOFF in milliseconds. Any exception is swallowed and the
        /// timer is left unstarted.
        /// </summary>
        public void RunSquare(ListView listView, iDriver iDriver)
        {
            try
            {
                flag = true;
                simulationSquareTags.Clear();
                foreach (ListViewItem item in listView.Items)
                {
                    string tagname = item.SubItems[0].Text;
                    double Amplitude;
                    bool sAmplitude = Double.TryParse(item.SubItems[1].Text, out Amplitude);
                    double HSG;
                    bool sHSG = Double.TryParse(item.SubItems[2].Text, out HSG);
                    double TON;
                    bool sTON = Double.TryParse(item.SubItems[3].Text, out TON);
                    double TOFF;
                    bool sTOFF = Double.TryParse(item.SubItems[4].Text, out TOFF);
                    if (sAmplitude && sHSG && sTON && sTOFF)
                    {
                        DataTool tag = new DataTool(iDriver, tagname);
                        if (tag.IsTag == false)
                        {
                            continue;
                        }
                        else
                        {
                            simulationSquareTags.Add(new SimulationSquareTag
                            {
                                Amplitude = Amplitude,
                                HSG = HSG,
                                TON = TON,
                                TOFF = TOFF,
                                Data = tag,
                                TagName = tagname
                            });
                        }
                    }
                }
                timerIntervalScanSquare.AutoReset = false;
                // There is no sample-time setting here, so each phase is sampled about once a
                // second. Example with TON 3000 and TOFF 2000: ticks at about 0, 1 and 2 s write
                // Amplitude; ticks at 3 and 4 s write HSG; the tick at 5 s writes nothing; the
                // tick at 6 s starts a new period.
                timerIntervalScanSquare.Interval = 1000;
                // The handler is taken off before it is added, so repeated runs still write each
                // tag once per tick.
                timerIntervalScanSquare.Elapsed -= TimerIntervalScanSquare_Elapsed;
                timerIntervalScanSquare.Elapsed += TimerIntervalScanSquare_Elapsed;
                timerIntervalScanSquare.Start();
            }
            catch
            { }
        }
        /// <summary>
        /// For each tag, the time since its period start picks which value to write. If a write
        /// throws, the empty catch skips the restart at the end and ticks stop.
        /// </summary>
        private void TimerIntervalScanSquare_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                timerIntervalScanSquare.Stop();
                foreach (SimulationSquareTag simulationSquareTag in simulationSquareTags)
                {
                    // flag restarts every square wave; otherwise each tag keeps its own cycle start.
                    if (flag == true)
                    {
                        flag = false;
                        tSquareStarts.Clear();
                    }
                    DateTime tSquare;
                    // A tag with no entry starts its on phase now.
                    if (!tSquareStarts.TryGetValue(simulationSquareTag, out tSquare))
                    {
                        tSquare = DateTime.Now;
                        tSquareStarts[simulationSquareTag] = tSquare;
                    }
                    double elapsed_time_square = DateTime.Now.Subtract(tSquare).TotalMilliseconds;
                    if (elapsed_time_square < simulationSquareTag.TON)
                    {
                        ITag tag = simulationSquareTag.Data.Tag;
                        // The double is written as text formatted with the current culture.
                        tag.ASynWrite(simulationSquareTag.Amplitude.ToString());
                    }
                    else if (elapsed_time_square >= simulationSquareTag.TON && elapsed_time_square < (simulationSquareTag.TON + simulationSquareTag.TOFF))
                    {
                        ITag tag = simulationSquareTag.Data.Tag;
                        tag.ASynWrite(simulationSquareTag.HSG.ToString());
                    }
                    else
                    {
                        // After a full period nothing is written this tick and the next tick
                        // restarts this tag's on phase.
                        tSquareStarts.Remove(simulationSquareTag);
                    }
                }
                timerIntervalScanSquare.Start();
            }
            catch
            { }
        }
        public System.Timers.Timer timerIntervalScanSquare = new System.Timers.Timer();
        /// <summary>
        /// Only RunSquare fills this list, and each tick iterates over it.
        /// </summary>
        private List<SimulationSquareTag> simulationSquareTags = new List<SimulationSquareTag>();
        public string TagName { get; set; }
        public string HighLevel { get; set; }
        public string LowLevel { get; set; }
        public string TON { get; set; }
        public string TOFF { get; set; }
    }
}
