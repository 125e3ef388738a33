/*
 * Fills the first worksheet of an Excel report template with a title, a time-range line, a header
 * row and the contents of a DataTable, then saves the package and returns it. The template path
 * comes from the app settings key ReportTemplate, with a fixed local path used when that key is
 * absent. The shared ID value decides whether the title and header span three columns or five. The
 * data rows are written below the header in a single block assignment.
 */
using System;
using System.Linq;
using System.Web;
using System.Drawing;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.IO;
using System.Data;
using System.Configuration;


namespace SelviVo
{
    public class xuatexel
    {
        /// <summary>
        /// Loads the report template, writes a title, time range, headers and data from dt, then
        /// saves. Any exception is passed on to the caller.
        /// </summary>
        public ExcelPackage Export(DataTable dt, string thoigian,string title)
        {
            // OpenOrCreate creates an empty file at this path if it does not exist; it does not
            // throw.
            FileStream stream = new FileStream(ConfigurationManager.AppSettings["ReportTemplate"] ?? @"C:\BAO CAO CALREZA\REPORT.xlsx", FileMode.OpenOrCreate);
            ExcelPackage package = new ExcelPackage();
            try
            {
                package.Load(stream);
                // With no worksheets in the loaded workbook, workSheet1 is null.
                ExcelWorksheet workSheet1 = package.Workbook.Worksheets.FirstOrDefault();
                // When the ID equals "ID1", the title and time rows are merged across A to C with
                // three headers; any other value merges them across A to E with five headers.
                if (shared.ID == "ID1")
                {
                    workSheet1.Cells["A1"].Value = title;
                    using (ExcelRange r = workSheet1.Cells["A1:C1"])
                    {
                        r.Merge = true;
                        r.Style.Font.Bold = true;
                        r.Style.Font.Name = "Cambria";
                        r.Style.Font.Size = 18;
                        r.Style.Font.Color.Indexed = 30;
                        r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                        r.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                    }
                    using (ExcelRange r = workSheet1.Cells["A2:C2"])
                    {
                        r.Merge = true;
                        r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    }
                    workSheet1.Cells["A2"].Value = thoigian;
                    workSheet1.DefaultColWidth = 30;
                    workSheet1.Cells["A3"].Value = "Datetime";
                    workSheet1.Cells["B3"].Value = "NhietDo";
                    workSheet1.Cells["C3"].Value = "DoAm";
                    using (ExcelRange r = workSheet1.Cells["A3:C3"])
                    {
                        r.Style.Font.Bold = true;

                    }

                }
                else
                {
                    workSheet1.Cells["A1"].Value = title;
                    using (ExcelRange r = workSheet1.Cells["A1:E1"])
                    {
                        r.Merge = true;
                        r.Style.Font.Bold = true;
                        r.Style.Font.Name = "Cambria";
                        r.Style.Font.Size = 18;
                        r.Style.Font.Color.Indexed = 30;
                        r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                        r.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                    }
                    using (ExcelRange r = workSheet1.Cells["A2:E2"])
                    {
                        r.Merge = true;
                        r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    }
                    workSheet1.Cells["A2"].Value = thoigian;
                    workSheet1.DefaultColWidth = 30;
                    workSheet1.Cells["A3"].Value = "Datetime";
                    workSheet1.Cells["B3"].Value = "NhietDo";
                    workSheet1.Cells["C3"].Value = "DoAm";
                    workSheet1.Cells["D3"].Value = "NhietDo";
                    workSheet1.Cells["E3"].Value = "Doam";
                    using (ExcelRange r = workSheet1.Cells["A3:E3"])
                    {
                        r.Style.Font.Bold = true;

                    }
                }
                // Every cell is stored as its ToString text, so numbers and dates reach the sheet
                // as strings.
                object[,] data = new object[dt.Rows.Count, dt.Columns.Count];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    var _rows = dt.Rows[i];
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        if (j == 0)
                        {

                            // Only the first column gets a leading apostrophe, so a value shown as
                            // 05/01 is written as the text '05/01.
                            data[i, j] = "'" + _rows[j].ToString();
                        }
                        else
                        {
                            data[i, j] = _rows[j].ToString();
                        }

                    }
                }
                // Data begins in row 4, directly under the header row written in row 3.
                int startRowFrom = 4;
                int startColFrom = 1;
                // For example, 10 rows and 3 columns give endRowTo = 13 and endColTo = 3, so the
                // block covers A4:C13. The width follows the DataTable's own column count, not the
                // three or five header columns.
                int endRowTo = startRowFrom + dt.Rows.Count - 1;
                int endColTo = dt.Columns.Count;

                using (ExcelRange r = workSheet1.Cells[startRowFrom, startColFrom, endRowTo, endColTo])
                {
                    r.Value = data;
                    // BorderAround draws one thin outline around the whole data block, not around
                    // each cell.
                    r.Style.Border.BorderAround(ExcelBorderStyle.Thin);
                }

                // This addresses a single cell, the first column of the last data row, so only
                // that cell is centred.
                using (ExcelRange r = workSheet1.Cells[endRowTo, startColFrom])
                {
                    r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                }



                package.Save();
                stream.Dispose();
                return package;
            }
            finally
            {
                // The finally block disposes the stream when an exception escapes, so the file
                // handle is released before the exception reaches the caller.
                stream.Dispose();
            }
        }
    }

}
