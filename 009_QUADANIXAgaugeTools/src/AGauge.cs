using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

[assembly: InternalsVisibleTo("QUADANIX.AgaugeTools.Tests")]

namespace QUADANIX.AgaugeTools
{
    /// <summary>
    /// The dial that every iAgauge* gauge derives from, drawn from its properties alone: the coloured ranges, the
    /// base arc round Center, the major, inter and minor scale lines with their numbers, the captions and the needle
    /// that shows Value between MinValue and MaxValue. Angles are in degrees, clockwise from the right of Center (as
    /// Graphics.DrawArc takes them); the scale runs from BaseArcStart over BaseArcSweep, counter-clockwise when the
    /// sweep is negative. Ranges and captions have five slots each; RangeColor, CapText and the other single
    /// properties read and write the slot that Range_Idx or Cap_Idx selects.
    /// </summary>
    public class AGauge : Control
    {
        public enum NeedleColorEnum { Gray, Red, Green, Blue, Yellow }

        #region Fields...

        private const int Slots = 5;

        private float value, minValue, maxValue = 100F;
        private Point center = new Point(70, 70);
        private Color baseArcColor = Color.Gray;
        private int baseArcRadius = 40, baseArcStart = 135, baseArcSweep = 270, baseArcWidth = 2;

        private byte capIdx, rangeIdx;
        private Color[] capColors = { Color.Black, Color.Black, Color.Black, Color.Black, Color.Black };
        private Point[] capsPosition = new Point[Slots];
        private string[] capsText = { "", "", "", "", "" };
        private Color[] rangesColor = new Color[Slots];
        private bool[] rangesEnabled = new bool[Slots];
        private float[] rangesStartValue = new float[Slots], rangesEndValue = new float[Slots];
        private int[] rangesInnerRadius = new int[Slots], rangesOuterRadius = new int[Slots];

        private NeedleColorEnum needleColor1 = NeedleColorEnum.Gray;
        private Color needleColor2 = Color.Black;
        private int needleRadius = 40, needleType, needleWidth = 2;

        private Color scaleLinesInterColor = Color.Black, scaleLinesMajorColor = Color.Black, scaleLinesMinorColor = Color.Gray;
        private int scaleLinesInterInnerRadius = 42, scaleLinesInterOuterRadius = 50, scaleLinesInterWidth = 1;
        private int scaleLinesMajorInnerRadius = 40, scaleLinesMajorOuterRadius = 50, scaleLinesMajorWidth = 2;
        private int scaleLinesMinorInnerRadius = 43, scaleLinesMinorOuterRadius = 50, scaleLinesMinorWidth = 1;
        private float scaleLinesMajorStepValue = 10F;
        private byte scaleLinesMinorNumOf = 9;

        private Color scaleNumbersColor = Color.Black;
        private string scaleNumbersFormat;
        private int scaleNumbersRadius = 62, scaleNumbersRotation, scaleNumbersStartScaleLine = 1, scaleNumbersStepScaleLines = 1;

        #endregion

        #region Constructors...

        public AGauge()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        #endregion

        #region Parameters...

        /// <summary>The value the needle shows; it is drawn held to MinValue..MaxValue.</summary>
        public float Value { get => value; set => Set(ref this.value, value); }
        public float MinValue { get => minValue; set => Set(ref minValue, value); }
        public float MaxValue { get => maxValue; set => Set(ref maxValue, value); }
        /// <summary>The centre of the arcs and of the needle, in the control's coordinates.</summary>
        public Point Center { get => center; set => Set(ref center, value); }

        public Color BaseArcColor { get => baseArcColor; set => Set(ref baseArcColor, value); }
        public int BaseArcRadius { get => baseArcRadius; set => Set(ref baseArcRadius, value); }
        /// <summary>The angle of MinValue.</summary>
        public int BaseArcStart { get => baseArcStart; set => Set(ref baseArcStart, value); }
        /// <summary>The angle from MinValue to MaxValue; negative runs counter-clockwise.</summary>
        public int BaseArcSweep { get => baseArcSweep; set => Set(ref baseArcSweep, value); }
        public int BaseArcWidth { get => baseArcWidth; set => Set(ref baseArcWidth, value); }

        /// <summary>The caption slot (0 to 4) that CapText, CapPosition read and write.</summary>
        public byte Cap_Idx { get => capIdx; set { if (value < Slots) Set(ref capIdx, value); } }
        public Color[] CapColors { get => capColors; set => Set(ref capColors, value); }
        public Point[] CapsPosition { get => capsPosition; set => Set(ref capsPosition, value); }
        public string[] CapsText { get => capsText; set => Set(ref capsText, value); }
        public Point CapPosition { get => capsPosition[capIdx]; set => SetSlot(capsPosition, capIdx, value); }
        public string CapText { get => capsText[capIdx]; set => SetSlot(capsText, capIdx, value); }

        /// <summary>The range slot (0 to 4) that RangeColor, RangeEnabled and the other Range* read and write.</summary>
        public byte Range_Idx { get => rangeIdx; set { if (value < Slots) Set(ref rangeIdx, value); } }
        public Color[] RangesColor { get => rangesColor; set => Set(ref rangesColor, value); }
        public bool[] RangesEnabled { get => rangesEnabled; set => Set(ref rangesEnabled, value); }
        public float[] RangesStartValue { get => rangesStartValue; set => Set(ref rangesStartValue, value); }
        public float[] RangesEndValue { get => rangesEndValue; set => Set(ref rangesEndValue, value); }
        public int[] RangesInnerRadius { get => rangesInnerRadius; set => Set(ref rangesInnerRadius, value); }
        public int[] RangesOuterRadius { get => rangesOuterRadius; set => Set(ref rangesOuterRadius, value); }
        public Color RangeColor { get => rangesColor[rangeIdx]; set => SetSlot(rangesColor, rangeIdx, value); }
        public bool RangeEnabled { get => rangesEnabled[rangeIdx]; set => SetSlot(rangesEnabled, rangeIdx, value); }
        public float RangeStartValue { get => rangesStartValue[rangeIdx]; set => SetSlot(rangesStartValue, rangeIdx, value); }
        public float RangeEndValue { get => rangesEndValue[rangeIdx]; set => SetSlot(rangesEndValue, rangeIdx, value); }
        public int RangeInnerRadius { get => rangesInnerRadius[rangeIdx]; set => SetSlot(rangesInnerRadius, rangeIdx, value); }
        public int RangeOuterRadius { get => rangesOuterRadius[rangeIdx]; set => SetSlot(rangesOuterRadius, rangeIdx, value); }

        /// <summary>The colour that fills the needle.</summary>
        public NeedleColorEnum NeedleColor1 { get => needleColor1; set => Set(ref needleColor1, value); }
        /// <summary>The colour of the needle's edge and of its hub.</summary>
        public Color NeedleColor2 { get => needleColor2; set => Set(ref needleColor2, value); }
        public int NeedleRadius { get => needleRadius; set => Set(ref needleRadius, value); }
        /// <summary>The needle's form; 0, a pointer tapering from the hub to NeedleRadius, is the one there is.</summary>
        public int NeedleType { get => needleType; set => Set(ref needleType, value); }
        public int NeedleWidth { get => needleWidth; set => Set(ref needleWidth, value); }

        /// <summary>Major lines stand every ScaleLinesMajorStepValue from MinValue.</summary>
        public float ScaleLinesMajorStepValue { get => scaleLinesMajorStepValue; set => Set(ref scaleLinesMajorStepValue, value); }
        public Color ScaleLinesMajorColor { get => scaleLinesMajorColor; set => Set(ref scaleLinesMajorColor, value); }
        public int ScaleLinesMajorInnerRadius { get => scaleLinesMajorInnerRadius; set => Set(ref scaleLinesMajorInnerRadius, value); }
        public int ScaleLinesMajorOuterRadius { get => scaleLinesMajorOuterRadius; set => Set(ref scaleLinesMajorOuterRadius, value); }
        public int ScaleLinesMajorWidth { get => scaleLinesMajorWidth; set => Set(ref scaleLinesMajorWidth, value); }
        /// <summary>The number of minor lines that split each major step evenly; an odd number's middle one is the inter line.</summary>
        public byte ScaleLinesMinorNumOf { get => scaleLinesMinorNumOf; set => Set(ref scaleLinesMinorNumOf, value); }
        public Color ScaleLinesMinorColor { get => scaleLinesMinorColor; set => Set(ref scaleLinesMinorColor, value); }
        public int ScaleLinesMinorInnerRadius { get => scaleLinesMinorInnerRadius; set => Set(ref scaleLinesMinorInnerRadius, value); }
        public int ScaleLinesMinorOuterRadius { get => scaleLinesMinorOuterRadius; set => Set(ref scaleLinesMinorOuterRadius, value); }
        public int ScaleLinesMinorWidth { get => scaleLinesMinorWidth; set => Set(ref scaleLinesMinorWidth, value); }
        /// <summary>The line halfway between two major lines.</summary>
        public Color ScaleLinesInterColor { get => scaleLinesInterColor; set => Set(ref scaleLinesInterColor, value); }
        public int ScaleLinesInterInnerRadius { get => scaleLinesInterInnerRadius; set => Set(ref scaleLinesInterInnerRadius, value); }
        public int ScaleLinesInterOuterRadius { get => scaleLinesInterOuterRadius; set => Set(ref scaleLinesInterOuterRadius, value); }
        public int ScaleLinesInterWidth { get => scaleLinesInterWidth; set => Set(ref scaleLinesInterWidth, value); }

        public Color ScaleNumbersColor { get => scaleNumbersColor; set => Set(ref scaleNumbersColor, value); }
        /// <summary>The format of the numbers (as float.ToString takes it); null gives the plain number.</summary>
        public string ScaleNumbersFormat { get => scaleNumbersFormat; set => Set(ref scaleNumbersFormat, value); }
        public int ScaleNumbersRadius { get => scaleNumbersRadius; set => Set(ref scaleNumbersRadius, value); }
        /// <summary>0 draws the numbers upright; any other angle turns each by its line's angle plus this one.</summary>
        public int ScaleNumbersRotation { get => scaleNumbersRotation; set => Set(ref scaleNumbersRotation, value); }
        /// <summary>The major line (counted from 1 at MinValue) that bears the first number.</summary>
        public int ScaleNumbersStartScaleLine { get => scaleNumbersStartScaleLine; set => Set(ref scaleNumbersStartScaleLine, value); }
        /// <summary>A number on every so many major lines from the first.</summary>
        public int ScaleNumbersStepScaleLines { get => scaleNumbersStepScaleLines; set => Set(ref scaleNumbersStepScaleLines, value); }

        #endregion

        #region Methods...

        private void Set<T>(ref T field, T value)
        {
            field = value;
            Invalidate();
        }

        private void SetSlot<T>(T[] slots, byte index, T value)
        {
            slots[index] = value;
            Invalidate();
        }

        /// <summary>The angle of a value on the scale, the value held to MinValue..MaxValue.</summary>
        internal float AngleOf(float of)
        {
            if (maxValue == minValue) return baseArcStart;
            of = Math.Min(Math.Max(of, Math.Min(minValue, maxValue)), Math.Max(minValue, maxValue));
            return baseArcStart + (of - minValue) * baseArcSweep / (maxValue - minValue);
        }

        private PointF PointAt(float angle, float radius)
        {
            double radians = angle * Math.PI / 180;
            return new PointF(center.X + radius * (float)Math.Cos(radians), center.Y + radius * (float)Math.Sin(radians));
        }

        private RectangleF Square(float radius) => new RectangleF(center.X - radius, center.Y - radius, 2 * radius, 2 * radius);

        private void DrawLine(Graphics g, float of, Color color, int width, int innerRadius, int outerRadius)
        {
            float angle = AngleOf(of);
            using (var pen = new Pen(color, width))
                g.DrawLine(pen, PointAt(angle, innerRadius), PointAt(angle, outerRadius));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            for (int i = 0; i < Slots; i++)
            {
                float start = AngleOf(rangesStartValue[i]), sweep = AngleOf(rangesEndValue[i]) - start;
                if (!rangesEnabled[i] || sweep == 0 || rangesOuterRadius[i] <= 0) continue;
                using (var path = new GraphicsPath())
                using (var brush = new SolidBrush(rangesColor[i]))
                {
                    path.AddArc(Square(rangesOuterRadius[i]), start, sweep);
                    if (rangesInnerRadius[i] > 0) path.AddArc(Square(rangesInnerRadius[i]), start + sweep, -sweep);
                    else path.AddLine(PointAt(start + sweep, rangesOuterRadius[i]), center);
                    path.CloseFigure();
                    g.FillPath(brush, path);
                }
            }

            if (baseArcRadius > 0)
                using (var pen = new Pen(baseArcColor, baseArcWidth))
                    g.DrawArc(pen, Square(baseArcRadius), baseArcStart, baseArcSweep);

            float step = scaleLinesMajorStepValue, span = maxValue - minValue;
            if (step > 0 && span > 0)
                for (int line = 0; line * step <= span * 1.0001F; line++)
                {
                    float major = minValue + line * step;
                    DrawLine(g, major, scaleLinesMajorColor, scaleLinesMajorWidth, scaleLinesMajorInnerRadius, scaleLinesMajorOuterRadius);
                    for (int minor = 1; minor <= scaleLinesMinorNumOf; minor++)
                    {
                        float of = major + minor * step / (scaleLinesMinorNumOf + 1);
                        if (of >= maxValue) break;
                        if (2 * minor == scaleLinesMinorNumOf + 1)
                            DrawLine(g, of, scaleLinesInterColor, scaleLinesInterWidth, scaleLinesInterInnerRadius, scaleLinesInterOuterRadius);
                        else
                            DrawLine(g, of, scaleLinesMinorColor, scaleLinesMinorWidth, scaleLinesMinorInnerRadius, scaleLinesMinorOuterRadius);
                    }
                    int number = line + 1 - scaleNumbersStartScaleLine;
                    if (number >= 0 && number % Math.Max(1, scaleNumbersStepScaleLines) == 0)
                        DrawNumber(g, major);
                }

            for (int i = 0; i < Slots; i++)
                if (!string.IsNullOrEmpty(capsText[i]))
                    using (var brush = new SolidBrush(capColors[i]))
                        g.DrawString(capsText[i], Font, brush, capsPosition[i]);

            DrawNeedle(g);
        }

        private void DrawNumber(Graphics g, float of)
        {
            string text = scaleNumbersFormat == null ? of.ToString() : of.ToString(scaleNumbersFormat);
            float angle = AngleOf(of);
            PointF at = PointAt(angle, scaleNumbersRadius);
            SizeF size = g.MeasureString(text, Font);
            GraphicsState state = g.Save();
            g.TranslateTransform(at.X, at.Y);
            if (scaleNumbersRotation != 0) g.RotateTransform(angle + scaleNumbersRotation);
            using (var brush = new SolidBrush(scaleNumbersColor))
                g.DrawString(text, Font, brush, -size.Width / 2, -size.Height / 2);
            g.Restore(state);
        }

        private void DrawNeedle(Graphics g)
        {
            float angle = AngleOf(value), half = Math.Max(1, needleWidth);
            PointF[] pointer = { PointAt(angle - 90, half), PointAt(angle, needleRadius), PointAt(angle + 90, half), PointAt(angle + 180, 2 * half) };
            using (var fill = new SolidBrush(Color.FromName(needleColor1.ToString())))
            using (var edge = new SolidBrush(needleColor2))
            using (var pen = new Pen(needleColor2))
            {
                g.FillPolygon(fill, pointer);
                g.DrawPolygon(pen, pointer);
                g.FillEllipse(edge, Square(half));
            }
        }

        #endregion
    }
}
