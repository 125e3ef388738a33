// Stand-in for GoogleChartsNGraphsControls' GVAreaChart, an area chart drawn in the browser by Google's chart library
// from the table given to ChartData. Here the page gets the chart as inline SVG, drawn on the server: column 0 gives
// the labels of the horizontal axis, every other column one area, each with its legend, and under it the same data
// as a plain table.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GoogleChartsNGraphsControls
{
    public class GVAreaChart : WebControl
    {
        private static readonly string[] Colours = { "#3366cc", "#dc3912", "#ff9900", "#109618", "#990099", "#0099c6" };
        private const int ChartWidth = 720, ChartHeight = 240, Margin = 40, Legend = 120;
        private DataTable data;

        public GVAreaChart() : base(HtmlTextWriterTag.Div)
        {
        }

        /// <summary>The table to draw: the labels in column 0, one number column per area.</summary>
        public void ChartData(DataTable dt)
        {
            data = dt;
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (data == null || data.Columns.Count < 2) return;
            var values = data.Rows.Cast<DataRow>()
                .SelectMany(row => data.Columns.Cast<DataColumn>().Skip(1).Select(column => row[column]))
                .Where(v => v != null && v != DBNull.Value).Select(Convert.ToDouble).ToList();
            double min = values.Count == 0 ? 0 : Math.Min(0, values.Min()), max = values.Count == 0 ? 1 : values.Max();
            if (max <= min) max = min + 1;
            int count = data.Rows.Count;
            Func<int, double> x = i => Margin + (count < 2 ? 0 : (ChartWidth - Margin - Legend) * i / (double)(count - 1));
            Func<double, double> y = v => ChartHeight - Margin - (ChartHeight - 2 * Margin) * (v - min) / (max - min);
            Func<double, string> n = v => v.ToString("0.##", CultureInfo.InvariantCulture);

            writer.Write($"<svg width=\"{ChartWidth}\" height=\"{ChartHeight}\" xmlns=\"http://www.w3.org/2000/svg\" font-size=\"11\">");
            writer.Write($"<line x1=\"{Margin}\" y1=\"{n(y(min))}\" x2=\"{ChartWidth - Legend}\" y2=\"{n(y(min))}\" stroke=\"#888\"/>");
            writer.Write($"<text x=\"2\" y=\"{n(y(max))}\">{n(max)}</text><text x=\"2\" y=\"{n(y(min))}\">{n(min)}</text>");
            if (count > 0)
            {
                writer.Write($"<text x=\"{Margin}\" y=\"{ChartHeight - 8}\">{HttpUtility.HtmlEncode(data.Rows[0][0])}</text>");
                writer.Write($"<text x=\"{ChartWidth - Legend}\" y=\"{ChartHeight - 8}\" text-anchor=\"end\">{HttpUtility.HtmlEncode(data.Rows[count - 1][0])}</text>");
            }
            for (int c = 1; c < data.Columns.Count; c++)
            {
                string colour = Colours[(c - 1) % Colours.Length];
                var points = new List<string>();
                for (int i = 0; i < count; i++)
                    if (data.Rows[i][c] != DBNull.Value)
                        points.Add(n(x(i)) + "," + n(y(Convert.ToDouble(data.Rows[i][c]))));
                string line = string.Join(" ", points);
                if (points.Count > 0)
                    writer.Write($"<polygon points=\"{points[0].Split(',')[0]},{n(y(min))} {line} {points[points.Count - 1].Split(',')[0]},{n(y(min))}\" fill=\"{colour}\" fill-opacity=\"0.3\"/>");
                writer.Write($"<polyline data-series=\"{HttpUtility.HtmlAttributeEncode(data.Columns[c].ColumnName)}\" points=\"{line}\" fill=\"none\" stroke=\"{colour}\" stroke-width=\"2\"/>");
                writer.Write($"<text x=\"{ChartWidth - Legend + 8}\" y=\"{Margin + 14 * (c - 1)}\" fill=\"{colour}\">{HttpUtility.HtmlEncode(data.Columns[c].ColumnName)}</text>");
            }
            writer.Write("</svg>");

            writer.Write("<table border=\"1\" cellspacing=\"0\"><tr>");
            foreach (DataColumn column in data.Columns) writer.Write($"<th>{HttpUtility.HtmlEncode(column.ColumnName)}</th>");
            writer.Write("</tr>");
            foreach (DataRow row in data.Rows)
                writer.Write("<tr>" + string.Concat(row.ItemArray.Select(v => $"<td>{HttpUtility.HtmlEncode(v is double d ? n(d) : Convert.ToString(v))}</td>")) + "</tr>");
            writer.Write("</table>");
        }
    }

    /// <summary>Stand-in for GoogleChartsNGraphsControls' TimelineEvent (one event of a timeline chart): 016 only
    /// declares a list of them, so it has no members.</summary>
    public class TimelineEvent
    {
    }
}
