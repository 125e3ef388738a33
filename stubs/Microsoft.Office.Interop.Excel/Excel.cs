// Stand-in for Excel's interop assembly Microsoft.Office.Interop.Excel. Excel is a host program and there is no
// COM here, so these classes hold the members that 011's exporters call and hand the work on to EPPlus: a workbook
// is read from its template, filled (values, formulas, merges, borders, charts) and written by SaveCopyAs.
// Excel's indexed properties (Worksheet.Range[...], Range.Borders[...], Worksheet.Columns[...]) are properties
// returning a small object with an indexer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OfficeOpenXml;
using OfficeOpenXml.Drawing.Chart;
using OfficeOpenXml.Style;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Cell values, formulas, merges and borders go into the EPPlus sheet straight away, while
    /// ChartObjects.Add only records a chart, which the first SaveCopyAs draws before it calculates
    /// and writes the file. Close and Quit dispose the package without saving anything.
    /// </summary>
    public enum XlBordersIndex
    {
        xlEdgeLeft = 7,
        xlEdgeTop = 8,
        xlEdgeBottom = 9,
        xlEdgeRight = 10,
        xlInsideVertical = 11,
        xlInsideHorizontal = 12
    }

    public enum XlLineStyle
    {
        xlContinuous = 1,
        xlDouble = -4119
    }

    public enum XlChartType
    {
        xlPie = 5,
        xlColumnStacked = 52,
        xlLineMarkers = 65
    }

    public enum XlAxisType
    {
        xlCategory = 1,
        xlValue = 2
    }

    public enum XlAxisGroup
    {
        xlPrimary = 1
    }

    public class Application
    {
        /// <summary>
        /// These three are plain stored flags with no effect here, unlike Excel, where they show
        /// the window, redraw the screen and show prompts.
        /// </summary>
        public bool Visible { get; set; }
        public bool ScreenUpdating { get; set; }
        public bool DisplayAlerts { get; set; }
        public Workbooks Workbooks { get; } = new Workbooks();

        public void Quit()
        {
            foreach (Workbook workbook in Workbooks.Open.ToList())
                workbook.Close(false, null, null);
        }
    }

    public class Workbooks
    {
        internal List<Workbook> Open { get; } = new List<Workbook>();

        /// <summary>A new workbook of one sheet.</summary>
        public Workbook Add()
        {
            var package = new ExcelPackage();
            package.Workbook.Worksheets.Add("Sheet1");
            return Opened(new Workbook(this, package));
        }

        /// <summary>A new workbook made from the template file, which stays as it is.</summary>
        public Workbook Add(string Template)
        {
            if (!File.Exists(Template)) throw new FileNotFoundException("Template not found.", Template);
            return Opened(new Workbook(this, new ExcelPackage(new MemoryStream(File.ReadAllBytes(Template)))));
        }

        private Workbook Opened(Workbook workbook)
        {
            Open.Add(workbook);
            return workbook;
        }
    }

    public class Workbook
    {
        private readonly Workbooks owner;
        private readonly ExcelPackage package;
        private readonly Dictionary<ExcelWorksheet, Worksheet> worksheets = new Dictionary<ExcelWorksheet, Worksheet>();

        internal Workbook(Workbooks owner, ExcelPackage package)
        {
            this.owner = owner;
            this.package = package;
        }

        public Sheets Worksheets => new Sheets(this);

        /// <summary>The index-th sheet (from 1).</summary>
        internal Worksheet Sheet(int index)
        {
            ExcelWorksheet sheet = package.Workbook.Worksheets.ElementAt(index - 1);
            if (!worksheets.TryGetValue(sheet, out Worksheet worksheet))
                worksheets[sheet] = worksheet = new Worksheet(sheet);
            return worksheet;
        }

        /// <summary>Draws the charts, works out the formulas and writes the workbook to the file.</summary>
        public void SaveCopyAs(string Filename)
        {
            foreach (Worksheet worksheet in worksheets.Values)
                worksheet.DrawCharts();
            package.Workbook.Calculate();
            File.WriteAllBytes(Filename, package.GetAsByteArray());
        }

        /// <summary>
        /// SaveChanges and Filename are ignored and nothing is written, unlike Excel, which saves
        /// the workbook when SaveChanges is true.
        /// </summary>
        public void Close(bool SaveChanges, object Filename, object RouteWorkbook)
        {
            owner.Open.Remove(this);
            package.Dispose();
        }
    }

    public class Sheets
    {
        private readonly Workbook workbook;

        internal Sheets(Workbook workbook)
        {
            this.workbook = workbook;
        }

        public Worksheet this[int Index] => workbook.Sheet(Index);
    }

    public class Worksheet
    {
        private readonly List<ChartObject> chartObjects = new List<ChartObject>();
        private bool drawn;

        internal Worksheet(ExcelWorksheet sheet)
        {
            Sheet = sheet;
        }

        internal ExcelWorksheet Sheet { get; }

        public string Name
        {
            get { return Sheet.Name; }
            set { Sheet.Name = value; }
        }

        /// <summary>Range["A1"], Range["A1:B2"], Range["A1:B2,D1:E2"] or Range["A1", "B2"].</summary>
        public RangeIndexer Range => new RangeIndexer(this);

        /// <summary>Columns[n] is the n-th column.</summary>
        public ColumnIndexer Columns => new ColumnIndexer(this);

        /// <summary>
        /// Index is ignored and the whole collection comes back, unlike Excel, where a given Index
        /// returns a single ChartObject.
        /// </summary>
        public ChartObjects ChartObjects(object Index) => new ChartObjects(this, chartObjects);

        /// <summary>EPPlus takes a chart's type when it is made, so the charts are made once their settings are all known.</summary>
        internal void DrawCharts()
        {
            // Charts are drawn only on the first save, so a chart added or changed after it is
            // missing from later copies, unlike Excel, where every save holds the charts as they
            // stand.
            if (drawn) return;
            drawn = true;
            for (int i = 0; i < chartObjects.Count; i++)
                chartObjects[i].Draw("Chart " + (i + 1));
        }

        // Excel's default sizes: a column width in characters of 7 pixels plus 5 pixels, rows in points.
        internal double ColumnWidth(int column) => Math.Truncate((256 * Sheet.Column(column).Width + Math.Truncate(128.0 / 7)) / 256 * 7) * 0.75;

        internal double RowHeight(int row) => Sheet.Row(row).Height;
    }

    public class RangeIndexer
    {
        private readonly Worksheet worksheet;

        internal RangeIndexer(Worksheet worksheet)
        {
            this.worksheet = worksheet;
        }

        public Range this[string Cell1] => new Range(worksheet, Cell1.Split(',').Select(area => new ExcelAddress(area)).ToArray());

        public Range this[string Cell1, string Cell2]
        {
            get
            {
                var first = new ExcelAddress(Cell1);
                var second = new ExcelAddress(Cell2);
                return new Range(worksheet, new ExcelAddress(Math.Min(first.Start.Row, second.Start.Row), Math.Min(first.Start.Column, second.Start.Column),
                    Math.Max(first.End.Row, second.End.Row), Math.Max(first.End.Column, second.End.Column)));
            }
        }
    }

    public class ColumnIndexer
    {
        private readonly Worksheet worksheet;

        internal ColumnIndexer(Worksheet worksheet)
        {
            this.worksheet = worksheet;
        }

        public Range this[int Index] => new Range(worksheet, new ExcelAddress(1, Index, ExcelPackage.MaxRows, Index));
    }

    public class Range
    {
        private readonly Worksheet worksheet;

        internal Range(Worksheet worksheet, params ExcelAddress[] areas)
        {
            this.worksheet = worksheet;
            Areas = areas;
        }

        /// <summary>The areas of the address, several when it was given with commas; the first counts for the cells.</summary>
        internal ExcelAddress[] Areas { get; }

        internal ExcelAddress Address => Areas[0];

        internal ExcelWorksheet Sheet => worksheet.Sheet;

        private ExcelRange Cells => worksheet.Sheet.Cells[Address.Start.Row, Address.Start.Column, Address.End.Row, Address.End.Column];

        /// <summary>A cell's value; set with one value for every cell or with a two-dimensional array from the first cell.</summary>
        public object Value2
        {
            get { return Cells.Value; }
            set
            {
                var data = value as object[,];
                for (int row = Address.Start.Row; row <= Address.End.Row; row++)
                    for (int column = Address.Start.Column; column <= Address.End.Column; column++)
                    {
                        int i = row - Address.Start.Row, j = column - Address.Start.Column;
                        // Cells beyond a smaller array are set empty here, while Excel fills them
                        // with #N/A.
                        object cell = data == null ? value : i < data.GetLength(0) && j < data.GetLength(1) ? data[i, j] : null;
                        worksheet.Sheet.Cells[row, column].Value = cell is DBNull ? null : cell;
                    }
            }
        }

        /// <summary>A formula such as "=sum(A1:A3)".</summary>
        public object Formula
        {
            // A cell with no formula reads as "=" here, while Excel gives its constant value as
            // text, or "" for an empty cell.
            get { return "=" + Cells.Formula; }
            // Text without a leading "=" is still stored as a formula here, where Excel would
            // store it as a constant.
            set { Cells.Formula = value?.ToString().TrimStart('='); }
        }

        public double Left => Enumerable.Range(1, Address.Start.Column - 1).Sum(worksheet.ColumnWidth);

        public double Top => Enumerable.Range(1, Address.Start.Row - 1).Sum(worksheet.RowHeight);

        public double Width => Enumerable.Range(Address.Start.Column, Address.End.Column - Address.Start.Column + 1).Sum(worksheet.ColumnWidth);

        public double Height => Enumerable.Range(Address.Start.Row, Address.End.Row - Address.Start.Row + 1).Sum(worksheet.RowHeight);

        public Borders Borders => new Borders(worksheet.Sheet, Address);

        /// <summary>Merges the cells into one; merged areas that overlap it are unmerged first.</summary>
        public void Merge()
        {
            if (Address.Start.Row == Address.End.Row && Address.Start.Column == Address.End.Column) return;
            foreach (string merged in worksheet.Sheet.MergedCells.Where(m => m != null).ToList())
            {
                var other = new ExcelAddress(merged);
                if (other.Start.Row <= Address.End.Row && other.End.Row >= Address.Start.Row &&
                    other.Start.Column <= Address.End.Column && other.End.Column >= Address.Start.Column)
                    worksheet.Sheet.Cells[merged].Merge = false;
            }
            Cells.Merge = true;
        }

        public void AutoFit()
        {
            worksheet.Sheet.Cells[Address.Address].AutoFitColumns();
        }
    }

    public class Borders
    {
        private readonly ExcelWorksheet sheet;
        private readonly ExcelAddress address;

        internal Borders(ExcelWorksheet sheet, ExcelAddress address)
        {
            this.sheet = sheet;
            this.address = address;
        }

        public Border this[XlBordersIndex Index] => new Border(sheet, address, Index);
    }

    public class Border
    {
        private readonly ExcelWorksheet sheet;
        private readonly ExcelAddress address;
        private readonly XlBordersIndex index;
        private XlLineStyle lineStyle;

        internal Border(ExcelWorksheet sheet, ExcelAddress address, XlBordersIndex index)
        {
            this.sheet = sheet;
            this.address = address;
            this.index = index;
        }

        /// <summary>Draws this edge, or the lines between the cells, of the range.</summary>
        public XlLineStyle LineStyle
        {
            // Each Borders[...] access makes a new Border, so reading this gives 0 unless it was
            // set on the same object, while Excel reads the style the cells have.
            get { return lineStyle; }
            set
            {
                lineStyle = value;
                ExcelBorderStyle style = value == XlLineStyle.xlDouble ? ExcelBorderStyle.Double : ExcelBorderStyle.Thin;
                int top = address.Start.Row, left = address.Start.Column, bottom = address.End.Row, right = address.End.Column;
                switch (index)
                {
                    case XlBordersIndex.xlEdgeLeft: sheet.Cells[top, left, bottom, left].Style.Border.Left.Style = style; break;
                    case XlBordersIndex.xlEdgeTop: sheet.Cells[top, left, top, right].Style.Border.Top.Style = style; break;
                    case XlBordersIndex.xlEdgeBottom: sheet.Cells[bottom, left, bottom, right].Style.Border.Bottom.Style = style; break;
                    case XlBordersIndex.xlEdgeRight: sheet.Cells[top, right, bottom, right].Style.Border.Right.Style = style; break;
                    case XlBordersIndex.xlInsideVertical:
                        if (right > left) sheet.Cells[top, left, bottom, right - 1].Style.Border.Right.Style = style;
                        break;
                    case XlBordersIndex.xlInsideHorizontal:
                        if (bottom > top) sheet.Cells[top, left, bottom - 1, right].Style.Border.Bottom.Style = style;
                        break;
                }
            }
        }
    }

    public class ChartObjects
    {
        private readonly Worksheet worksheet;
        private readonly List<ChartObject> chartObjects;

        internal ChartObjects(Worksheet worksheet, List<ChartObject> chartObjects)
        {
            this.worksheet = worksheet;
            this.chartObjects = chartObjects;
        }

        /// <summary>A new chart at the position and size given in points.</summary>
        public ChartObject Add(double Left, double Top, double Width, double Height)
        {
            var chartObject = new ChartObject(worksheet, Left, Top, Width, Height);
            chartObjects.Add(chartObject);
            return chartObject;
        }
    }

    public class ChartObject
    {
        private readonly Worksheet worksheet;
        private readonly double left, top, width, height;

        internal ChartObject(Worksheet worksheet, double left, double top, double width, double height)
        {
            this.worksheet = worksheet;
            this.left = left;
            this.top = top;
            this.width = width;
            this.height = height;
        }

        public Chart Chart { get; } = new Chart();

        internal void Draw(string name)
        {
            ExcelChart chart = Chart.Draw(worksheet.Sheet, name);
            if (chart == null) return;
            int column = 1, row = 1;
            double x = left, y = top;
            while (x >= worksheet.ColumnWidth(column)) x -= worksheet.ColumnWidth(column++);
            while (y >= worksheet.RowHeight(row)) y -= worksheet.RowHeight(row++);
            chart.SetPosition(row - 1, (int)(y / 0.75), column - 1, (int)(x / 0.75));
            chart.SetSize((int)(width / 0.75), (int)(height / 0.75));
        }
    }

    /// <summary>
    /// A chart over its source data: two areas give one series (names, then values); one area gives a series per
    /// column of numbers, named by its first row, over the first column of text as categories.
    /// </summary>
    public class Chart
    {
        private readonly List<Series> series = new List<Series>();
        private readonly Dictionary<XlAxisType, Axis> axes = new Dictionary<XlAxisType, Axis>();
        /// <summary>
        /// A new chart here is stacked columns, whereas Excel's default is clustered columns.
        /// </summary>
        private XlChartType chartType = XlChartType.xlColumnStacked;

        public bool HasTitle { get; set; }

        /// <summary>The type of the chart and of all its series.</summary>
        public XlChartType ChartType
        {
            get { return chartType; }
            set
            {
                chartType = value;
                foreach (Series item in series) item.ChartType = value;
            }
        }

        public void SetSourceData(Range Source)
        {
            series.Clear();
            List<ExcelAddress> areas = Source.Areas.ToList();
            if (areas.Count == 2)
            {
                series.Add(new Series { ChartType = chartType, Values = areas[1].Address, Categories = areas[0].Address });
                return;
            }

            ExcelAddress area = areas[0];
            int categoryColumn = 0;
            for (int column = area.Start.Column; column <= area.End.Column; column++)
            {
                string values = ExcelCellBase.GetAddress(area.Start.Row + 1, column, area.End.Row, column);
                if (Source.Sheet.Cells[area.Start.Row + 1, column].Value is string)
                {
                    if (categoryColumn == 0) categoryColumn = column;
                    continue;
                }
                series.Add(new Series { ChartType = chartType, Values = values, NameCell = ExcelCellBase.GetAddress(area.Start.Row, column) });
            }
            foreach (Series item in series)
                item.Categories = categoryColumn == 0 ? null : ExcelCellBase.GetAddress(area.Start.Row + 1, categoryColumn, area.End.Row, categoryColumn);
        }

        /// <summary>The index-th series (from 1).</summary>
        public Series SeriesCollection(int Index) => series[Index - 1];

        public Axis Axes(XlAxisType Type, XlAxisGroup AxisGroup)
        {
            if (!axes.TryGetValue(Type, out Axis axis)) axes[Type] = axis = new Axis();
            return axis;
        }

        internal ExcelChart Draw(ExcelWorksheet sheet, string name)
        {
            if (series.Count == 0) return null;
            // The chart's own type first, then one more chart in the plot area for each other type of series.
            var types = new List<XlChartType> { chartType };
            types.AddRange(series.Select(s => s.ChartType).Distinct().Where(t => t != chartType));
            ExcelChart chart = sheet.Drawings.AddChart(name, TypeOf(chartType));
            foreach (XlChartType type in types)
            {
                ExcelChart part = type == chartType ? chart : chart.PlotArea.ChartTypes.Add(TypeOf(type));
                foreach (Series item in series.Where(s => s.ChartType == type))
                {
                    ExcelChartSerie serie = part.Series.Add(item.Values, item.Categories);
                    if (item.NameCell != null) serie.Header = sheet.Cells[item.NameCell].Text;
                }
            }
            if (HasTitle) chart.Title.Text = series[0].NameCell == null ? "" : sheet.Cells[series[0].NameCell].Text;
            if (chart.XAxis != null && axes.TryGetValue(XlAxisType.xlCategory, out Axis category)) chart.XAxis.Deleted = category.Deleted;
            if (chart.YAxis != null && axes.TryGetValue(XlAxisType.xlValue, out Axis value)) chart.YAxis.Deleted = value.Deleted;
            return chart;
        }

        private static eChartType TypeOf(XlChartType type)
        {
            switch (type)
            {
                case XlChartType.xlPie: return eChartType.Pie;
                case XlChartType.xlLineMarkers: return eChartType.LineMarkers;
                default: return eChartType.ColumnStacked;
            }
        }
    }

    public class Series
    {
        public XlChartType ChartType { get; set; }

        internal string Values { get; set; }

        internal string Categories { get; set; }

        internal string NameCell { get; set; }
    }

    public class Axis
    {
        internal bool Deleted { get; private set; }

        public void Delete()
        {
            Deleted = true;
        }
    }
}
