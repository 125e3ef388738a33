/*
 * Fills database tables through PowerLogConnector and ParameterLogConnector, hosts iPowerReporter
 * and iParameterReporter on a shown form, then drives their controls by name with Find and
 * PerformClick. It compares the grids and charts with expected values, then reads the exported
 * workbooks back with ExcelPackage. Each report test drops its database before it starts and again
 * in finally. The last theory opens both history-tag editors through EditValue and drives their
 * dialogs with WithDialog.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using OfficeOpenXml;
using QUADANIX.iEnergyTools;
using QUADANIX.iEnergyTools.Core;
using QUADANIX.iEnergyTools.Parameter;
using QUADANIX.iEnergyTools.Parameter.Reporter;
using QUADANIX.iEnergyTools.Power;
using QUADANIX.iEnergyTools.Power.Reporter;
using QUADANIX.iEnergyTools.Price.ThreeRate.Calculator;
using QUADANIX.ToolExtensions.Control;
using Xunit;
using static QUADANIX.Tests.EnergySupport;
using static QUADANIX.Tests.TestSupport;

namespace QUADANIX.Tests
{
    /// <summary>The two reports on a shown form, over rows in MariaDB, and the two history-tag editors.</summary>
    public class ReportAndEditorTests
    {
        /// <summary>
        /// Every logged row starts at this hour, at minute 0 or 1.
        /// </summary>
        static readonly DateTime Ten = new DateTime(2024, 5, 13, 10, 0, 0);
        /// <summary>
        /// The export templates are read from a Reports folder next to the test binaries.
        /// </summary>
        static readonly string Reports = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports");

        /// <summary>
        /// Fill docking sizes the report to the form. DoEvents runs pending messages, so the
        /// report's controls exist and are laid out before the test reads or clicks them.
        /// </summary>
        static Form Host(Control report)
        {
            var form = new Form { ClientSize = new System.Drawing.Size(840, 560) };
            report.Dock = DockStyle.Fill;
            form.Controls.Add(report);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Gives one array of cell values per grid row, in display order, so whole grids can be
        /// compared at once.
        /// </summary>
        static object[][] Cells(DataGridView grid) =>
            grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray()).ToArray();

        /// <summary>
        /// Writes one record spanning minute:00 to minute:59 after 10 o'clock and asserts the write
        /// succeeded; by default it is positive, per minute and on the 13th.
        /// </summary>
        static void Log(PowerLogConnector connector, int minute, string group, string device, PowerDataType type, double value, Direction direction = Direction.Positive,
            TimeUnit unit = TimeUnit.Minute, int day = 13) =>
            Assert.True(connector.UpdateDataFiled(new PowerField
            {
                StartTime = new DateTime(2024, 5, day, 10, minute, 0), EndTime = new DateTime(2024, 5, day, 10, minute, 59), GroupName = group, DeviceName = device,
                DeviceTagName = "Plant." + device, Value = value, Direction = direction, DataType = type, TimeUnit = unit
            }));

        [Fact]
        public void PowerReporterQueriesDeviceAndGroupGridsAndChartsAndExportsTheWorkbook()
        {
            const string db = "t011_power_report";
            // Dropping first keeps rows from an earlier run out of the totals.
            DropDatabase(db);
            var connector = new PowerLogConnector(Database(db, "power_log"));
            Assert.True(connector.CreateDatabaseIfNotExists() && connector.CreateTableIfNotExists());
            Log(connector, 0, "Pumps", "Pump 1", PowerDataType.Energy, 1.5);
            Log(connector, 0, "Pumps", "Pump 1", PowerDataType.Price, 3000);
            Log(connector, 0, "Pumps", "Pump 2", PowerDataType.Energy, 2.5);
            Log(connector, 0, "Pumps", "Pump 2", PowerDataType.Price, 5000);
            Log(connector, 0, "Fans", "Fan 1", PowerDataType.Energy, 0.5);
            Log(connector, 0, "Fans", "Fan 1", PowerDataType.Price, 1000);
            // The negative direction is expected back as −0.2 energy with no price.
            Log(connector, 0, "Fans", "Inverter", PowerDataType.Energy, 0.2, Direction.Negative);
            Log(connector, 1, "Pumps", "Pump 1", PowerDataType.Energy, 1.0);
            Log(connector, 1, "Fans", "Fan 1", PowerDataType.Energy, 0.25);
            // Not in the report: a group not asked for, another period length, another day.
            Log(connector, 0, "Lights", "Lamp", PowerDataType.Energy, 9);
            Log(connector, 0, "Pumps", "Pump 1", PowerDataType.Energy, 9, unit: TimeUnit.Hour);
            Log(connector, 0, "Pumps", "Pump 1", PowerDataType.Energy, 9, day: 12);

            // The blank group name adds no series; the chart holds only Pumps, Fans and the total.
            var reporter = new iPowerReporter
            {
                GroupNames = new[] { "Pumps", "Fans", " " }, TimeUnit = TimeUnit.Minute, DatabaseLog = Database(db, "power_log"),
                TemplateFilePath = Path.Combine(Reports, "iEnergyTool_EnergyTemplate.xlsm"),
            };
            Form form = Host(reporter);
            try
            {
                reporter.FromDateTime = Ten.Date;
                // The range covers the whole day up to 23:00, so both logged minutes fall inside
                // it.
                reporter.ToDateTime = Ten.Date.AddHours(23);
                // Ticking ckbCheckAll selects every group before the query.
                Find<CheckBox>(reporter, "ckbCheckAll").Checked = true;
                Find<Button>(reporter, "btnQuery").PerformClick();

                // 1.5 + 2.5 + 0.5 − 0.2 + 1.0 + 0.25 = 5.55 and 3000 + 5000 + 1000 = 9000; N3
                // follows the current culture, so does the expected text.
                Assert.Equal($"{5.55.ToString("N3")} (kWh)", Find<TextBox>(reporter, "txtEnergy").Text);
                Assert.Equal($"{9000.0.ToString("N3")} (VND)", Find<TextBox>(reporter, "txtPrice").Text);
                var devices = Find<DataGridView>(reporter, "dgrvPower");
                // Rows are ordered by period, then group, then device, and each row repeats its
                // group's totals: Fans 0.5 − 0.2 = 0.3, Pumps 1.5 + 2.5 = 4.0. A minute with no
                // price rows shows 0.
                Assert.Equal(new[]
                {
                    new object[] { "2024-05-13 10:00:00", "2024-05-13 10:00:59", "Fans", 0.3, 1000.0, "Fan 1", 0.5, 1000.0 },
                    new object[] { "2024-05-13 10:00:00", "2024-05-13 10:00:59", "Fans", 0.3, 1000.0, "Inverter", -0.2, 0.0 },
                    new object[] { "2024-05-13 10:00:00", "2024-05-13 10:00:59", "Pumps", 4.0, 8000.0, "Pump 1", 1.5, 3000.0 },
                    new object[] { "2024-05-13 10:00:00", "2024-05-13 10:00:59", "Pumps", 4.0, 8000.0, "Pump 2", 2.5, 5000.0 },
                    new object[] { "2024-05-13 10:01:00", "2024-05-13 10:01:59", "Fans", 0.25, 0.0, "Fan 1", 0.25, 0.0 },
                    new object[] { "2024-05-13 10:01:00", "2024-05-13 10:01:59", "Pumps", 1.0, 0.0, "Pump 1", 1.0, 0.0 },
                }, Cells(devices).Select(r => r.Select(v => v is double d ? Math.Round(d, 9) : v).ToArray()));
                int Span(int column, int row) => ((DataGridViewTextBoxSpannedCell)devices[column, row]).RowSpan;
                // Column 0 spans the four minute-0 rows, column 1 the two minute-1 rows, column 2
                // the two Fans rows of minute 0 and column 4 the two Pumps prices; single rows
                // span 1.
                Assert.Equal(new[] { 4, 2, 2, 2, 1, 1 }, new[] { Span(0, 0), Span(1, 4), Span(2, 0), Span(4, 2), Span(3, 4), Span(2, 5) });
                // Each period gets an Energy row and a Price row, with the total first and then
                // the groups in the order asked; minute 1 has no price records and so no Price
                // row. 4.3 = 4.0 + 0.3.
                Assert.Equal(new[]
                {
                    new object[] { "2024-05-13 10:00:00", "2024-05-13 10:00:59", "Energy", 4.3, 4.0, 0.3 },
                    new object[] { "2024-05-13 10:00:00", "2024-05-13 10:00:59", "Price", 9000.0, 8000.0, 1000.0 },
                    new object[] { "2024-05-13 10:01:00", "2024-05-13 10:01:59", "Energy", 1.25, 1.0, 0.25 },
                }, Cells(Find<DataGridView>(reporter, "dgrvGroup")).Select(r => r.Select(v => v is double d ? Math.Round(d, 9) : v).ToArray()));
                var energy = (Chart)Find<Control>(reporter, "chartEnergy");
                // Series follow GroupNames, then the total, with one point per period.
                Assert.Equal(new[] { "Pumps", "Fans", "(Total)" }, energy.Series.Select(s => s.Name));
                Assert.Equal(new[] { 4.0, 1.0 }, energy.Series["Pumps"].Points.Select(p => Math.Round(p.YValues[0], 9)));
                Assert.Equal(new[] { 9000.0, 0.0 }, ((Chart)Find<Control>(reporter, "chartPrice")).Series["(Total)"].Points.Select(p => p.YValues[0]));

                // The workbook goes into a fresh folder from NewFolder.
                string file = Path.Combine(NewFolder(), "power.xlsm");
                // After writing the workbook the report opens it with Process.Start, which Mono cannot do for a document.
                Assert.IsType<Win32Exception>(Xunit.Record.Exception(() => SaveAs(() => Find<Button>(reporter, "btnExport").PerformClick(), file, form)));
                using (var package = new ExcelPackage(new FileInfo(file)))
                {
                    var sheets = package.Workbook.Worksheets.ToList();
                    Assert.Equal(new[] { "Devices", "Energy Group", "Price Group" }, sheets.Select(s => s.Name));
                    ExcelWorksheet sheet = sheets[0];
                    Assert.Equal(("POWER REPORT", "Group Energy (kWh)", "Pumps", "Inverter", -0.2), ((string)sheet.Cells["A2"].Value, (string)sheet.Cells["D8"].Value,
                        (string)sheet.Cells["C11"].Value, (string)sheet.Cells["F10"].Value, Math.Round((double)sheet.Cells["G10"].Value, 9)));
                    // A9:A12 merges the start time over the four minute-0 rows, matching the
                    // grid's RowSpan, and C11:C12 merges the Pumps group.
                    Assert.Contains("A9:A12", sheet.MergedCells);
                    Assert.Contains("C11:C12", sheet.MergedCells);
                    // The device table fills rows 9 to 14, and the double bottom border closes it.
                    Assert.Equal(ExcelBorderStyleDouble, sheet.Cells["A14"].Style.Border.Bottom.Style);
                    // The sum rows follow each sheet's own rows: two energy rows, one price row.
                    sheet = sheets[1];
                    // 4.3 + 1.25 = 5.55 in the total column.
                    Assert.Equal(("Sum", "sum(D36:D37)", 5.55, 2), ((string)sheet.Cells["A38"].Value, sheet.Cells["D38"].Formula,
                        Math.Round((double)sheet.Cells["D38"].Value, 9), sheet.Drawings.Count));
                    sheet = sheets[2];
                    // Column E holds Pumps, whose only price is 8000.
                    Assert.Equal(("Sum", "sum(E36:E36)", 8000.0, "PRICE (VND)"), ((string)sheet.Cells["A37"].Value, sheet.Cells["E37"].Formula,
                        (double)sheet.Cells["E37"].Value, (string)sheet.Cells["A20"].Value));
                }
            }
            finally
            {
                // Runs even when an assertion fails, so the form closes and the database is
                // removed.
                form.Dispose();
                DropDatabase(db);
            }
        }

        static readonly OfficeOpenXml.Style.ExcelBorderStyle ExcelBorderStyleDouble = OfficeOpenXml.Style.ExcelBorderStyle.Double;

        [Fact]
        public void ParameterReporterQueriesTheCheckedParametersAndExportsTheWorkbook()
        {
            const string db = "t011_parameter_report";
            DropDatabase(db);
            var connector = new ParameterLogConnector(Database(db, "parameter_log"));
            Assert.True(connector.CreateDatabaseIfNotExists() && connector.CreateTableIfNotExists());
            // Each record spans minute:00 to minute:59 after Ten.
            void Log(int minute, string name, double maximum, double average, double minimum, TimeUnit unit = TimeUnit.Minute) =>
                Assert.True(connector.UpdateParameterFiled(new ParameterField
                {
                    StartTime = Ten.AddMinutes(minute), EndTime = Ten.AddMinutes(minute).AddSeconds(59), ParameterName = name, ParameterTagName = "Plant." + name,
                    Maximum = maximum, Average = average, Minimum = minimum, TimeUnit = unit
                }));
            Log(0, "Temperature", 30, 25, 20);
            Log(0, "Pressure", 3, 2, 1);
            Log(1, "Temperature", 31, 26, 21);
            // An hourly record at the same time must not reach a per-minute report.
            Log(1, "Temperature", 99, 99, 99, TimeUnit.Hour);

            var reporter = new iParameterReporter
            {
                ParameterNames = new[] { "Temperature", "Pressure" }, TimeUnit = TimeUnit.Minute, DatabaseLog = Database(db, "parameter_log"),
                TemplateFilePath = Path.Combine(Reports, "iEnergyTool_ParameterTemplate.xlsm"),
            };
            Form form = Host(reporter);
            try
            {
                reporter.FromDateTime = Ten;
                reporter.ToDateTime = Ten.AddMinutes(5);
                var names = Find<CheckComboBox>(reporter, "ccbxParameterName");
                // The items are ticked through the CheckedListBox held in the control's non-public
                // list field.
                var list = (CheckedListBox)typeof(CheckComboBox).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(names);
                Assert.Empty(names.CheckedItems);
                // Only Temperature is ticked, so Pressure gets no grid column although it has
                // rows.
                list.SetItemChecked(0, true);
                Find<Button>(reporter, "btnQuery").PerformClick();

                var grid = Find<DataGridView>(reporter, "dgrvParameterCollection");
                // Each checked parameter adds one column after Start Time, End Time and Type.
                Assert.Equal(new[] { "Start Time", "End Time", "Type", "Temperature" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
                // Each period gives three rows, Maximum, Average and Minimum.
                Assert.Equal(new[]
                {
                    new object[] { "2024-05-13 10:00:00", "2024-05-13 10:00:59", "Maximum", 30.0 },
                    new object[] { "2024-05-13 10:00:00", "2024-05-13 10:00:59", "Average", 25.0 },
                    new object[] { "2024-05-13 10:00:00", "2024-05-13 10:00:59", "Minimum", 20.0 },
                    new object[] { "2024-05-13 10:01:00", "2024-05-13 10:01:59", "Maximum", 31.0 },
                    new object[] { "2024-05-13 10:01:00", "2024-05-13 10:01:59", "Average", 26.0 },
                    new object[] { "2024-05-13 10:01:00", "2024-05-13 10:01:59", "Minimum", 21.0 },
                }, Cells(grid));
                // The end time spans the three rows of each period.
                Assert.Equal(new[] { 3, 3 }, new[] { 0, 3 }.Select(row => ((DataGridViewTextBoxSpannedCell)grid[1, row]).RowSpan));

                string file = Path.Combine(NewFolder(), "parameter.xlsm");
                Assert.IsType<Win32Exception>(Xunit.Record.Exception(() => SaveAs(() => Find<Button>(reporter, "btnExport").PerformClick(), file, form)));
                using (var package = new ExcelPackage(new FileInfo(file)))
                {
                    ExcelWorksheet sheet = package.Workbook.Worksheets.Single();
                    // B6 holds ToDateTime as text, D8 the parameter header, and row 14 the last
                    // Minimum row of the six data rows starting at row 9.
                    Assert.Equal(("Data", "PARAMETER REPORT", "2024-05-13 10:05:00", "Temperature", "Minimum", 21.0),
                        (sheet.Name, (string)sheet.Cells["A2"].Value, (string)sheet.Cells["B6"].Value, (string)sheet.Cells["D8"].Value,
                         (string)sheet.Cells["C14"].Value, (double)sheet.Cells["D14"].Value));
                    // Sorting by length and then by text past the first letter makes the order
                    // fixed: the title merge, then the start and end times of each period over
                    // three rows.
                    Assert.Equal(new[] { "A2:D2", "A9:A11", "B9:B11", "A12:A14", "B12:B14" }, sheet.MergedCells.OrderBy(m => m.Length).ThenBy(m => m.Substring(1)));
                }
            }
            finally
            {
                form.Dispose();
                DropDatabase(db);
            }
        }

        [Theory]
        [InlineData(typeof(EnergyCalculatorSettingsEditor), "lstvEnergySettings")]
        [InlineData(typeof(ThreePriceCalculatorSettingsEditor), "lstvPriceSettings")]
        public void HistoryTagEditorsAddMoveRemoveAndCancel(Type editorType, string listName)
        {
            // Both editors take and return tag names joined with '|', starting with the separator.
            var editor = (UITypeEditor)Activator.CreateInstance(editorType);
            object result = null;
            WithDialog<Form>(
                () => result = editor.EditValue(null, null, "|T.a|T.b"),
                form =>
                {
                    var list = Find<ListView>(form, listName);
                    void Select(int index) => list.Items[index].Selected = true;
                    Find<QUADANIX.ToolExtensions.TagCollection.SmartTagComboBox>(form, "smtSelectTagName").TagName = "T.c";
                    // Traced list: a, b becomes a, b, c; up on c gives a, c, b; down on a gives c,
                    // a, b; removing b leaves c, a.
                    Find<Button>(form, "btnAdd").PerformClick();
                    Select(2);
                    Find<Button>(form, "btnUp").PerformClick();
                    Select(0);
                    Find<Button>(form, "btnDown").PerformClick();
                    Select(2);
                    Find<Button>(form, "btnRemove").PerformClick();
                    Find<Button>(form, "btnOK").PerformClick();
                });
            Assert.Equal("|T.c|T.a", result);

            WithDialog<Form>(
                () => result = editor.EditValue(null, null, "|T.a"),
                form =>
                {
                    Find<ListView>(form, listName).Items[0].Selected = true;
                    Find<Button>(form, "btnRemove").PerformClick();
                    // Cancel returns the value passed in, so the removal is dropped.
                    Find<Button>(form, "btnCancel").PerformClick();
                });
            Assert.Equal("|T.a", result);
        }
    }
}
