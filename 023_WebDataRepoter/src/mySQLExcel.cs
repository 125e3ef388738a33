using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using OfficeOpenXml;
using OfficeOpenXml.Drawing.Chart;
using OfficeOpenXml.Style;

namespace WebDataRepoter
{
    /// <summary>
    /// Writes the table DataTableName of DataSet to SavePath + FileName + ".xls": the title, the column labels, the
    /// rows, each column after the first in its colour of BGColor, and a chart of those columns over the first
    /// (ChartType Bar, Column, Line or Scatter; None for no chart). The workbook is the one EPPlus writes (Excel 2007
    /// and later), whatever ExcelVer names. GetMaxCol, GetMaxRow and GetColLabel run before Export.
    /// </summary>
    public class mySQLExcel
    {
        #region Properties
        public string SavePath { get; set; } = "";
        public string FileName { get; set; } = "Report";
        public DataSet DataSet { get; set; }
        public List<string> BGColor { get; set; } = new List<string>();
        public string ChartType { get; set; } = "None";
        public string Title { get; set; } = "";
        public string DataTableName { get; set; } = "dl";
        public string ExcelVer { get; set; } = "xlExcel9795";
        #endregion

        protected int _MaxCol, _MaxRow;
        protected List<string> _ColLabel = new List<string>();

        public void GetMaxCol()
        {
            _MaxCol = DataSet.Tables[DataTableName].Columns.Count;
        }

        public void GetMaxRow()
        {
            _MaxRow = DataSet.Tables[DataTableName].Rows.Count;
        }

        public void GetColLabel()
        {
            _ColLabel.Clear();
            foreach (DataColumn column in DataSet.Tables[DataTableName].Columns)
                _ColLabel.Add(column.ColumnName);
        }

        public void Export()
        {
            DataTable table = DataSet.Tables[DataTableName];
            using (ExcelPackage package = new ExcelPackage())
            {
                ExcelWorksheet sheet = package.Workbook.Worksheets.Add(DataTableName);
                sheet.Cells[1, 1].Value = Title;
                using (ExcelRange r = sheet.Cells[1, 1, 1, _MaxCol])
                {
                    r.Merge = true;
                    r.Style.Font.Bold = true;
                    r.Style.Font.Name = "Cambria";
                    r.Style.Font.Size = 18;
                    r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                }
                for (int c = 0; c < _MaxCol; c++)
                    sheet.Cells[2, c + 1].Value = _ColLabel[c];
                sheet.Cells[2, 1, 2, _MaxCol].Style.Font.Bold = true;
                // Data starts on row 3; numbers are written as numbers, so that the chart can draw them.
                for (int i = 0; i < _MaxRow; i++)
                {
                    for (int c = 0; c < _MaxCol; c++)
                    {
                        object value = table.Rows[i][c];
                        double number;
                        if (value is DateTime)
                            sheet.Cells[i + 3, c + 1].Style.Numberformat.Format = "dd/MM/yyyy HH:mm:ss";
                        else if (double.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                            value = number;
                        sheet.Cells[i + 3, c + 1].Value = value == DBNull.Value ? null : value;
                    }
                }
                // Column c (from the second) takes BGColor[c - 1], as the grids of iDataReporter do.
                for (int c = 1; c < _MaxCol && c - 1 < BGColor.Count; c++)
                {
                    using (ExcelRange r = sheet.Cells[2, c + 1, _MaxRow + 2, c + 1])
                    {
                        r.Style.Fill.PatternType = ExcelFillStyle.Solid;
                        r.Style.Fill.BackgroundColor.SetColor(Color.FromName(BGColor[c - 1]));
                    }
                }
                sheet.Cells[2, 1, _MaxRow + 2, _MaxCol].AutoFitColumns();
                AddChart(sheet);
                package.SaveAs(new FileInfo(SavePath + FileName + ".xls"));
            }
        }

        private void AddChart(ExcelWorksheet sheet)
        {
            eChartType type;
            switch (ChartType)
            {
                case "Bar": type = eChartType.BarClustered; break;
                case "Column": type = eChartType.ColumnClustered; break;
                case "Line": type = eChartType.Line; break;
                case "Scatter": type = eChartType.XYScatter; break;
                default: return;
            }
            if (_MaxRow == 0 || _MaxCol < 2) return;
            ExcelChart chart = sheet.Drawings.AddChart("Chart", type);
            chart.Title.Text = Title;
            chart.SetPosition(1, 0, _MaxCol + 1, 0);
            chart.SetSize(640, 360);
            for (int c = 2; c <= _MaxCol; c++)
            {
                ExcelChartSerie serie = chart.Series.Add(sheet.Cells[3, c, _MaxRow + 2, c], sheet.Cells[3, 1, _MaxRow + 2, 1]);
                serie.Header = _ColLabel[c - 1];
            }
        }
    }
}
