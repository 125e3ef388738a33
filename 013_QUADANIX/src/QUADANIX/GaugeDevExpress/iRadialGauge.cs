/*
 * Turns the base class's dial into a bar gauge: the needle is hidden and range slot 3 becomes the
 * bar. Changing an angle or StartOffset pushes it into the base and re-runs Arrange. Each paint
 * first copies MinValue and Value into the bar slot, so the bar always ends at the current value
 * before the base draws.
 */
using System.Drawing;
using DevExpress.XtraGauges.Core.Drawing;

namespace QUADANIX.GaugeDevExpress
{
    /// <summary>
    /// A dial from StartAngle to EndAngle (degrees, clockwise from the right) whose value is a bar filled from
    /// MinValue, StartOffset pixels out from the centre, with the value's number over the centre in LabelColor; the
    /// scale's numbers are in FontColor.
    /// </summary>
    public class iRadialGauge : iGaugeBase
    {
        #region Fields...

        /// <summary>
        /// Range slot reserved for the bar; the other slots stay free for ranges.
        /// </summary>
        private const byte BarSlot = 3;
        /// <summary>
        /// endAngle starts at 0, so the default arc runs from -180 over 180 degrees, matching the
        /// Dial call below.
        /// </summary>
        private float startAngle = -180, endAngle;
        private float startOffset = 40;
        private BrushObject labelColor;

        #endregion

        public iRadialGauge()
        {
            Dial(-180, 180, Color.Empty, Color.Gray, NeedleColorEnum.Gray);
            NeedleColor2 = Color.Transparent;
            Range_Idx = BarSlot;
            RangeColor = Color.DodgerBlue;
            RangeEnabled = true;
            Size = new Size(204, 155);
        }

        #region Parameters...

        public float StartAngle { get => startAngle; set { startAngle = value; SetArc(); } }
        public float EndAngle { get => endAngle; set { endAngle = value; SetArc(); } }
        public float StartOffset { get => startOffset; set { startOffset = value; Arrange(); } }
        public Color FontColor { get => ScaleNumbersColor; set => ScaleNumbersColor = value; }
        public BrushObject LabelColor { get => labelColor; set { labelColor = value; Invalidate(); } }

        #endregion

        #region Methods...

        private void SetArc()
        {
            // The casts truncate: 45.7 becomes 45.
            BaseArcStart = (int)startAngle;
            BaseArcSweep = (int)(endAngle - startAngle);
            Arrange();
        }

        protected override void Arrange()
        {
            // Base layout runs first, so the bar radii and the zeroed needle set here are not
            // overwritten by it.
            base.Arrange();
            RangesInnerRadius[BarSlot] = (int)startOffset;
            // The bar reaches from StartOffset out to where the major ticks begin.
            RangesOuterRadius[BarSlot] = ScaleLinesMajorInnerRadius;
            NeedleRadius = NeedleWidth = 0;
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // Refreshed on every paint because Value may have changed since the last one.
            RangesStartValue[BarSlot] = MinValue;
            RangesEndValue[BarSlot] = Value;
            base.OnPaint(e);
            string text = Value.ToString("0.#");
            using (var font = new Font(Font.FontFamily, Font.Size * 1.6F, FontStyle.Bold))
            using (var brush = new SolidBrush(ColorOf(labelColor).A > 0 ? ColorOf(labelColor) : ForeColor))
            {
                SizeF size = e.Graphics.MeasureString(text, font);
                // Centres the number horizontally and sets it just above the centre point, 2
                // pixels clear of it.
                e.Graphics.DrawString(text, font, brush, Center.X - size.Width / 2, Center.Y - size.Height - 2);
            }
        }

        #endregion
    }
}
