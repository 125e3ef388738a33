// Stand-in for the DevExpress chart control (XtraCharts) that 013's iPieChart derives from: a plain renderer that
// draws the titles, a pie of the first series' points in their colours (ColorSerializable: a colour name or #RRGGBB)
// and a legend of the custom legend items (of the points when there are none). A change of a point's Values, or of
// the series, titles and legend items, repaints the chart.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraCharts
{
    /// <summary>Something of the chart whose change repaints it.</summary>
    public abstract class ChartElement
    {
        internal Action Changed;

        protected void OnChanged() => Changed?.Invoke();
    }

    public class ChartElementCollection<T> : Collection<T> where T : ChartElement
    {
        internal Action Changed;

        public void AddRange(T[] items)
        {
            foreach (T item in items) Add(item);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            item.Changed = () => Changed?.Invoke();
            Changed?.Invoke();
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            item.Changed = () => Changed?.Invoke();
            Changed?.Invoke();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed?.Invoke();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed?.Invoke();
        }
    }

    public class SeriesPoint : ChartElement
    {
        private double[] values = new double[0];

        public SeriesPoint()
        {
        }

        /// <summary>A point named by argument; each value is a number or a text that reads as one.</summary>
        public SeriesPoint(object argument, object[] values, int id)
        {
            Argument = Convert.ToString(argument, CultureInfo.CurrentCulture);
            this.values = values.Select(v => Convert.ToDouble(v, CultureInfo.CurrentCulture)).ToArray();
        }

        internal string Argument { get; }

        public string ColorSerializable { get; set; }

        public double[] Values
        {
            get { return values; }
            set
            {
                values = value ?? new double[0];
                OnChanged();
            }
        }
    }

    public class PieSeriesView : ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public class Series : ChartElement, ISupportInitialize
    {
        public Series()
        {
            Points.Changed = OnChanged;
        }

        public string Name { get; set; }
        public ChartElementCollection<SeriesPoint> Points { get; } = new ChartElementCollection<SeriesPoint>();
        public PieSeriesView View { get; set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public class ChartTitle : ChartElement
    {
        public string Text { get; set; }
        public Color TextColor { get; set; } = Color.Black;
    }

    public class CustomLegendItem : ChartElement
    {
        public CustomLegendItem()
        {
        }

        public CustomLegendItem(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
        public string Text { get; set; }
        public Color MarkerColor { get; set; }
    }

    public class Legend
    {
        public string Name { get; set; }
        public ChartElementCollection<CustomLegendItem> CustomItems { get; } = new ChartElementCollection<CustomLegendItem>();
    }

    public class BorderOptions
    {
        public Color Color { get; set; } = Color.Empty;
    }

    public class ChartControl : Control, ISupportInitialize
    {
        private static readonly Color[] Palette = { Color.SteelBlue, Color.IndianRed, Color.SeaGreen, Color.Goldenrod, Color.MediumPurple };

        public ChartControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            Series.Changed = Invalidate;
            Titles.Changed = Invalidate;
            Legend.CustomItems.Changed = Invalidate;
        }

        public ChartElementCollection<Series> Series { get; } = new ChartElementCollection<Series>();
        public ChartElementCollection<ChartTitle> Titles { get; } = new ChartElementCollection<ChartTitle>();
        public Legend Legend { get; } = new Legend();
        public BorderOptions BorderOptions { get; } = new BorderOptions();

        /// <summary>The series, all at once: setting it replaces them.</summary>
        public Series[] SeriesSerializable
        {
            get { return Series.ToArray(); }
            set
            {
                Series.Clear();
                Series.AddRange(value);
            }
        }

        /// <summary>
        /// BeginInit and EndInit do nothing here, so each change between them repaints at once;
        /// DevExpress holds back updates until EndInit.
        /// </summary>
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        private static Color ColorOf(SeriesPoint point, int index)
        {
            try
            {
                if (!string.IsNullOrEmpty(point.ColorSerializable)) return ColorTranslator.FromHtml(point.ColorSerializable);
            }
            catch (Exception)
            {
            }
            return Palette[index % Palette.Length];
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            RectangleF area = new RectangleF(8, 8, Width - 16, Height - 16);

            using (var titleFont = new Font(Font.FontFamily, Font.Size * 1.5F))
                foreach (ChartTitle title in Titles)
                {
                    SizeF size = g.MeasureString(title.Text ?? "", titleFont);
                    using (var brush = new SolidBrush(title.TextColor))
                        g.DrawString(title.Text ?? "", titleFont, brush, area.Left + (area.Width - size.Width) / 2, area.Top);
                    area.Y += size.Height + 4;
                    area.Height -= size.Height + 4;
                }

            var points = Series.Count > 0 ? Series[0].Points.ToList() : new System.Collections.Generic.List<SeriesPoint>();
            var legend = Legend.CustomItems.Count > 0
                ? Legend.CustomItems.Select(i => Tuple.Create(i.Text ?? i.Name ?? "", i.MarkerColor)).ToList()
                : points.Select((p, i) => Tuple.Create(p.Argument ?? "", ColorOf(p, i))).ToList();
            float legendWidth = legend.Count == 0 ? 0 : legend.Max(i => g.MeasureString(i.Item1, Font).Width) + 24;
            float line = Font.Height + 4;
            for (int i = 0; i < legend.Count; i++)
            {
                float x = area.Right - legendWidth + 4, y = area.Top + i * line;
                using (var marker = new SolidBrush(legend[i].Item2))
                    g.FillRectangle(marker, x, y + 2, 12, Font.Height - 4);
                using (var text = new SolidBrush(ForeColor))
                    g.DrawString(legend[i].Item1, Font, text, x + 16, y);
            }

            float side = Math.Min(area.Width - legendWidth - 8, area.Height);
            double total = points.Sum(p => Math.Max(0, p.Values.FirstOrDefault()));
            if (side > 0 && total > 0)
            {
                var pie = new RectangleF(area.Left + (area.Width - legendWidth - side) / 2, area.Top + (area.Height - side) / 2, side, side);
                float start = -90;
                for (int i = 0; i < points.Count; i++)
                {
                    float sweep = (float)(360 * Math.Max(0, points[i].Values.FirstOrDefault()) / total);
                    if (sweep <= 0) continue;
                    using (var brush = new SolidBrush(ColorOf(points[i], i)))
                        g.FillPie(brush, pie.X, pie.Y, pie.Width, pie.Height, start, sweep);
                    g.DrawPie(Pens.White, pie.X, pie.Y, pie.Width, pie.Height, start, sweep);
                    start += sweep;
                }
            }

            if (BorderOptions.Color.A > 0)
                using (var pen = new Pen(BorderOptions.Color))
                    g.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
        }
    }
}
