/*
 * Base control for the dial gauges. A TagBinding feeds the driver tag's value into Value, and the
 * scale and range properties are mapped onto the AGauge base. Derived gauges call Dial in their
 * constructor to set the arc and colours. Construction, Dial and every resize rerun Arrange, so
 * the centre and radii follow the arc and the control's size. MinValue, MaxValue and
 * MajorTickCount rerun Rescale, and OnPaint fills the face before the base draws the dial.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.XtraGauges.Core.Drawing;
using QUADANIX.AgaugeTools;
using QUADANIX.ToolExtensions.TagCollection;

namespace QUADANIX.GaugeDevExpress
{
    /// <summary>
    /// What the gauges share: the driver and the tag whose value they show, a scale from MinValue to MaxValue with
    /// MajorTickCount major ticks (both ends included) and MainorTickCount minor ticks between two majors, three
    /// coloured ranges, and the dial drawn by AGauge: the arc from BaseArcStart over BaseArcSweep on a face of
    /// FaceColor, laid out to fill the control.
    /// </summary>
    public abstract class iGaugeBase : AGauge
    {
        #region Fields...

        /// <summary>
        /// Handles the driver subscription and pushes tag values into Value on the UI thread.
        /// </summary>
        private readonly TagBinding binding;
        /// <summary>
        /// Keeps each slot's brush, because the base only receives the Color taken from it.
        /// </summary>
        private readonly BrushObject[] rangeColors = new BrushObject[3];
        private BrushObject numberLabelColor;
        private int majorTickCount = 6;
        /// <summary>
        /// Color.Empty has zero alpha, so no face is painted until Dial sets one.
        /// </summary>
        private Color faceColor = Color.Empty;
        /// <summary>
        /// Written by Arrange and read by OnPaint to size the face.
        /// </summary>
        private float faceRadius;

        #endregion

        #region Constructors...

        protected iGaugeBase()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            binding = new TagBinding(this);
            // TagName is read only when the driver finishes construction, so it may be set after
            // this constructor.
            binding.Add(() => TagName, value => Value = value);
            ScaleNumbersFormat = "0.#";
            ScaleNumbersRotation = 0;
            ScaleNumbersStartScaleLine = 1;
            ScaleNumbersStepScaleLines = 1;
            MainorTickCount = 4;
            // Sets the step and layout from the defaults; a derived constructor's Dial runs
            // Arrange again.
            Rescale();
            Arrange();
        }

        #endregion

        #region Parameters...

        [Category("QUADANIX Settings"), Description("Select driver object.")]
        public iDriver Driver { get => binding.Driver; set => binding.Driver = value; }

        [Category("QUADANIX Settings"), Description("Select tag for QUADANIX control."), Editor(typeof(SmartTagEditor), typeof(UITypeEditor))]
        public string TagName { get; set; }

        public Color BackGroundColor { get => BackColor; set => BackColor = value; }

        /// <summary>The value shown (the tag's, once the driver is built).</summary>
        public float GaugeValue { get => Value; set => Value = value; }

        public new float MinValue { get => base.MinValue; set { base.MinValue = value; Rescale(); } }
        public new float MaxValue { get => base.MaxValue; set { base.MaxValue = value; Rescale(); } }
        public int MajorTickCount { get => majorTickCount; set { majorTickCount = value; Rescale(); } }
        /// <summary>
        /// Clamped to the byte range, so 300 becomes 255 and -1 becomes 0.
        /// </summary>
        public int MainorTickCount { get => ScaleLinesMinorNumOf; set => ScaleLinesMinorNumOf = (byte)Math.Max(0, Math.Min(255, value)); }

        /// <summary>The colour of the scale's numbers.</summary>
        public BrushObject NumberLabelColor { get => numberLabelColor; set { numberLabelColor = value; ScaleNumbersColor = ColorOf(value); } }

        /// <summary>A range is drawn from RangStart to RangeEnd once it has a colour.</summary>
        public BrushObject RangeColor1 { get => rangeColors[0]; set => SetRangeColor(0, value); }
        public BrushObject RangeColor2 { get => rangeColors[1]; set => SetRangeColor(1, value); }
        public BrushObject RangeColor3 { get => rangeColors[2]; set => SetRangeColor(2, value); }
        /// <summary>
        /// Each setter selects the slot through Range_Idx before writing the value, so this order
        /// must be kept.
        /// </summary>
        public float RangStart1 { get => RangesStartValue[0]; set { Range_Idx = 0; RangeStartValue = value; } }
        public float RangStart2 { get => RangesStartValue[1]; set { Range_Idx = 1; RangeStartValue = value; } }
        public float RangStart3 { get => RangesStartValue[2]; set { Range_Idx = 2; RangeStartValue = value; } }
        public float RangeEnd1 { get => RangesEndValue[0]; set { Range_Idx = 0; RangeEndValue = value; } }
        public float RangeEnd2 { get => RangesEndValue[1]; set { Range_Idx = 1; RangeEndValue = value; } }
        public float RangeEnd3 { get => RangesEndValue[2]; set { Range_Idx = 2; RangeEndValue = value; } }

        #endregion

        #region Methods...

        /// <summary>
        /// Gradients and other non-solid brushes, and null, yield Color.Empty.
        /// </summary>
        internal static Color ColorOf(BrushObject brush) => brush is SolidBrushObject solid ? solid.Color : Color.Empty;

        private void SetRangeColor(byte slot, BrushObject brush)
        {
            rangeColors[slot] = brush;
            Range_Idx = slot;
            RangeColor = ColorOf(brush);
            // A null brush turns the slot's range off.
            RangeEnabled = brush != null;
        }

        private void Rescale()
        {
            // For MinValue 0, MaxValue 100 and 6 ticks the step is 20, giving ticks at 0, 20, …,
            // 100. A count of 1 or less divides by 1, so the step is the whole span.
            ScaleLinesMajorStepValue = (MaxValue - MinValue) / Math.Max(1, majorTickCount - 1);
        }

        /// <summary>The look of a dial: its arc, the colour of its face, of its scale and of its needle.</summary>
        protected void Dial(int arcStart, int arcSweep, Color face, Color scale, NeedleColorEnum needle)
        {
            BaseArcStart = arcStart;
            BaseArcSweep = arcSweep;
            faceColor = face;
            BaseArcColor = ScaleLinesMajorColor = ScaleLinesMinorColor = ScaleLinesInterColor = ScaleNumbersColor = scale;
            NeedleColor1 = needle;
            NeedleColor2 = scale;
            Arrange();
        }

        /// <summary>
        /// Places the centre and the radii so that the arc (with the centre) fills the control: the box round the
        /// arc of radius 1 gives the largest radius that fits.
        /// </summary>
        protected virtual void Arrange()
        {
            // The bounds start at 0 so that the centre, the origin, always lies inside the box.
            float minX = 0, maxX = 0, minY = 0, maxY = 0;
            for (int step = 0; step <= 72; step++)
            {
                // Samples the arc at 73 points, one every sweep/72 degrees; y grows downward as on
                // screen.
                double angle = (BaseArcStart + BaseArcSweep * step / 72.0) * Math.PI / 180;
                minX = Math.Min(minX, (float)Math.Cos(angle));
                maxX = Math.Max(maxX, (float)Math.Cos(angle));
                minY = Math.Min(minY, (float)Math.Sin(angle));
                maxY = Math.Max(maxY, (float)Math.Sin(angle));
            }
            const int margin = 6;
            // For arc 180/180 on 204×155 the box is 2 wide and 1 high, so r = min(192/2, 143/1) =
            // 96. The centre becomes (102, 125), leaving the arc flush with the bottom margin. The
            // radius is never below 10.
            float r = Math.Max(10, Math.Min((Width - 2 * margin) / (maxX - minX), (Height - 2 * margin) / (maxY - minY)));
            Center = new Point((int)(margin + (Width - 2 * margin - (maxX - minX) * r) / 2 - minX * r),
                               (int)(margin + (Height - 2 * margin - (maxY - minY) * r) / 2 - minY * r));
            faceRadius = r;
            // The range band lies between rim and r; the arc and the outer ends of the ticks sit
            // on rim.
            int rim = (int)(r * 0.88F);
            RangesOuterRadius = new[] { (int)r, (int)r, (int)r, (int)r, (int)r };
            RangesInnerRadius = new[] { rim, rim, rim, rim, rim };
            BaseArcRadius = rim;
            ScaleLinesMajorOuterRadius = ScaleLinesMinorOuterRadius = ScaleLinesInterOuterRadius = rim;
            ScaleLinesMajorInnerRadius = (int)(r * 0.74F);
            ScaleLinesMinorInnerRadius = ScaleLinesInterInnerRadius = (int)(r * 0.8F);
            ScaleNumbersRadius = (int)(r * 0.6F);
            NeedleRadius = (int)(r * 0.8F);
            // Scales with the radius, but is at least 2 px wide.
            NeedleWidth = Math.Max(2, (int)(r / 25));
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Relayout on every resize keeps the dial filling the control.
            Arrange();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // A face colour that is Empty or fully transparent skips the face.
            if (faceColor.A > 0)
                using (var brush = new SolidBrush(faceColor))
                {
                    e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    // The face reaches 3 px past the range band.
                    float r = faceRadius + 3;
                    var square = new RectangleF(Center.X - r, Center.Y - r, 2 * r, 2 * r);
                    // Sweeps of 270° or more get a full disc. Smaller ones get a pie widened by 5°
                    // at each end, in the sweep's direction. For example, start 180 and sweep 90
                    // paint from 175 over 100.
                    if (Math.Abs(BaseArcSweep) >= 270) e.Graphics.FillEllipse(brush, square);
                    else e.Graphics.FillPie(brush, square.X, square.Y, square.Width, square.Height, BaseArcStart - 5 * Math.Sign(BaseArcSweep), BaseArcSweep + 10 * Math.Sign(BaseArcSweep));
                }
            // Drawn after the face so the scale and needle lie on top of it.
            base.OnPaint(e);
        }

        #endregion
    }
}
