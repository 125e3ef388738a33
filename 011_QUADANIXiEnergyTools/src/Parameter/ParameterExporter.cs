/*
 * Writes a DataTable into an Excel workbook made from a template and saves a copy to a file,
 * returning whether it worked. Export ends every running Excel process and opens a hidden Excel
 * instance. It then runs GetData, FillData and FormatWorksheet in that order on the first sheet.
 * The shared fields hold the COM objects of the current export, and the finally block closes,
 * releases and nulls them so each call starts with none. Data goes from row 9 down, column headers
 * sit on row 8, and the title and period details fill rows 2 to 6.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;

namespace QUADANIX.iEnergyTools.Parameter
{
    public class ParameterExporter
    {
        /// <summary>
        /// Excel COM objects of the export in progress. Export and FillData set them, and Export's
        /// finally block releases them and sets them to null.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Application application;
        private Workbook workbook;
        private Worksheet worksheet;
        private Range range;

        public string Title { get; set; } = "PARAMETER REPORT";
        public string Content { get; set; }
        public string FilePath { get; set; }
        public string TemplateFilePath { get; set; }
        /// <summary>
        /// Start and end of the reported period, written to B5 and B6.
        /// </summary>
        public DateTime FromDateTime { get; set; }
        public DateTime ToDateTime { get; set; }

        /// <summary>
        /// Returns true only when every step up to SaveCopyAs finishes, and any exception gives
        /// false. A null table makes FormatWorksheet throw, so that case also ends as false.
        /// </summary>
        public bool Export(DataTable datatable)
        {
            // Kill all instance EXCEL
            foreach (var process in Process.GetProcessesByName("EXCEL"))
                process.Kill();

            var isExportSuccess = false;

            try
            {
                application = new Microsoft.Office.Interop.Excel.Application
                {
                    Visible = false,
                    ScreenUpdating = false,
                    DisplayAlerts = false
                };
                // The template keeps its own layout and styles; only its first sheet is used, and
                // that sheet is renamed.
                workbook = application.Workbooks.Add(TemplateFilePath);
                worksheet = workbook.Worksheets[1];
                worksheet.Name = "Data";

                // Get data
                var data = GetData(datatable);

                // Fill to worksheet
                FillData(data);

                // Format excel
                FormatWorksheet(datatable);

                // SaveCopyAs writes to FilePath while the open workbook itself stays unsaved,
                // which is why Close in the finally block passes false.
                workbook.SaveCopyAs(FilePath);
                isExportSuccess = true;
            }
            catch
            {
                isExportSuccess = false;
            }
            finally
            {
                // Release resource
                workbook?.Close(false, Missing.Value, Missing.Value);
                // Close and Quit run before the releases. The null-conditional calls cover a
                // failure that happened before the workbook or application existed.
                application?.Quit();
                ReleaseObject(range);
                ReleaseObject(worksheet);
                ReleaseObject(workbook);
                ReleaseObject(application);
                range = null; worksheet = null; workbook = null; application = null;
            }

            return isExportSuccess;
        }

        /// <summary>
        /// Copies cell values row by row into a [rows, columns] array, the shape Excel takes for a
        /// block assignment. Returns null for a null table, for a table with no rows or no columns,
        /// or for any failure while copying.
        /// </summary>
        private object[,] GetData(DataTable dataTable)
        {
            try
            {
                if (dataTable == null) return null;
                var rows = dataTable.Rows.Count;
                var columns = dataTable.Columns.Count;
                if (rows <= 0 || columns <= 0) return null;

                var data = new object[rows, columns];
                for (var i = 0; i < rows; i++)
                {
                    var row = dataTable.Rows[i];
                    for (var j = 0; j < columns; j++)
                    {
                        data[i, j] = row[j];
                    }
                }
                return data;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// A null array writes nothing. For 5 rows and 3 columns the target range is A9:C13, so
        /// data row i lands on sheet row i + 9.
        /// </summary>
        private void FillData(object[,] data)
        {
            if (data == null) return;

            // Get total rows, columns
            var rows = data.GetLength(0);
            var columns = data.GetLength(1);

            // Get range fullfil data
            range = worksheet.Range[$"A9", $"{GetExcelColumnName(columns)}{rows + 8}"];
            range.Value2 = data;
        }

        private void FormatWorksheet(DataTable dataTable)
        {
            // Get total rows, columns
            var rows = dataTable.Rows.Count;
            var columns = dataTable.Columns.Count;

            #region Exporter Title

            worksheet.Range["A2"].Value2 = Title;
            // Merges row 2 from column A to the last data column so the title spans the table's
            // width; 4 columns merge A2:D2.
            worksheet.Range["A2", $"{GetExcelColumnName(columns)}2"].Merge();

            #endregion

            #region Export Detail

            worksheet.Range["B4"].Value2 = Content ?? "";
            // The format writes a literal 00 for seconds, so 14:05:37 appears as 14:05:00.
            worksheet.Range["B5"].Value2 = $"{FromDateTime:yyyy-MM-dd HH:mm:00}";
            worksheet.Range["B6"].Value2 = $"{ToDateTime:yyyy-MM-dd HH:mm:00}";

            #endregion
            
            #region Header

            for (var i = 0; i < columns; i++)
            {
                var columnName = dataTable.Columns[i].ColumnName;
                var columnIndex = GetExcelColumnName(i + 1);
                // Table column i becomes header cell i + 1 on row 8; the third column goes to C8.
                worksheet.Range[$"{columnIndex}8"].Value2 = columnName;
            }

            for (var i = 0; i < rows; i++)
            {
                // A merge starts only on every third row. At i = 0 it merges A9:A11 and B9:B11,
                // and at i = 3 it merges A12:A14 and B12:B14. Columns A and B then show one value
                // per block of three rows, matching reports with three rows per time window.
                if (i % 3 != 0) continue;
                worksheet.Range[$"A{9 + i}", $"A{11 + i}"].Merge();
                worksheet.Range[$"B{9 + i}", $"B{11 + i}"].Merge();
            }
            
            #endregion

            #region Border

            // The border box runs from header row 8 to the last data row, with double outer lines
            // and single inner lines.
            var borders = worksheet.Range[$"A8", $"{GetExcelColumnName(columns)}{rows + 8}"].Borders;
            borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlDouble;
            borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlDouble;
            borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlDouble;
            borders[XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlDouble;
            borders[XlBordersIndex.xlInsideVertical].LineStyle = XlLineStyle.xlContinuous;
            borders[XlBordersIndex.xlInsideHorizontal].LineStyle = XlLineStyle.xlContinuous;

            #endregion
        }

        /// <summary>
        /// Turns a 1-based column number into letters in base 26 with no zero digit. For 28, modulo
        /// 27 % 26 = 1 gives B and the dividend becomes (28 - 1) / 26 = 1. Then modulo 0 gives A
        /// and the dividend becomes 0, so the result is AB. Zero or a negative number gives an
        /// empty string.
        /// </summary>
        private string GetExcelColumnName(int columnNumber)
        {
            var dividend = columnNumber;
            var columnName = string.Empty;

            while (dividend > 0)
            {
                var modulo = (dividend - 1)%26;
                columnName = Convert.ToChar(65 + modulo) + columnName;
                dividend = (dividend - modulo)/26;
            }

            return columnName;
        }

        /// <summary>
        /// Releases one COM reference when obj is not null and ignores any error. It always forces
        /// a full garbage collection and waits for pending finalizers, even for a null argument.
        /// </summary>
        private void ReleaseObject(object obj)
        {
            try
            {
                if (obj != null)
                    Marshal.ReleaseComObject(obj);
                obj = null;
            }
            catch
            {
                obj = null;
            }
            finally
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }
    }
}
