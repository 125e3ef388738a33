/*
 * Checks the AGauge control and its nine shaped subclasses. A gauge bound to a driver and a tag
 * must take that tag's value and follow only that tag. The single-value range and caption
 * properties must act on the array slot chosen by Range_Idx and Cap_Idx. The needle angle must
 * scale the value onto the arc, and the needle must be drawn there.
 */
using System;
using System.Drawing;
using System.Threading;
using QUADANIX.AgaugeTools;
using Xunit;
using static QUADANIX.Tests.TestSupport;

namespace QUADANIX.Tests
{
    public class AgaugeTests
    {
        [Theory]
        [InlineData(typeof(iAgauge180Degree))]
        [InlineData(typeof(iAGauge360Drgree))]
        [InlineData(typeof(iAgauge90Degree))]
        [InlineData(typeof(iAgaugeBig360Degree))]
        [InlineData(typeof(iAgaugeCircle))]
        [InlineData(typeof(iAGaugeLeft90Degree))]
        [InlineData(typeof(iAgaugeRight90Degree))]
        [InlineData(typeof(iAgaugeSmall360Degree))]
        [InlineData(typeof(iAgaugeRacing))]
        public void GaugeTakesItsTagsValueWhenTheDriverIsBuiltAndOnEveryChange(Type type)
        {
            var gauge = (AGauge)Activator.CreateInstance(type);
            // No message loop runs here: without a synchronisation context (xunit's, or the one the gauge installed)
            // the driver raises ConstructionCompleted WaitingTime ms after it was set up, once the gauge is bound.
            SynchronizationContext.SetSynchronizationContext(null);
            var driver = NewDriver(WriteTagFile(NewFolder(), "Plant", "Level=12.5", "Other=99"));
            // The test holds the gauge as AGauge, so Driver and TagName are set by reflection on
            // its concrete type.
            type.GetProperty("Driver").SetValue(gauge, driver);
            type.GetProperty("TagName").SetValue(gauge, "Plant.Level");
            Assert.True(WaitUntil(() => gauge.Value == 12.5F, 5000));
            // A later write to the bound tag must reach the gauge, not only the value read at
            // binding.
            driver.GetTagByName("Plant.Level").ASynWrite("-3");
            Assert.True(WaitUntil(() => gauge.Value == -3F, 5000));
            // A write to another tag of the same driver must leave the gauge alone; the sleep
            // gives a wrong update time to show up.
            driver.GetTagByName("Plant.Other").ASynWrite("1");
            Thread.Sleep(300);
            Assert.Equal(-3F, gauge.Value);
        }

        [Fact]
        public void SingleRangeAndCaptionPropertiesReadAndWriteTheSlotOfTheirIndex()
        {
            // Range_Idx 2 and Cap_Idx 1 pick the slots that the single properties below write.
            var gauge = new AGauge { Range_Idx = 2, Cap_Idx = 1 };
            gauge.RangeColor = Color.Red;
            gauge.RangeEnabled = true;
            gauge.RangeStartValue = 10F;
            gauge.RangeEndValue = 20F;
            gauge.RangeInnerRadius = 5;
            gauge.RangeOuterRadius = 9;
            gauge.CapText = "Speed";
            gauge.CapPosition = new Point(3, 4);
            Assert.Equal(Color.Red, gauge.RangesColor[2]);
            // The array has five slots, and only slot 2 is enabled by RangeEnabled.
            Assert.Equal(new[] { false, false, true, false, false }, gauge.RangesEnabled);
            Assert.Equal(10F, gauge.RangesStartValue[2]);
            Assert.Equal(20F, gauge.RangesEndValue[2]);
            Assert.Equal(5, gauge.RangesInnerRadius[2]);
            Assert.Equal(9, gauge.RangesOuterRadius[2]);
            Assert.Equal(new[] { "", "Speed", "", "", "" }, gauge.CapsText);
            Assert.Equal(new Point(3, 4), gauge.CapsPosition[1]);

            // The designer sets the whole arrays after the single values; then the single values read the new slots.
            gauge.RangesStartValue = new[] { 0F, 1F, 2F, 3F, 4F };
            gauge.CapsText = new[] { "a", "b", "c", "d", "e" };
            Assert.Equal(2F, gauge.RangeStartValue);
            Assert.Equal("b", gauge.CapText);
            gauge.Range_Idx = 4;
            gauge.Cap_Idx = 3;
            Assert.Equal(4F, gauge.RangeStartValue);
            Assert.Equal("d", gauge.CapText);
        }

        /// <summary>
        /// The angle is BaseArcStart plus BaseArcSweep times the value's share of MinValue to
        /// MaxValue, with the value held to that range. For example, 25 of 0 to 100 on 180/90 gives
        /// 180 + 0.25 × 90 = 202.5, and 150 of -100 to 400 is halfway, so 135 + 135 = 270. Values
        /// of 150 and -20 lie outside 0 to 100, so they stop at 270 and 180.
        /// </summary>
        [Theory]
        [InlineData(180, 90, 0F, 100F, 0F, 180F)]
        [InlineData(180, 90, 0F, 100F, 100F, 270F)]
        [InlineData(180, 90, 0F, 100F, 25F, 202.5F)]
        [InlineData(0, -90, 0F, 100F, 0F, 0F)]
        [InlineData(0, -90, 0F, 100F, 100F, -90F)]
        [InlineData(0, -90, 0F, 100F, 25F, -22.5F)]
        [InlineData(135, 270, -100F, 400F, 150F, 270F)]
        [InlineData(180, 90, 0F, 100F, 150F, 270F)]
        [InlineData(180, 90, 0F, 100F, -20F, 180F)]
        public void NeedleStandsAtTheAngleItsValueGivesHeldToTheScale(int start, int sweep, float min, float max, float value, float angle)
        {
            var gauge = new AGauge
            {
                Size = new Size(200, 200), Center = new Point(100, 100), BaseArcStart = start, BaseArcSweep = sweep,
                MinValue = min, MaxValue = max, Value = value,
                NeedleRadius = 90, NeedleWidth = 6, NeedleColor1 = AGauge.NeedleColorEnum.Red, NeedleColor2 = Color.Red,
            };
            Assert.Equal(angle, gauge.AngleOf(gauge.Value), 3);

            // The needle is drawn there: 30 pixels out from Center along that angle lies inside it.
            using (var bitmap = new Bitmap(200, 200))
            {
                gauge.DrawToBitmap(bitmap, new Rectangle(0, 0, 200, 200));
                double radians = angle * Math.PI / 180;
                // Screen y grows downward, so a positive angle turns clockwise from the right.
                Color pixel = bitmap.GetPixel(100 + (int)Math.Round(30 * Math.Cos(radians)), 100 + (int)Math.Round(30 * Math.Sin(radians)));
                // A strongly red pixel shows that the red needle covers that point.
                Assert.True(pixel.R > 200 && pixel.G < 80 && pixel.B < 80, pixel.ToString());
            }
        }
    }
}
