/*
 * Shows a temperature tag and a humidity tag as two concentric arcs with their numbers in the
 * middle. Tag values reach the control through TagBinding, which calls the ValueTemp and
 * ValueHumidity setters on the UI thread. Every numeric setter goes through Set, which only stores
 * and invalidates; OnPaint then works out all sizes from the current Width and Height, so nothing
 * about the layout is cached between paints.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.XtraGauges.Core.Drawing;
using QUADANIX.ToolExtensions.TagCollection;

namespace QUADANIX.GaugeDevExpress
{
    /// <summary>
    /// A temperature and humidity gauge with two scales round IconGauge: the outer ring shows ValueHumidity from
    /// StartHumidityAngle to EndHumidityAngle, the inner arc ValueTemp from StartTempAngle to EndTempAngle (degrees,
    /// clockwise from the right), each filled from its minimum to its value; the two values are written under the
    /// icon in LabelColor, the temperature scale's ends in FontColor. Temperature and Humidity name the tags.
    /// </summary>
    public class iGaugeTH : Control
    {
        #region Fields...

        /// <summary>
        /// Owns the link to the driver; the Driver property only passes through to it.
        /// </summary>
        private readonly TagBinding binding;
        /// <summary>
        /// Both scales default to 0..100, because float fields start at 0.
        /// </summary>
        private float valueTemp, valueHumidity, minTempValue, maxTempValue = 100, minHumidityValue, maxHumidityValue = 100;
        /// <summary>
        /// Humidity runs from -270 (the same point as 90, the bottom) through a full 360 degrees;
        /// temperature starts at the bottom and sweeps 216 degrees clockwise.
        /// </summary>
        private float startTempAngle = 90, endTempAngle = 306, startHumidityAngle = -270, endHumidityAngle = 90;
        private Color fontColor = Color.Black;
        /// <summary>
        /// A colour with zero alpha here makes the value text fall back to ForeColor.
        /// </summary>
        private BrushObject labelColor;
        private Image iconGauge;

        #endregion

        public iGaugeTH()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            DoubleBuffered = true;
            // Geometry depends on the control's size, so a resize must repaint it all.
            ResizeRedraw = true;
            binding = new TagBinding(this);
            // The lambdas read Temperature and Humidity only when the driver finishes
            // construction, so tag names set after this constructor still take effect.
            binding.Add(() => Temperature, value => ValueTemp = value);
            binding.Add(() => Humidity, value => ValueHumidity = value);
            Size = new Size(177, 155);
        }

        #region Parameters...

        [Category("QUADANIX Settings"), Description("Select driver object.")]
        public iDriver Driver { get => binding.Driver; set => binding.Driver = value; }

        [Category("QUADANIX Settings"), Description("Select the temperature tag."), Editor(typeof(SmartTagEditor), typeof(UITypeEditor))]
        public string Temperature { get; set; }

        [Category("QUADANIX Settings"), Description("Select the humidity tag."), Editor(typeof(SmartTagEditor), typeof(UITypeEditor))]
        public string Humidity { get; set; }

        /// <summary>
        /// Alias for BackColor, which the transparent style above allows to be transparent.
        /// </summary>
        public Color BackGroundColor { get => BackColor; set => BackColor = value; }
        public float ValueTemp { get => valueTemp; set => Set(ref valueTemp, value); }
        public float ValueHumidity { get => valueHumidity; set => Set(ref valueHumidity, value); }
        public float MinTempValue { get => minTempValue; set => Set(ref minTempValue, value); }
        public float MaxTempValue { get => maxTempValue; set => Set(ref maxTempValue, value); }
        public float MinHumidityValue { get => minHumidityValue; set => Set(ref minHumidityValue, value); }
        public float MaxHumidityValue { get => maxHumidityValue; set => Set(ref maxHumidityValue, value); }
        public float StartTempAngle { get => startTempAngle; set => Set(ref startTempAngle, value); }
        public float EndTempAngle { get => endTempAngle; set => Set(ref endTempAngle, value); }
        public float StartHumidityAngle { get => startHumidityAngle; set => Set(ref startHumidityAngle, value); }
        public float EndHumidityAngle { get => endHumidityAngle; set => Set(ref endHumidityAngle, value); }
        public Color FontColor { get => fontColor; set { fontColor = value; Invalidate(); } }
        public BrushObject LabelColor { get => labelColor; set { labelColor = value; Invalidate(); } }
        public Image IconGauge { get => iconGauge; set { iconGauge = value; Invalidate(); } }

        #endregion

        #region Methods...

        /// <summary>
        /// No range check: any value is stored, and Share clamps it at paint time.
        /// </summary>
        private void Set(ref float field, float value)
        {
            field = value;
            Invalidate();
        }

        /// <summary>The share of its scale that a value fills, held to 0..1.</summary>
        private static float Share(float of, float min, float max) =>
            max == min ? 0 : Math.Min(1, Math.Max(0, (of - min) / (max - min)));

        /// <summary>
        /// Draws the full sweep as a grey track, then the filled part over it with the same pen
        /// width. Example: start 90, end 306, share 0.25 gives a fill sweep of 54 degrees, from 90
        /// to 144.
        /// </summary>
        private static void Scale(Graphics g, RectangleF square, float width, float start, float end, float share, Color color)
        {
            using (var track = new Pen(Color.Gainsboro, width))
                g.DrawArc(track, square, start, end - start);
            // A zero share draws the track alone.
            if (share > 0)
                using (var fill = new Pen(color, width))
                    g.DrawArc(fill, square, start, (end - start) * share);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // Example at 177 x 155: r = 77.5 - 8 = 69.5 and width = max(4, 69.5 / 9) ≈ 7.72; the
            // margin of 8 and the floor of 4 keep thin rings visible.
            float r = Math.Min(Width, Height) / 2F - 8, width = Math.Max(4, r / 9);
            PointF center = new PointF(Width / 2F, Height / 2F);
            RectangleF Square(float radius) => new RectangleF(center.X - radius, center.Y - radius, 2 * radius, 2 * radius);

            Scale(g, Square(r), width, startHumidityAngle, endHumidityAngle, Share(valueHumidity, minHumidityValue, maxHumidityValue), Color.DeepSkyBlue);
            // Pens straddle their radius, so the outer ring covers r ± 0.5 width and this one r -
            // 1.6 width ± 0.5 width, leaving a gap of 0.6 width between them.
            Scale(g, Square(r - 1.6F * width), width, startTempAngle, endTempAngle, Share(valueTemp, minTempValue, maxTempValue), Color.OrangeRed);

            // Inner space just inside the temperature arc, whose inner edge is at r - 2.1 width;
            // the icon spans from 0.8 to 0.2 of it above the centre, and the text starts 0.15 of
            // it below.
            float inner = r - 2.4F * width;
            if (iconGauge != null)
                g.DrawImage(iconGauge, center.X - inner / 2, center.Y - inner * 0.8F, inner, inner * 0.6F);
            using (var brush = new SolidBrush(iGaugeBase.ColorOf(labelColor).A > 0 ? iGaugeBase.ColorOf(labelColor) : ForeColor))
            {
                // "0.#" keeps at most one decimal: 21.06 shows as 21.1, 21 as 21.
                string text = valueTemp.ToString("0.#") + " °C\n" + valueHumidity.ToString("0.#") + " %";
                SizeF size = g.MeasureString(text, Font);
                g.DrawString(text, Font, brush, center.X - size.Width / 2, center.Y - inner * 0.15F);
            }
            // Writes the minimum at the start angle and the maximum at the end angle, each centred
            // on a point inside the temperature arc.
            using (var brush = new SolidBrush(fontColor))
                foreach (var end in new[] { Tuple.Create(startTempAngle, minTempValue), Tuple.Create(endTempAngle, maxTempValue) })
                {
                    // Degrees to radians; since screen y grows downward, cos and sin follow the
                    // same clockwise-from-right convention as DrawArc, so 90 lands straight below
                    // the centre.
                    double angle = end.Item1 * Math.PI / 180;
                    float radius = r - 2.6F * width;
                    string text = end.Item2.ToString("0.#");
                    SizeF size = g.MeasureString(text, Font);
                    g.DrawString(text, Font, brush, center.X + radius * (float)Math.Cos(angle) - size.Width / 2, center.Y + radius * (float)Math.Sin(angle) - size.Height / 2);
                }
        }

        #endregion
    }
}
