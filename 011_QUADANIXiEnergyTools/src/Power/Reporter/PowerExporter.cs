/*
 * Builds an Excel power report through COM interop and saves it as a copy at FilePath. Export
 * first kills running EXCEL processes, then opens the template (or a blank workbook). It flattens
 * ReportData into one row per device on sheet 1. It splits the group DataTable into Energy and
 * Price rows for sheets 2 and 3, each of which gets a sum row and two charts. The worksheet and
 * range fields hold whichever sheet is currently being written, so the Fill and Format helpers
 * must run after Export has pointed the worksheet field at the right sheet.
 */
#pragma warning disable CS0219

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using Excel = Microsoft.Office.Interop.Excel;

namespace QUADANIX.iEnergyTools.Power.Reporter
{
    public class PowerExporter
    {
        /// <summary>
        /// Energy and price rows from the group table, set by GetDataGroup and read by Export for
        /// sheets 2 and 3; null when the table is null, empty or conversion fails.
        /// </summary>
        private object[,] dataEnergy;
        private object[,] dataPrice;
        private Excel.Application application;
        private Excel.Workbook workbook;
        private Excel.Worksheet worksheet;
        /// <summary>
        /// Last range written by a Fill method; kept as a field so Export's finally block can
        /// release it.
        /// </summary>
        private Excel.Range range;

        public string FilePath { get; set; }
        public string TemplateFilePath { get; set; }
        public DateTime FromDateTime { get; set; }
        public DateTime ToDateTime { get; set; }
        public string Title { get; set; } = "POWER REPORT";
        public string Content { get; set; } = "QUADANIX Lab";
        public string EnergyUnit { get; set; }
        public string PriceUnit { get; set; }

        /// <summary>
        /// Returns true only when every step through SaveCopyAs completes; any exception, including
        /// a null table or a missing worksheet, is swallowed and yields false.
        /// </summary>
        public bool Export(ReportData reportData, DataTable dataTableGroup)
        {
            bool success = false;

            // Every process named EXCEL on the machine is killed before the new hidden instance
            // starts, whether or not it belongs to this exporter.
            var localProc = Process.GetProcessesByName("EXCEL");
            foreach (var p in localProc)
                p.Kill();

            try
            {
                // Hidden, with screen updating and alerts off, so no dialog can block the
                // automation.
                application = new Excel.Application { Visible = false, ScreenUpdating = false, DisplayAlerts = false};
                if (File.Exists(TemplateFilePath))
                    workbook = application.Workbooks.Add(TemplateFilePath);
                else workbook = application.Workbooks.Add();

                //------FormatWorksheetPowerReport-------
                worksheet = workbook.Worksheets[1];
                worksheet.Name = "Devices";
                var dataPower = GetDataPowerReport(reportData);
                // Device rows start at A9, under the header row 8 that FormatWorksheetPowerReport
                // labels and borders.
                FillDataPowerReport(dataPower);
                FormatWorksheetPowerReport(reportData);

                // Must run before sheets 2 and 3 are filled; if it leaves dataEnergy null,
                // dataEnergy.GetLength below throws and Export returns false.
                GetDataGroup(dataTableGroup);

                //------FormatWorksheetEnergyGroupReport-------
                worksheet = workbook.Worksheets[2];
                worksheet.Name = "Energy Group";
                FillDataGroupReport(dataEnergy);
                FormatWorksheetGroupReport(dataTableGroup, dataEnergy.GetLength(0));
                worksheet.Range["A20"].Value2 = "ENERGY (" + EnergyUnit + ")";

                //------FormatWorksheetPriceGroupReport-------
                worksheet = workbook.Worksheets[3];
                worksheet.Name = "Price Group";
                FillDataGroupReport(dataPrice);
                FormatWorksheetGroupReport(dataTableGroup, dataPrice.GetLength(0));
                worksheet.Range["A20"].Value2 = "PRICE ("+ PriceUnit + ")";

                // SaveCopyAs writes the file without changing the workbook's own path, so the
                // template itself is not modified.
                workbook.SaveCopyAs(FilePath);
                success = true;
            }
            catch
            {
                success = false;
            }
            finally
            {
                // Closing with SaveChanges false discards the in-memory edits, which are already
                // saved in the copy.
                workbook?.Close(false, Missing.Value, Missing.Value);
                application?.Quit();

                ReleaseObject(range);
                // Only the last assigned worksheet (sheet 3) and the last range are still
                // referenced here for release.
                ReleaseObject(worksheet);
                ReleaseObject(workbook);
                ReleaseObject(application);
            }

            return success;
        }

        /// <summary>
        /// Flattens TimeData → GroupData → DeviceData into an 8-column array, one row per device.
        /// Columns: start, end, group name, group energy, group price, device name, device energy,
        /// device price. Group and time values repeat on each device row; the merges in
        /// FormatWorksheetPowerReport show them once.
        /// </summary>
        object[,] GetDataPowerReport(ReportData reportData)
        {
            try
            {
                if (reportData == null) return null;

                var rows = reportData.Count;
                if (rows <= 0) return null;

                int l = 0;
                // Row count comes from reportData.Count, not from counting devices. If there are
                // more devices, the index overflows and the catch returns null. If there are
                // fewer, trailing rows stay null.
                object[,] data = new object[rows, 8];
                foreach (TimeData td in reportData.TimeDataCollection)
                {
                    string SName = td.StartTime;
                    string EName = td.EndTime;
                    foreach (GroupData gd in td.GroupDataCollection)
                    {
                        string gn = gd.GroupName;
                        double ge = gd.TotalEnergy;
                        double gp = gd.TotalPrice;
                        foreach (DeviceData pd in gd.PowerDataCollection)
                        {
                            string pn = pd.DeviceName;
                            double pe = pd.Energy;
                            double pp = pd.Price;
                            data[l, 0] = SName;
                            data[l, 1] = EName;
                            data[l, 2] = gn;
                            data[l, 3] = ge;
                            data[l, 4] = gp;
                            data[l, 5] = pn;
                            data[l, 6] = pe;
                            data[l, 7] = pp;
                            l++;
                        }
                    }
                }
                return data;
            }
            catch
            {
                return null;
            }
        }

        void FillDataPowerReport(object[,] data)
        {
            if (data == null) return;

            int rows = data.GetLength(0);

            // Example: 5 rows fill A9:H13, because row = index + 9.
            range = worksheet.Range["A9", $"H{(rows + 8)}"];
            range.Value2 = data;
        }

        /// <summary>
        /// Writes the title, units, period and totals, then merges the repeated time and group
        /// cells. The walk must visit devices in the same order GetDataPowerReport emitted them.
        /// </summary>
        void FormatWorksheetPowerReport(ReportData reportData)
        {
            worksheet.Range["A2"].Value2 = Title;

            worksheet.Range["D8"].Value2 = $"Group Energy ({EnergyUnit})";
            worksheet.Range["E8"].Value2 = $"Group Price ({PriceUnit})";
            worksheet.Range["G8"].Value2 = $"Power Energy ({EnergyUnit})";
            worksheet.Range["H8"].Value2 = $"Power Price ({PriceUnit})";

            worksheet.Range["B4"].Value2 = Content ?? "";
            // Seconds are written as the literal 00, so the period is shown at minute precision.
            worksheet.Range["B5"].Value2 = $"{FromDateTime:yyyy-MM-dd HH:mm:00}";
            worksheet.Range["B6"].Value2 = $"{ToDateTime:yyyy-MM-dd HH:mm:00}";

            worksheet.Range["D5"].Value2 = $"{reportData.TotalEnergy} ({EnergyUnit})";
            worksheet.Range["D6"].Value2 = $"{reportData.TotalPrice} {PriceUnit}";

            // line is the last device row reached so far. s and e are the first rows of the
            // current time block and group block. Example: one time block with groups of 2 and 3
            // devices merges C9:C10 and C11:C13, then A9:A13, ending with s = 14.
            int line = 8;
            int s = 9, e = 9;
            foreach (TimeData td in reportData.TimeDataCollection)
            {
                foreach (GroupData gd in td.GroupDataCollection)
                {
                    foreach (DeviceData pd in gd.PowerDataCollection)
                    {
                        line++;
                    }
                    worksheet.Range[$"C{e}", $"C{line}"].Merge();
                    worksheet.Range[$"D{e}", $"D{line}"].Merge();
                    worksheet.Range[$"E{e}", $"E{line}"].Merge();

                    e = line + 1;
                }
                worksheet.Range[$"A{s}", $"A{line}"].Merge();
                worksheet.Range[$"B{s}", $"B{line}"].Merge();

                s = line + 1;
            }

            int countRow = reportData.Count;
            // Border spans header row 8 through Count + 8, matching the rows written by
            // FillDataPowerReport.
            var borders = worksheet.Range[$"A8", $"H{countRow + 8}"].Borders;
            borders[Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Excel.XlLineStyle.xlDouble;
            borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlDouble;
            borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlDouble;
            borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlDouble;
            borders[Excel.XlBordersIndex.xlInsideVertical].LineStyle = Excel.XlLineStyle.xlContinuous;
            borders[Excel.XlBordersIndex.xlInsideHorizontal].LineStyle = Excel.XlLineStyle.xlContinuous;

        }

        /// <summary>
        /// Copies every DataTable cell into a 2D array of the same shape; returns null on a null or
        /// empty table or on any exception.
        /// </summary>
        object[,] GetDataGroupReport(DataTable dataTable)
        {
            try
            {
                if (dataTable == null) return null;

                int rows = dataTable.Rows.Count;
                int cols = dataTable.Columns.Count;
                if (rows <= 0 || cols <= 0) return null;

                object[,] data = new object[rows, cols];
                for (int i = 0; i < rows; i++)
                {
                    DataRow dataRow = dataTable.Rows[i];
                    for (int j = 0; j < cols; j++)
                        data[i, j] = dataRow[j];
                }
                return data;
            }
            catch
            {
                return null;
            }
        }

        void FillDataGroupReport(object[,] data)
        {
            if (data == null) return;

            int rows = data.GetLength(0);
            int cols = data.GetLength(1);
            // Group data starts at A36 below the header row 35. Example: 4 rows × 6 columns fill
            // A36:F39.
            range = worksheet.Range[$"A36", $"{GetExcelColumnName(cols)}{rows + 35}"];
            range.Value2 = data;
        }

        /// <summary>
        /// countRow is the number of data rows on this sheet. The sum row is 36 + countRow.
        /// Example: countRow 4 gives sums in row 40 as =sum(D36:D39).
        /// </summary>
        void FormatWorksheetGroupReport(DataTable dataTable, int countRow)
        {
            int cols = dataTable.Columns.Count;
            for (int j = 0; j < cols; j++)
            {
                string name = dataTable.Columns[j].ColumnName;
                string colA = GetExcelColumnName(j + 1);

                // Only the fourth column (D) onward gets a header, a sum and AutoFit; columns A–C
                // are left to the template and the merged "Sum" label.
                if (j > 2)
                {
                    worksheet.Range[$"{colA}35"].Value2 = name;
                    worksheet.Range[$"{colA}{36 + countRow}"].Formula = $"=sum({colA}36:{colA}{35 + countRow})";
                    worksheet.Columns[j + 1].AutoFit();
                }
            }
            worksheet.Range[$"A{36 + countRow}"].Value2 = "Sum";
            worksheet.Range[$"A{36 + countRow}", $"C{36 + countRow}"].Merge();


            /* INSERT CHART */
            var chart1Range = worksheet.Range["A2", "G16"];
            // Two-area range: the header names and the sum row from column E to the last column,
            // so the pie shows one slice per column total.
            var chartData1 = worksheet.Range["E35:" + GetExcelColumnName(cols) + 35 + ",E" + (36 + countRow) + ":" + GetExcelColumnName(cols) + (36 + countRow)];

            Excel.ChartObject chartObject1 = (Excel.ChartObject)worksheet.ChartObjects(Missing.Value).Add(
                chart1Range.Left, chart1Range.Top, chart1Range.Width, chart1Range.Height);

            Excel.Chart chart1 = chartObject1.Chart;

            chart1.SetSourceData(chartData1);
            chart1.ChartType = Excel.XlChartType.xlPie;
            chart1.HasTitle = false;

            var chart2Range = worksheet.Range["A17", "G31"];
            // Source is the header row plus all data rows from column A to the last column.
            var chartData2 = worksheet.Range["A35", GetExcelColumnName(cols) + (countRow + 35)];

            Excel.ChartObject chartObject2 = (Excel.ChartObject)worksheet.ChartObjects(Missing.Value).Add(
                chart2Range.Left, chart2Range.Top, chart2Range.Width, chart2Range.Height);

            Excel.Chart chart2 = chartObject2.Chart;

            chart2.SetSourceData(chartData2);
            chart2.ChartType = Excel.XlChartType.xlColumnStacked;

            // Series 1 becomes a line with markers. The loop resets series 2 through cols − 3 to
            // stacked columns.
            Excel.Series series1 = chart2.SeriesCollection(1);
            series1.ChartType = Excel.XlChartType.xlLineMarkers;
            for (int i = 0; i < cols - 4; i++)
            {
                Excel.Series series2 = chart2.SeriesCollection(i + 2);
                series2.ChartType = Excel.XlChartType.xlColumnStacked;
            }
            // Deletes the primary category axis of chart 2.
            var secondaryAxis = chart2.Axes(Excel.XlAxisType.xlCategory, Excel.XlAxisGroup.xlPrimary);
            secondaryAxis.Delete();

            var primaryAxis = chart2.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary);

            // Row 34 is merged across all data columns, and the border frames rows 34 through the
            // sum row.
            worksheet.Range[$"A34", GetExcelColumnName(cols) + 34].Merge();
            var borders = worksheet.Range[$"A34", $"{GetExcelColumnName(cols)}{countRow + 36}"].Borders;
            borders[Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Excel.XlLineStyle.xlDouble;
            borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlDouble;
            borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlDouble;
            borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlDouble;
            borders[Excel.XlBordersIndex.xlInsideVertical].LineStyle = Excel.XlLineStyle.xlContinuous;
            borders[Excel.XlBordersIndex.xlInsideHorizontal].LineStyle = Excel.XlLineStyle.xlContinuous;
        }

        /// <summary>
        /// Splits table rows by cell text: a row is appended to dataE once for each cell equal to
        /// "Energy" and to dataP once for each cell equal to "Price". A row with neither is
        /// dropped. Any exception leaves whichever fields were already assigned.
        /// </summary>
        void GetDataGroup(DataTable dataTable)
        {
            try
            {
                dataEnergy = null;
                dataPrice = null;
                if (dataTable == null) return;

                int rows = dataTable.Rows.Count;
                int cols = dataTable.Columns.Count;
                if (rows <= 0 || cols <= 0) return;

                List<object[]> dataE = new List<object[]>();
                List<object[]> dataP = new List<object[]>();
                string checkText;
                for (int i = 0; i < rows; i++)
                {
                    object[] data = new object[cols];
                    DataRow dataRow = dataTable.Rows[i];
                    for (int j = 0; j < cols; j++)
                    {
                        
                        // The row array is added before its later cells are copied, but the list
                        // holds the same array, so later cells still appear in it.
                        data[j] = dataRow[j];
                        checkText = dataRow[j].ToString();

                        if (checkText == "Energy")
                            dataE.Add(data);
                        else if (checkText == "Price")
                            dataP.Add(data);
                    }
                }
                // Converts the jagged lists into rectangular arrays because the Value2 assignment
                // in FillDataGroupReport takes a 2D array.
                dataEnergy = new object[dataE.Count, cols];
                for (int i = 0; i < dataE.Count; i++)
                {
                    for (int j = 0; j < cols; j++)
                        dataEnergy[i, j] = dataE[i][j];
                }

                dataPrice = new object[dataP.Count, cols];
                for (int i = 0; i < dataP.Count; i++)
                {
                    for (int j = 0; j < cols; j++)
                        dataPrice[i, j] = dataP[i][j];
                }
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Converts a 1-based column number to Excel letters in bijective base 26. Example: 28 →
        /// modulo 1 gives "B", dividend 1 → modulo 0 gives "A", result "AB". Zero or negative
        /// returns an empty string.
        /// </summary>
        string GetExcelColumnName(int columnNumber)
        {
            int dividend = columnNumber;
            string columnName = String.Empty;
            while (dividend > 0)
            {
                int modulo = (dividend - 1) % 26;
                columnName = Convert.ToChar(65 + modulo).ToString() + columnName;
                dividend = (int)((dividend - modulo) / 26);
            }
            return columnName;
        }

        /// <summary>
        /// Releases one COM reference when obj is not null, then forces a collection and waits for
        /// finalizers so runtime wrappers for the Excel objects are cleaned up.
        /// </summary>
        void ReleaseObject(object obj)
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

        /// <summary>
        /// Late-bound call of the COM object's Run member through reflection, passing oRunArgs as
        /// the arguments.
        /// </summary>
        private void RunMacro(object oApp, object[] oRunArgs)
        {
            oApp.GetType().InvokeMember("Run",BindingFlags.Default | BindingFlags.InvokeMethod,null,oApp,oRunArgs);
        }
    }
}
