/*
 * Setting Driver subscribes the trend to that driver's ConstructionCompleted event. The handler
 * reads the display settings into GraphPane, builds the pens list and starts the timer. Every Tick
 * then appends one point per pen and sets the time axis window. The pens list, samples and
 * sweepStart carry state from the handler to the ticks. Settings changed after construction
 * completes are not shown until the handler runs again.
 */
using QUADANIX.ToolExtensions.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using ZedGraph;

namespace QUADANIX.iWinTools.Trend
{
    /// <summary>
    /// Real-time trend of driver tags: once the driver's construction completes, every TimerRate ms it samples the tag
    /// of each pen of Collection and plots the values over time, SampleNumInTrend samples wide (drawn by ZedGraph).
    /// </summary>
    public class iRealtimeTrend : ZedGraphControl
    {
        /// <summary>
        /// Kept so the setter can unsubscribe the previous driver, so that driver no longer
        /// rebuilds this trend.
        /// </summary>
        private iDriver driver;
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Pairs each pen's tag with the point list handed to AddCurve for that pen's curve, which
        /// Timer_Tick fills.
        /// </summary>
        private readonly List<KeyValuePair<ITag, PointPairList>> pens = new List<KeyValuePair<ITag, PointPairList>>();
        /// <summary>
        /// XDate time (days) at which the current sweep began; in Wipe mode the time axis starts
        /// here.
        /// </summary>
        private double sweepStart;
        /// <summary>
        /// Samples in the current sweep, capped at SampleNumInTrend; 0 makes the next tick start a
        /// new sweep.
        /// </summary>
        private uint samples;

        public iRealtimeTrend()
        {
            // Subscribed once here, but the timer only starts in Driver_ConstructionCompleted, so
            // nothing ticks before a driver finishes construction.
            timer.Tick += Timer_Tick;
        }

        #region QUADANIX Settings
        [Category("QUADANIX Settings"), Description("Select driver object.")]
        public iDriver Driver
        {
            get => driver;
            set
            {
                // Unsubscribing before replacing keeps one handler per driver, even when the same
                // driver is assigned twice.
                if (driver != null)
                    driver.ConstructionCompleted -= Driver_ConstructionCompleted;
                driver = value;
                if (driver != null)
                    driver.ConstructionCompleted += Driver_ConstructionCompleted;
            }
        }
        /// <summary>
        /// Example: "Task.Level&amp;Level&amp;Red|Task.Temp&amp;Temp&amp;Blue"; the colour goes
        /// through Color.FromName, so it is a colour name.
        /// </summary>
        [Category("QUADANIX Settings"), Description("Pens of the trend, separated by '|', each written as \"tag&label&colour\".")]
        public string Collection { get; set; } = "";
        [Category("QUADANIX Settings"), Description("Number of samples that the trend shows.")]
        public uint SampleNumInTrend { get; set; } = 100;
        /// <summary>
        /// Used twice: truncated as the timer interval, and multiplied by SampleNumInTrend for the
        /// axis width (100 × 1000 ms gives 100 s).
        /// </summary>
        [Category("QUADANIX Settings"), Description("Sampling period in ms.")]
        public double TimerRate { get; set; } = 1000;
        [Category("QUADANIX Settings"), Description("Scroll: the oldest sample leaves the trend. Wipe: a full trend is cleared and drawn again from the left.")]
        public UpdateType UpdateType { get; set; } = UpdateType.Scroll;
        [Category("QUADANIX Settings"), Description("Title of the trend.")]
        public string Title { get; set; } = "";
        [Category("QUADANIX Settings"), Description("Title of the time axis.")]
        public string DateTimeAxisTitle { get; set; } = "";
        [Category("QUADANIX Settings"), Description("Title of the value axis.")]
        public string ValueAxisTitle { get; set; } = "";
        [Category("QUADANIX Settings"), Description("Format of the time labels.")]
        public string FormatDateTime { get; set; } = "HH:mm:ss";
        [Category("QUADANIX Settings"), Description("Format of the value labels.")]
        public string FormatValue { get; set; } = "0.0";
        [Category("QUADANIX Settings"), Description("Show the grid lines.")]
        public bool GridLine { get; set; } = true;
        [Category("QUADANIX Settings"), Description("Background colour of the panel, where its gradient ends.")]
        public Color PanelColor { get; set; } = Color.White;
        [Category("QUADANIX Settings"), Description("Background colour of the panel, where its gradient starts.")]
        public Color PanelColorInitial { get; set; } = Color.White;
        #endregion

        #region Driver Communication
        /// <summary>
        /// Sets the panel up from the settings, makes one curve per pen whose tag the driver knows and starts sampling.
        /// </summary>
        private void Driver_ConstructionCompleted()
        {
            this.SynchronizedInvokeAction(() =>
            {
                GraphPane pane = GraphPane;
                pane.Title.Text = Title;
                pane.XAxis.Title.Text = DateTimeAxisTitle;
                pane.YAxis.Title.Text = ValueAxisTitle;
                pane.XAxis.Type = AxisType.Date;
                pane.XAxis.Scale.Format = FormatDateTime;
                pane.YAxis.Scale.Format = FormatValue;
                pane.XAxis.MajorGrid.IsVisible = GridLine;
                pane.YAxis.MajorGrid.IsVisible = GridLine;
                pane.Fill = new Fill(PanelColorInitial, PanelColor);
                // Clearing the curves, pens and count lets a repeated ConstructionCompleted
                // rebuild the trend without duplicate curves, and samples = 0 starts a fresh
                // sweep.
                pane.CurveList.Clear();
                pens.Clear();
                samples = 0;
                // A null Collection counts as empty; an empty string splits into one empty entry,
                // which the field check drops.
                foreach (string pen in (Collection ?? "").Split('|'))
                {
                    string[] fields = pen.Split('&');
                    // Entries without exactly three fields are skipped (e.g. "Task.Tag&Label"), so
                    // no field may contain '&'.
                    if (fields.Length != 3) continue;
                    ITag tag = driver.GetTagByName(fields[0]);
                    // A tag the driver does not know gets no curve and is skipped without notice.
                    if (tag == null) continue;
                    var points = new PointPairList();
                    pane.AddCurve(fields[1], points, Color.FromName(fields[2]), SymbolType.None);
                    pens.Add(new KeyValuePair<ITag, PointPairList>(tag, points));
                }
                // Example: 250.7 ms gives an interval of 250; zero or a negative rate gives 1 ms.
                timer.Interval = Math.Max(1, (int)TimerRate);
                timer.Start();
            });
        }

        /// <summary>
        /// Adds one sample of every pen (a value that is not a number leaves a gap) and moves the time axis.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            double now = new XDate(DateTime.Now);
            // Window width in days: 100 samples × 1000 ms = 100 s ≈ 0.001157 days.
            double span = TimeSpan.FromMilliseconds(SampleNumInTrend * TimerRate).TotalDays;
            // A new sweep starts on the first tick after a rebuild, or in Wipe mode once the sweep
            // is full; in Scroll mode samples stays at the cap, so this clears only once.
            if (samples == 0 || (UpdateType == UpdateType.Wipe && samples >= SampleNumInTrend))
            {
                foreach (var pen in pens) pen.Value.Clear();
                sweepStart = now;
                samples = 0;
            }
            // Capping keeps samples from growing without bound in Scroll mode.
            if (samples < SampleNumInTrend) samples++;
            foreach (var pen in pens)
            {
                double value;
                // Parsed with the invariant culture, so "12.5" reads as a number but "12,5" does
                // not.
                bool number = double.TryParse(pen.Key.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
                // PointPair.Missing leaves a gap in the line. The loop that follows drops the
                // oldest points, so each list holds at most SampleNumInTrend points.
                pen.Value.Add(now, number ? value : PointPair.Missing);
                while (pen.Value.Count > SampleNumInTrend) pen.Value.RemoveAt(0);
            }
            Scale time = GraphPane.XAxis.Scale;
            // Wipe fixes the window at [sweepStart, sweepStart + span] and the curve grows left to
            // right. Scroll uses [now − span, now], so the newest point sits at the right edge.
            time.Min = UpdateType == UpdateType.Wipe ? sweepStart : now - span;
            time.Max = UpdateType == UpdateType.Wipe ? sweepStart + span : now;
            // AxisChange recomputes the axis layout after the new bounds; Invalidate then repaints
            // the control.
            AxisChange();
            Invalidate();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // The timer is disposed only on the disposing path, so it stops ticking once the
            // control is disposed.
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
