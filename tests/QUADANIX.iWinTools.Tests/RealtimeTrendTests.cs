/*
 * Tests iRealtimeTrend in a shown Form. Start writes the tag file, sets the pens through
 * Collection and shows the window. The tests call Pump until curves and points appear, rewrite the
 * tag file, and check the points and the time axis under Wipe and under Scroll. Each test disposes
 * its form at the end.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using QUADANIX.iWinTools.Trend;
using Xunit;
using ZedGraph;
using static QUADANIX.Tests.TestSupport;

namespace QUADANIX.Tests
{
    public class RealtimeTrendTests
    {
        // A shown window with a trend on a new tag file (Plant.A = 1, Plant.B = 2), set as the designer sets it.
        static (iRealtimeTrend trend, string tagFile) Start(UpdateType updateType, uint samples)
        {
            // A later WriteTagFile into the same folder replaces these values while the trend
            // runs.
            string tagFile = WriteTagFile(NewFolder(), "Plant", "A=1", "B=2");
            var trend = new iRealtimeTrend
            {
                Driver = NewDriver(tagFile),
                Collection = "|Plant.A&A&Blue|Plant.B&B&Red|Plant.Gone&Gone&Green|bad entry",
                SampleNumInTrend = samples,
                TimerRate = 100,
                UpdateType = updateType,
                Title = "Trend",
            };
            var form = new Form();
            form.Controls.Add(trend);
            form.Show();
            return (trend, tagFile);
        }

        // Runs the window's messages until the condition holds (the curves exist once the driver has completed).
        static IPointList Points(iRealtimeTrend trend, string label) => trend.GraphPane.CurveList[label].Points;

        /// <summary>
        /// The Y value of a curve's newest point.
        /// </summary>
        static double Last(iRealtimeTrend trend, string label) => Points(trend, label)[Points(trend, label).Count - 1].Y;

        [Fact]
        public void PlotsEachPenAsTheTagFileChangesAndWipesAFullTrend()
        {
            var (trend, tagFile) = Start(UpdateType.Wipe, 30);
            Assert.True(Pump(() => trend.GraphPane.CurveList.Count == 2 && Points(trend, "A").Count > 0, 10000));
            Assert.Equal(new[] { "A", "B" }, trend.GraphPane.CurveList.Select(c => c.Label.Text));
            Assert.Equal("Trend", trend.GraphPane.Title.Text);
            Assert.Equal(1, Last(trend, "A"));

            WriteTagFile(System.IO.Path.GetDirectoryName(tagFile), "Plant", "A=7.5", "B=not a number");
            Assert.True(Pump(() => Last(trend, "A") == 7.5, 5000));
            // A value that is not a number is plotted as a gap, not as zero.
            Assert.Equal(PointPair.Missing, Last(trend, "B"));

            // A full trend is cleared and drawn again from the left, on a time axis that starts at its first sample.
            double sweep = trend.GraphPane.XAxis.Scale.Min;
            Assert.True(Pump(() => Points(trend, "A").Count == 30, 10000));
            Assert.Equal(sweep, trend.GraphPane.XAxis.Scale.Min);
            Assert.True(Pump(() => Points(trend, "A").Count == 1, 2000));
            Assert.True(trend.GraphPane.XAxis.Scale.Min > sweep);
            Assert.Equal(Points(trend, "A")[0].X, trend.GraphPane.XAxis.Scale.Min);
            Assert.Equal(1, Points(trend, "B").Count);
            trend.FindForm().Dispose();
        }

        [Fact]
        public void ScrollKeepsTheNewestSamplesAndMovesTheTimeAxis()
        {
            var (trend, _) = Start(UpdateType.Scroll, 5);
            // With 5 samples, the count stays at 5 as the oldest point is dropped. Both ends of
            // the axis move forward, and Max sits at the newest point.
            Assert.True(Pump(() => Points(trend, "A").Count == 5, 10000));
            double first = Points(trend, "A")[0].X, min = trend.GraphPane.XAxis.Scale.Min;
            Assert.True(Pump(() => Points(trend, "A")[0].X > first, 2000));
            Assert.Equal(5, Points(trend, "A").Count);
            Assert.True(trend.GraphPane.XAxis.Scale.Min > min);
            Assert.Equal(Points(trend, "A")[4].X, trend.GraphPane.XAxis.Scale.Max);
            trend.FindForm().Dispose();
        }
    }
}
