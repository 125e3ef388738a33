// Stand-in for the chart control of the .NET Framework (System.Windows.Forms.DataVisualization.Charting), which Mono
// ships unfinished: Chart.BeginInit, Points.AddXY and RecalculateAxesScale throw NotImplementedException there. Only
// the members that 011's power report uses. The chart keeps its series and points and paints them plainly: stacked
// columns and lines over the sorted X values, a value scale, and the series names at the top.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum AxisEnabled
    {
        Auto = 0,
        True = 1,
        False = 2
    }

    public enum ChartDashStyle
    {
        NotSet = 0,
        Dash = 1,
        Solid = 5
    }

    public enum DateTimeIntervalType
    {
        Auto = 0
    }

    public enum Docking
    {
        Top = 0
    }

    public enum SeriesChartType
    {
        Line = 3,
        StackedColumn = 11
    }

    public enum ChartValueType
    {
        Auto = 0,
        Double = 1,
        DateTime = 8
    }

    public enum MarkerStyle
    {
        None = 0,
        Circle = 2
    }

    public class Chart : Control, ISupportInitialize
    {
        private static readonly Color[] Palette =
        {
            Color.FromArgb(65, 140, 240), Color.FromArgb(252, 180, 65), Color.FromArgb(224, 64, 10), Color.FromArgb(5, 100, 146),
            Color.FromArgb(191, 191, 191), Color.FromArgb(26, 59, 105), Color.FromArgb(255, 227, 130), Color.FromArgb(18, 156, 221)
        };

        public Chart()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
        }

        public Collection<ChartArea> ChartAreas { get; } = new Collection<ChartArea>();

        public Collection<Legend> Legends { get; } = new Collection<Legend>();

        public SeriesCollection Series { get; } = new SeriesCollection();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private Color ColorOf(int index) => Series[index].Color.IsEmpty ? Palette[index % Palette.Length] : Series[index].Color;

        /// <summary>
        /// Unlike the real chart, this paint ignores ChartAreas, Legends, axis titles, label fonts,
        /// grid styles and value types. Series names always go in one row at the top left, and the
        /// X values get no labels. The real control lays out axes and titles from these settings
        /// and draws a legend only for a Legend in Legends.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            int legendX = 8;
            for (int i = 0; i < Series.Count; i++)
            {
                using (var brush = new SolidBrush(ColorOf(i))) g.FillRectangle(brush, legendX, 8, 10, 10);
                g.DrawString(Series[i].Name, Font, Brushes.Black, legendX + 12, 5);
                legendX += 24 + (int)g.MeasureString(Series[i].Name, Font).Width;
            }

            var xs = Series.SelectMany(s => s.Points).Select(p => p.XValue).Distinct().OrderBy(x => x).ToList();
            var plot = new Rectangle(60, 28, Width - 70, Height - 40);
            if (xs.Count == 0 || plot.Width <= 0 || plot.Height <= 0) return;

            // Each column stacks the stacked series' values at that X; lines are drawn over them.
            double Value(Series series, double x) => series.Points.Where(p => p.XValue == x).Sum(p => p.YValues[0]);
            var stacked = Series.Where(s => s.ChartType == SeriesChartType.StackedColumn).ToList();
            var values = xs.SelectMany(x => new[] { stacked.Sum(s => Math.Max(0, Value(s, x))), stacked.Sum(s => Math.Min(0, Value(s, x))) })
                .Concat(Series.Where(s => s.ChartType == SeriesChartType.Line).SelectMany(s => s.Points).Select(p => p.YValues[0])).ToList();
            double bottom = Math.Min(0, values.Min()), top = Math.Max(values.Max(), bottom + 1);
            float Y(double value) => plot.Bottom - (float)((value - bottom) / (top - bottom) * plot.Height);

            g.DrawRectangle(Pens.Gray, plot);
            for (int i = 0; i <= 4; i++)
            {
                double value = bottom + (top - bottom) * i / 4;
                g.DrawLine(Pens.LightGray, plot.Left, Y(value), plot.Right, Y(value));
                g.DrawString(value.ToString("G4"), Font, Brushes.Black, 2, Y(value) - Font.Height / 2);
            }

            float slot = plot.Width / (float)xs.Count;
            for (int i = 0; i < xs.Count; i++)
            {
                double up = 0, down = 0;
                foreach (Series series in stacked)
                {
                    double value = Value(series, xs[i]);
                    double from = value >= 0 ? up : down, to = from + value;
                    if (value >= 0) up = to;
                    else down = to;
                    using (var brush = new SolidBrush(ColorOf(Series.IndexOf(series))))
                        g.FillRectangle(brush, plot.Left + slot * (i + 0.2f), Math.Min(Y(from), Y(to)), slot * 0.6f, Math.Abs(Y(to) - Y(from)));
                }
            }

            foreach (Series series in Series.Where(s => s.ChartType == SeriesChartType.Line))
            {
                var points = series.Points.OrderBy(p => p.XValue).Select(p => (point: p, at: new PointF(plot.Left + slot * (xs.IndexOf(p.XValue) + 0.5f), Y(p.YValues[0])))).ToList();
                using (var pen = new Pen(ColorOf(Series.IndexOf(series)), series.BorderWidth))
                    if (points.Count > 1) g.DrawLines(pen, points.Select(p => p.at).ToArray());
                foreach (var (point, at) in points.Where(p => p.point.MarkerStyle == MarkerStyle.Circle))
                    using (var brush = new SolidBrush(point.MarkerColor))
                        g.FillEllipse(brush, at.X - point.MarkerSize / 2f, at.Y - point.MarkerSize / 2f, point.MarkerSize, point.MarkerSize);
            }
        }
    }

    public class SeriesCollection : Collection<Series>
    {
        public Series this[string name] => this.First(s => s.Name == name);
    }

    public class ChartArea
    {
        public string Name { get; set; }
        public Color BackColor { get; set; }
        public ChartDashStyle BorderDashStyle { get; set; }
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();

        /// <summary>The scale is worked out from the points at each paint.</summary>
        public void RecalculateAxesScale()
        {
        }
    }

    public class Axis
    {
        public AxisEnabled Enabled { get; set; }
        public string Title { get; set; }
        public bool IsLabelAutoFit { get; set; } = true;
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public Grid MajorGrid { get; } = new Grid();
    }

    public class LabelStyle
    {
        public Font Font { get; set; }
    }

    public class Grid
    {
        public DateTimeIntervalType IntervalType { get; set; }
        public ChartDashStyle LineDashStyle { get; set; }
    }

    public class Legend
    {
        public string Name { get; set; }
        public StringAlignment Alignment { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public Docking Docking { get; set; }
        public StringAlignment TitleAlignment { get; set; }
    }

    public class Series
    {
        public string Name { get; set; }
        public SeriesChartType ChartType { get; set; }
        public ChartValueType XValueType { get; set; }
        public ChartValueType YValueType { get; set; }
        public Color Color { get; set; }
        public int BorderWidth { get; set; } = 1;
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        /// <summary>Adds a point and gives its index.</summary>
        public int AddXY(double xValue, double yValue)
        {
            Add(new DataPoint { XValue = xValue, YValues = new[] { yValue } });
            return Count - 1;
        }
    }

    public class DataPoint
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; }
        /// <summary>
        /// Stored but never shown in this stub; the real chart shows it while the pointer rests on
        /// the point.
        /// </summary>
        public string ToolTip { get; set; }
        public Color MarkerColor { get; set; }
        public int MarkerSize { get; set; } = 5;
        /// <summary>
        /// This stub draws only Circle markers, and only on Line series; the real chart draws the
        /// other marker styles too.
        /// </summary>
        public MarkerStyle MarkerStyle { get; set; }
    }
}
