/*
 * Drives Statist and StatistByEnergy by hand through Step at chosen clock times, collecting the
 * Changing, ValueChanged and Reset events into lists and checking the records they carry. Tags
 * come from iDrivers built by Plant from name=value entries, which may carry a third status part,
 * and ASynWrite changes a tag's value between steps. Each step therefore reads the value written
 * just before it. The last theory checks the GetTimeLevel extension against the tariff's
 * boundaries.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using QUADANIX.iEnergyTools.Core;
using QUADANIX.iEnergyTools.Core.Extensions;
using QUADANIX.iEnergyTools.Core.Handler;
using QUADANIX.iEnergyTools.Power.Price.ThreeRate;
using Xunit;
using static QUADANIX.Tests.EnergySupport;

namespace QUADANIX.Tests
{
    /// <summary>The statistics engine's rules, stepped at chosen times; and the tariff's time levels.</summary>
    public class EngineTests
    {
        /// <summary>
        /// Base time for the steps; at 10:00 it lies before the 11:00 gain switch in the first test
        /// and on an hour boundary for the hourly energy test.
        /// </summary>
        static readonly DateTime Monday10 = new DateTime(2024, 5, 13, 10, 0, 0);

        [Fact]
        public void StatistIntegratesByTheTrapezoidRuleTimesTheGainSetWhenChanging()
        {
            ITag power = Plant("Power=10").GetTagByName("Plant.Power");
            // The second constructor argument is the integral the period resumes from, so the
            // first event reports 100 with no area added; the 0 to 100 thresholds admit all three
            // values used here.
            var statist = new Statist(new Settings { Tag = power, TimeUnit = TimeUnit.Day, LowThreshold = 0, HighThreshold = 100 }, 100) { Name = "Pump" };
            var seen = new List<string>();
            var changes = new List<ValueChangedEventArgs>();
            // The gain of each step is set before it, from the time of its sample: 2 before 11:00, 3 after.
            statist.Changing += (sender, e) =>
            {
                seen.Add(e.Value);
                ((Statist)sender).Gain = e.TimeStamp.Hour < 11 ? 2 : 3;
            };
            statist.ValueChanged += (sender, e) => changes.Add(e);

            Step(statist, Monday10);
            power.ASynWrite("20");
            // This step's sample is stamped 10:30, so Changing sets gain 2 for the first half
            // hour; the step at 11:30 gets gain 3 for the hour before it.
            Step(statist, Monday10.AddMinutes(30));
            power.ASynWrite("40");
            Step(statist, Monday10.AddMinutes(90));

            // 100 resumed, + 0.5 h × (10 + 20) / 2 × 2, + 1 h × (20 + 40) / 2 × 3.
            ValueChangedEventArgs last = changes.Last();
            Assert.Equal(new[] { "10", "20", "40" }, seen);
            // Traced: 100, then 100 + 0.5 × 15 × 2 = 115, then 115 + 1 × 30 × 3 = 205.
            Assert.Equal(new[] { 100, 115, 205.0 }, changes.Select(c => Math.Round(c.NewRecord.Integral, 9)));
            Assert.Equal(115, last.OldRecord.Integral, 9);
            // The average ignores the gain: (0.5 h × 15 + 1 h × 30) / 1.5 h = 25.
            Assert.Equal(25, last.NewRecord.Average, 9);
            // The extremes are the raw sampled values, not scaled by the gain.
            Assert.Equal((40.0, 10.0), (last.NewRecord.Maximum, last.NewRecord.Minimum));
            Assert.Equal(("Pump", Monday10.AddMinutes(90)), (last.Name, last.TimeStamp));
            // With a Day unit the period runs from midnight to one tick before the next midnight.
            Assert.Equal((Monday10.Date, Monday10.Date.AddDays(1).AddTicks(-1)), (last.StartTime, last.EndTime));
        }

        [Theory]
        [InlineData("500", "Good")]
        [InlineData("-1", "Good")]
        [InlineData("n/a", "Good")]
        [InlineData("15", "Bad")]
        public void BadPointsAddNoAreaAndNoExtremes(string value, string status)
        {
            // Other is the bad point in every row: 500 and -1 fall outside the 0 to 100
            // thresholds, "n/a" is not a number, and 15 carries a Bad status.
            iDriver driver = Plant("Power=10", $"Other={value}={status}");
            var settings = new Settings { Tag = driver.GetTagByName("Plant.Power"), TimeUnit = TimeUnit.Day, LowThreshold = 0, HighThreshold = 100 };
            // Starting from 0 makes the integral show only the area the steps add.
            var statist = new Statist(settings, 0);
            QUADANIX.iEnergyTools.Core.Record record = null;
            statist.ValueChanged += (sender, e) => record = e.NewRecord;

            Step(statist, Monday10);
            // Swapping the settings' Tag between steps makes the 11:00 step read Other, so Statist
            // is expected to read settings.Tag afresh at each step.
            settings.Tag = driver.GetTagByName("Plant.Other");
            Step(statist, Monday10.AddHours(1));
            settings.Tag = driver.GetTagByName("Plant.Power");
            Step(statist, Monday10.AddHours(2));
            Step(statist, Monday10.AddHours(3));

            // Only the last hour is between two good points.
            Assert.Equal((10.0, 10.0, 10.0, 10.0), (Math.Round(record.Integral, 9), Math.Round(record.Average, 9), record.Maximum, record.Minimum));
        }

        /// <summary>
        /// Each row gives the start of the period holding t0 (10:20:30) and the start of the next;
        /// weeks begin on Sunday, and LifeTime has no next period.
        /// </summary>
        [Theory]
        [InlineData(TimeUnit.Minute, "2024-05-15 10:20:00", "2024-05-15 10:21:00")]
        [InlineData(TimeUnit.QuarterHour, "2024-05-15 10:15:00", "2024-05-15 10:30:00")]
        [InlineData(TimeUnit.HalfHour, "2024-05-15 10:00:00", "2024-05-15 10:30:00")]
        [InlineData(TimeUnit.Hour, "2024-05-15 10:00:00", "2024-05-15 11:00:00")]
        [InlineData(TimeUnit.QuarterDay, "2024-05-15 06:00:00", "2024-05-15 12:00:00")]
        [InlineData(TimeUnit.HalfDay, "2024-05-15 00:00:00", "2024-05-15 12:00:00")]
        [InlineData(TimeUnit.Day, "2024-05-15 00:00:00", "2024-05-16 00:00:00")]
        [InlineData(TimeUnit.Week, "2024-05-12 00:00:00", "2024-05-19 00:00:00")]
        [InlineData(TimeUnit.Month, "2024-05-01 00:00:00", "2024-06-01 00:00:00")]
        [InlineData(TimeUnit.QuarterYear, "2024-04-01 00:00:00", "2024-07-01 00:00:00")]
        [InlineData(TimeUnit.HalfYear, "2024-01-01 00:00:00", "2024-07-01 00:00:00")]
        [InlineData(TimeUnit.Year, "2024-01-01 00:00:00", "2025-01-01 00:00:00")]
        [InlineData(TimeUnit.LifeTime, "0001-01-01 00:00:00", null)]
        public void StatistClosesEachPeriodAndStartsTheNextFromZero(TimeUnit unit, string start, string next)
        {
            var t0 = new DateTime(2024, 5, 15, 10, 20, 30);
            DateTime periodStart = DateTime.Parse(start, CultureInfo.InvariantCulture);
            DateTime? nextStart = next == null ? (DateTime?)null : DateTime.Parse(next, CultureInfo.InvariantCulture);
            // A period ends one tick before the next one starts; LifeTime ends at
            // DateTime.MaxValue.
            DateTime end = nextStart?.AddTicks(-1) ?? DateTime.MaxValue;
            var statist = new Statist(new Settings { Tag = Plant("Power=6").GetTagByName("Plant.Power"), TimeUnit = unit, LowThreshold = 0, HighThreshold = 100 }, 100);
            var resets = new List<ResetEventArgs>();
            var changes = new List<ValueChangedEventArgs>();
            statist.Reset += (sender, e) => resets.Add(e);
            statist.ValueChanged += (sender, e) => changes.Add(e);

            // The last step lands 6 s past the boundary, or 50 years on for LifeTime, which must
            // never reset.
            DateTime last = nextStart?.AddSeconds(6) ?? t0.AddYears(50);
            Step(statist, t0);
            // Stepping at the period's last tick closes it with all of its area before the
            // boundary is crossed.
            if (nextStart != null) Step(statist, end);
            Step(statist, last);

            if (nextStart == null)
            {
                Assert.Empty(resets);
                Assert.Equal((DateTime.MinValue, DateTime.MaxValue), (changes.Last().StartTime, changes.Last().EndTime));
                // A constant 6 adds 6 × hours; there is no reset, so the resumed 100 stays in.
                Assert.Equal(100 + 6 * (last - t0).TotalHours, changes.Last().NewRecord.Integral, 6);
                return;
            }
            ResetEventArgs reset = Assert.Single(resets);
            Assert.Equal((periodStart, end), (reset.StartTime, reset.EndTime));
            // For Hour: 100 + 6 × (10:59:59.9999999 − 10:20:30) ≈ 100 + 6 × 0.658 ≈ 103.95.
            Assert.Equal(100 + 6 * (end - t0).TotalHours, reset.Record.Integral, 6);
            // The new period starts from zero; the interval across the boundary counts in it.
            Assert.Equal((nextStart.Value, nextStart.Value.GetEndWithTimeUnit(unit)), (changes.Last().StartTime, changes.Last().EndTime));
            // 6 × (6 s + 1 tick) / 3600 ≈ 0.01, the area from the last tick of the old period to
            // the last step.
            Assert.Equal(6 * (last - end).TotalHours, changes.Last().NewRecord.Integral, 9);
        }

        [Fact]
        public void StatistByEnergyCountsEachPeriodsRiseOverTheLastGoodReading()
        {
            ITag meter = Plant("Meter=1000").GetTagByName("Plant.Meter");
            // The value resumes from 5, and the 1E+15 high threshold admits any meter reading used
            // here.
            var statist = new StatistByEnergy(new SettingsByEnergy { Tag = meter, TimeUnit = TimeUnit.Hour, LowThreshold = 0, HighThreshold = 1E+15 }, 5);
            var values = new List<double>();
            var resets = new List<ResetEventArgsByEnergy>();
            statist.ValueChanged += (sender, e) => values.Add(e.NewRecord.Value);
            statist.Reset += (sender, e) => resets.Add(e);

            // The reading is written before each step, so each step sees its own reading; "oops"
            // cannot be parsed and is the bad one.
            foreach (var (reading, minutes) in new[] { ("1000", 0), ("1010", 10), ("oops", 20), ("1013", 30), ("1020", 65) })
            {
                meter.ASynWrite(reading);
                Step(statist, Monday10.AddMinutes(minutes));
            }

            // 5 resumed, +10, a bad reading, +3; then the next hour from zero: +7 over the last good reading.
            Assert.Equal(new[] { 5, 15, 15, 18, 7.0 }, values);
            ResetEventArgsByEnergy reset = Assert.Single(resets);
            // The closed period is the 10:00 hour, ending one tick before 11:00, and it keeps the
            // 18 reached by 10:30; 1020 − 1013 = 7 goes to the new hour.
            Assert.Equal((Monday10, Monday10.AddHours(1).AddTicks(-1), 18.0), (reset.StartTime, reset.EndTime, reset.Record.Value));
        }

        /// <summary>
        /// Each boundary is pinned by the last second before it and the first second of it. The
        /// Saturday row has a peak at 10:00, while on the Sunday rows 10:00 and 18:00 are standard,
        /// so Sunday has no peak.
        /// </summary>
        [Theory]
        [InlineData("2024-05-13 03:59:59", TimeLevel.OffPreakHour)]
        [InlineData("2024-05-13 04:00:00", TimeLevel.StandardHour)]
        [InlineData("2024-05-13 09:29:59", TimeLevel.StandardHour)]
        [InlineData("2024-05-13 09:30:00", TimeLevel.PeakHour)]
        [InlineData("2024-05-13 11:29:59", TimeLevel.PeakHour)]
        [InlineData("2024-05-13 11:30:00", TimeLevel.StandardHour)]
        [InlineData("2024-05-13 17:00:00", TimeLevel.PeakHour)]
        [InlineData("2024-05-13 19:59:59", TimeLevel.PeakHour)]
        [InlineData("2024-05-13 20:00:00", TimeLevel.StandardHour)]
        [InlineData("2024-05-13 22:00:00", TimeLevel.OffPreakHour)]
        [InlineData("2024-05-18 10:00:00", TimeLevel.PeakHour)]
        [InlineData("2024-05-19 10:00:00", TimeLevel.StandardHour)]
        [InlineData("2024-05-19 18:00:00", TimeLevel.StandardHour)]
        [InlineData("2024-05-19 23:00:00", TimeLevel.OffPreakHour)]
        public void TariffTimeLevels(string time, TimeLevel level)
        {
            Assert.Equal(level, DateTime.Parse(time, CultureInfo.InvariantCulture).GetTimeLevel());
        }
    }
}
