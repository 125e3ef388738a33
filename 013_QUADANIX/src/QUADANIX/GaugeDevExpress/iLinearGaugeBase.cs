/*
 * Draws a straight gauge entirely in its own OnPaint, reading the base class's value, range and
 * scale properties as data. Positions are worked out as a distance along the scale and a distance
 * across it, and At maps those to pixels, so one paint routine serves both orientations. Arrange
 * is overridden to do nothing, so all layout comes from the control's size at paint time.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.XtraGauges.Core.Model;

namespace QUADANIX.GaugeDevExpress
{
    /// <summary>
    /// A straight scale, left to right or bottom to top by Orientation: a bar of BarColor filled from MinValue to the
    /// value, the ranges beside it, then the ticks and numbers of the scale the base class sets.
    /// </summary>
    public abstract class iLinearGaugeBase : iGaugeBase
    {
        #region Fields...

        /// <summary>
        /// Margin at each end of the scale: at width 216 the horizontal scale is 216 - 32 = 184
        /// pixels long.
        /// </summary>
        private const float Pad = 16;
        private ScaleOrientation orientation = ScaleOrientation.Horizontal;
        private Color barColor = Color.SteelBlue;

        #endregion

        #region Parameters...

        public ScaleOrientation Orientation { get => orientation; set { orientation = value; Invalidate(); } }

        protected Color BarColor { get => barColor; set { barColor = value; Invalidate(); } }

        #endregion

        #region Methods...

        /// <summary>
        /// Does nothing, so no dial layout runs for this gauge.
        /// </summary>
        protected override void Arrange()
        {
        }

        private bool Vertical => orientation == ScaleOrientation.Vertical;
        private float Length => (Vertical ? Height : Width) - 2 * Pad;

        /// <summary>How far along the scale a value lies, held to MinValue..MaxValue.</summary>
        private float Along(float of)
        {
            if (MaxValue == MinValue) return 0;
            // Example: MinValue 0, MaxValue 100, value 25 on a 184-pixel scale gives 46; values
            // beyond either end stick to that end.
            return Length * Math.Min(1, Math.Max(0, (of - MinValue) / (MaxValue - MinValue)));
        }

        /// <summary>The point so far along the scale and so far across it.</summary>
        private PointF At(float along, float across) =>
            Vertical ? new PointF(across, Height - Pad - along) : new PointF(Pad + along, across);

        private RectangleF Box(float along1, float along2, float across1, float across2)
        {
            // On a vertical scale the corners come out flipped, so they are sorted into left/top
            // and right/bottom before FromLTRB.
            PointF a = At(along1, across1), b = At(along2, across2);
            return RectangleF.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
        }

        private void Fill(Graphics g, Color color, RectangleF box)
        {
            using (var brush = new SolidBrush(color))
                g.FillRectangle(brush, box);
        }

        private void Tick(Graphics g, float of, float from, float to, Color color)
        {
            using (var pen = new Pen(color))
                g.DrawLine(pen, At(Along(of), from), At(Along(of), to));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // The bar fills 20% to 40% of the breadth: at height 115 that is 23 to 46 pixels.
            float breadth = Vertical ? Width : Height, barFrom = breadth * 0.2F, barTo = breadth * 0.4F;

            Fill(g, Color.Gainsboro, Box(0, Length, barFrom, barTo));
            Fill(g, barColor, Box(0, Along(Value), barFrom, barTo));
            // Only range slots 0 to 2 are drawn, as a strip 2 to 6 pixels past the bar.
            for (int i = 0; i < 3; i++)
                if (RangesEnabled[i])
                    Fill(g, RangesColor[i], Box(Along(RangesStartValue[i]), Along(RangesEndValue[i]), barTo + 2, barTo + 6));

            float step = ScaleLinesMajorStepValue, span = MaxValue - MinValue;
            // A zero or negative step or span would never end the loop below, so no ticks are
            // drawn then.
            if (step <= 0 || span <= 0) return;
            // The small tolerance keeps the last major line at MaxValue despite float rounding:
            // 0..100 in steps of 20 draws 6 majors.
            for (int line = 0; line * step <= span * 1.0001F; line++)
            {
                float major = MinValue + line * step;
                Tick(g, major, barTo + 8, barTo + 18, ScaleLinesMajorColor);
                for (int minor = 1; minor <= ScaleLinesMinorNumOf; minor++)
                {
                    // Minors split each step evenly: step 20 with 3 minors puts ticks at +5, +10
                    // and +15; any at or past MaxValue are skipped.
                    float of = major + minor * step / (ScaleLinesMinorNumOf + 1);
                    if (of < MaxValue) Tick(g, of, barTo + 8, barTo + 13, ScaleLinesMinorColor);
                }
                string text = major.ToString(ScaleNumbersFormat);
                SizeF size = g.MeasureString(text, Font);
                // Numbers sit 20 pixels past the bar, centred along a horizontal scale and centred
                // beside a vertical one.
                PointF at = At(Along(major), barTo + 20);
                using (var brush = new SolidBrush(ScaleNumbersColor))
                    g.DrawString(text, Font, brush, Vertical ? at.X : at.X - size.Width / 2, Vertical ? at.Y - size.Height / 2 : at.Y);
            }
        }

        #endregion
    }
}
