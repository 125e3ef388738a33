/*
 * Builds the report site's alarm and data tables in MariaDB, then drives its report controls as a
 * browser would and checks what comes back. ReportSite is made once for the whole test class, and
 * every test shares its database. So each test that reads alarms or logged data first replaces all
 * rows through SetAlarms or SetDatalog. Each test then opens a new browser, gets Default.aspx
 * before posting, and reads the HTML tables with Rows or the downloaded workbook with EPPlus. The
 * last theory skips the site and drives the workbook exporter directly on an in-memory DataSet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using OfficeOpenXml;
using OfficeOpenXml.Drawing.Chart;
using Xunit;
using static QUADANIX.Tests.Browser;

namespace QUADANIX.Tests
{
    /// <summary>The example site on the report tests' own ports and database, with the tables the reports read.</summary>
    public sealed class ReportSite : WebSite
    {
        public ReportSite() : base(18110, 18111, 18112, "t011r_quadanix")
        {
            // "if not exists" lets a later run reuse the database and alarm table left behind by
            // an earlier one.
            Execute($"create database if not exists {Database}");
            // The column order here is the order of the eight values that SetAlarms inserts.
            Execute($"create table if not exists {Database}.alarmlog (DateTime Datetime NOT NULL, TagName VARCHAR(100) NOT NULL, TagAlias VARCHAR(100) NOT NULL, " +
                "Value VARCHAR(45) NOT NULL, HighLevel VARCHAR(45) NOT NULL, LowLevel VARCHAR(45) NOT NULL, Status VARCHAR(200) NOT NULL, Acknowledged VARCHAR(45) NOT NULL)");
            // The data logger's layout (010): the time and one text column per alias.
            Execute($"create table {Database}.datalog (DateTime DATETIME NOT NULL, Temperature VARCHAR(255), Humidity VARCHAR(255))");
        }

        /// <summary>Replaces the alarm rows; each is "yyyy-MM-dd HH:mm:ss|Tag|Value|Acknowledged".</summary>
        public void SetAlarms(params string[] rows)
        {
            // Deleting first means a test sees only the rows it passes in, whatever earlier tests
            // wrote.
            Execute($"delete from {Database}.alarmlog");
            // Each row splits into [time, tag, value, ack], and the tag gets the
            // "NewChannelNewDevice." prefix. Alias, limits and status are fixed, so "2024-03-07
            // 08:00:00|Level|85|No" stores NewChannelNewDevice.Level, value 85, 'Level', '80',
            // '20', 'High Alarm', 'No'.
            foreach (string[] row in rows.Select(r => r.Split('|')))
                Execute($"insert into {Database}.alarmlog values (@time, @tag, 'Level', @value, '80', '20', 'High Alarm', @ack)",
                    ("@time", row[0]), ("@tag", "NewChannelNewDevice." + row[1]), ("@value", row[2]), ("@ack", row[3]));
        }

        /// <summary>Replaces the logged rows; each is "yyyy-MM-dd HH:mm:ss|Temperature|Humidity".</summary>
        public void SetDatalog(params string[] rows)
        {
            Execute($"delete from {Database}.datalog");
            // Values go in as text, so a non-number such as "BAD" can be stored for the reports to
            // leave out.
            foreach (string[] row in rows.Select(r => r.Split('|')))
                Execute($"insert into {Database}.datalog values (@time, @t, @h)", ("@time", row[0]), ("@t", row[1]), ("@h", row[2]));
        }
    }

    /// <summary>The report controls of 016 and 023's iDataReporter on the served example page, over MariaDB rows.</summary>
    public class ReportTests : IClassFixture<ReportSite>
    {
        private readonly ReportSite site;

        public ReportTests(ReportSite site)
        {
            this.site = site;
        }

        /// <summary>The rows of the table with this id: each row's background colour and its cells.</summary>
        private static List<(string colour, string[] cells)> Rows(string body, string id)
        {
            // The lazy match stops at the first "</table>" after the id. If no table has this id,
            // the result is empty and no rows come back.
            string table = Regex.Match(body, $"<table[^>]* id=\"{id}\".*?</table>", RegexOptions.Singleline).Value;
            // Skip(1) drops the header row. Only td cells holding plain text match. A cell with
            // its own background gets "@colour" added, so a temperature cell reads
            // "9.5@LightSalmon".
            return Regex.Matches(table, "<tr([^>]*)>(.*?)</tr>", RegexOptions.Singleline).Cast<Match>().Skip(1)
                .Select(m => (BackColor(m.Groups[1].Value), Regex.Matches(m.Groups[2].Value, "<td([^>]*)>([^<]*)</td>").Cast<Match>()
                    .Select(c => c.Groups[2].Value.Trim() + (c.Groups[1].Value.Contains("background-color") ? "@" + BackColor(c.Groups[1].Value) : "")).ToArray()))
                .ToList();
        }

        /// <summary>Posts a click of a report control's child button with its date boxes (and more fields).</summary>
        private static Response Click(Browser browser, string control, string button, string from, string to, params (string, string)[] more) =>
            browser.Post("Default.aspx", more.Concat(new[]
            {
                ($"{control}$FromDateTB{control}", from), ($"{control}$ToDateTB{control}", to), ($"{control}${button}{control}", "x"),
            }).ToArray());

        private static ExcelWorksheet Workbook(Response response)
        {
            // The content type is checked before parsing, so a page returned in place of a file
            // fails here and not inside EPPlus.
            Assert.Equal("application/vnd.ms-excel", response.ContentType);
            return new ExcelPackage(new MemoryStream(response.Bytes)).Workbook.Worksheets[1];
        }

        [Fact]
        public void AlarmViewer_ListsTheNewestRowsUnacknowledgedInRed()
        {
            // Twelve hourly alarms are stored, 00:00 to 11:00, each with value equal to its hour.
            // Hours 0, 3, 6 and 9 are acknowledged.
            site.SetAlarms(Enumerable.Range(0, 12).Select(i => $"2024-03-07 {i:00}:00:00|Level|{i}|{(i % 3 == 0 ? "Yes" : "No")}").ToArray());

            var rows = Rows(site.NewBrowser().Get("Default.aspx").Body, "iAlarmViewer1");

            // Only ten rows are listed, newest first: values 11 down to 2. Hours 0 and 1 are left
            // out.
            Assert.Equal(Enumerable.Range(2, 10).Reverse().Select(i => i.ToString()), rows.Select(r => r.cells[3]));
            // A row's colour follows its Acknowledged cell (cells[7]): "No" is red, anything else
            // light green.
            Assert.All(rows, r => Assert.Equal(r.cells[7] == "No" ? "Red" : "LightGreen", r.colour));
        }

        [Fact]
        public void AckAlarmViewer_AcknowledgesTheAlarms()
        {
            site.SetAlarms("2024-03-07 08:00:00|Level|85|No", "2024-03-07 09:00:00|Motor|1|No");
            var browser = site.NewBrowser();
            // Both rows start unacknowledged, so the later green shows that the click changed
            // them.
            Assert.All(Rows(browser.Get("Default.aspx").Body, "iAlarmViewer1"), r => Assert.Equal("Red", r.colour));

            // An update-panel post through iUpdatePanel2 with the acknowledge button as its
            // target.
            browser.AsyncPost("Default.aspx", "iUpdatePanel2", "iACKAlarmViewer1", ("iACKAlarmViewer1", "Acknowledge"));

            // A fresh GET reads the table again, so the "Yes" values come from the database.
            var rows = Rows(browser.Get("Default.aspx").Body, "iAlarmViewer1");
            Assert.Equal(new[] { "Yes", "Yes" }, rows.Select(r => r.cells[7]));
            Assert.All(rows, r => Assert.Equal("LightGreen", r.colour));
        }

        [Fact]
        public void AlarmReporter_QueriesTheDaysAndDownloadsTheWorkbook()
        {
            // The first and last rows lie one second outside 7 and 8 March, so they test both ends
            // of the range.
            site.SetAlarms("2024-03-06 23:59:59|Level|1|No", "2024-03-07 08:00:00|Level|85|No", "2024-03-08 10:30:00|Motor|7|Yes", "2024-03-09 00:00:01|Level|2|No");
            var browser = site.NewBrowser();
            browser.Get("Default.aspx");

            // The dates are day/month/year, so this is 7 to 8 March.
            var page = Click(browser, "iAlarmReporter1", "QueryBT", "07/03/2024", "08/03/2024", ("iAlarmReporter1$TagListiAlarmReporter1", "All"));

            // Only the two rows inside the days are listed, in time order.
            Assert.Equal(new[] { "85", "7" }, Rows(page.Body, "iAlarmReporter1_GridViewiAlarmReporter1").Select(r => r.cells[3]));
            // The export post carries only the dates, not the tag list.
            var sheet = Workbook(Click(browser, "iAlarmReporter1", "ExcelExportBT", "07/03/2024", "08/03/2024"));
            Assert.Equal("ALARM REPORT", sheet.Cells["A1"].Text);
            Assert.Equal(new[] { "DATETIME", "TAG NAME", "TAG ALIAS", "VALUE", "HIGH LEVEL", "LOW LEVEL", "STATUS", "ACKNOWLEDGED" },
                Enumerable.Range(1, 8).Select(c => sheet.Cells[2, c].Text));
            // Data starts on row 3 under the title and header rows. Times are written as
            // "dd/MM/yyyy - HH:mm:ss".
            Assert.Equal(new[] { "07/03/2024 - 08:00:00", "NewChannelNewDevice.Level", "85" }, new[] { sheet.Cells["A3"].Text, sheet.Cells["B3"].Text, sheet.Cells["D3"].Text });
            Assert.Equal(new[] { "08/03/2024 - 10:30:00", "NewChannelNewDevice.Motor", "Yes" }, new[] { sheet.Cells["A4"].Text, sheet.Cells["B4"].Text, sheet.Cells["H4"].Text });
            // An empty A5 shows that no rows come after the two queried ones.
            Assert.Null(sheet.Cells["A5"].Value);

            page = Click(browser, "iAlarmReporter1", "QueryBT", "01/01/2024", "01/01/2024", ("iAlarmReporter1$TagListiAlarmReporter1", "All"));
            // Both lookaheads look inside the same input tag, so the export button must be named
            // and disabled in either order.
            Assert.Matches(@"<input(?=[^>]*iAlarmReporter1\$ExcelExportBT)(?=[^>]*disabled)", page.Body);
        }

        /// <summary>Dates are day/month/year; the range runs from 00:00:01 of the first day to 23:59:59 of the last, for
        /// one tag or All; a date in another form queries nothing.</summary>
        [Theory]
        [InlineData("07/03/2024", "07/03/2024", "All", "2 3")]
        [InlineData("07/03/2024", "08/03/2024", "NewChannelNewDevice.Motor", "3 5")]
        [InlineData("03/07/2024", "03/07/2024", "All", "4")]
        [InlineData("2024-03-07", "2024-03-07", "All", "")]
        public void AlarmReporter_ReadsTheDatesDayFirst(string from, string to, string tag, string values)
        {
            // Worked cases: 07/03 to 07/03 with All covers 00:00:01 to 23:59:59 and gives values 2
            // and 3. Motor over 07/03 to 08/03 gives 3 and 5. 03/07/2024 reads as 3 July and gives
            // 4. The ISO form gives none.
            site.SetAlarms("2024-03-06 23:59:59|Level|1|No", "2024-03-07 00:00:01|Level|2|No", "2024-03-07 23:59:59|Motor|3|No",
                "2024-07-03 12:00:00|Level|4|No", "2024-03-08 12:00:00|Motor|5|No");
            var browser = site.NewBrowser();
            browser.Get("Default.aspx");

            var page = Click(browser, "iAlarmReporter1", "QueryBT", from, to, ("iAlarmReporter1$TagListiAlarmReporter1", tag));

            // The values are joined with spaces, so a query with no rows compares as "".
            Assert.Equal(values, string.Join(" ", Rows(page.Body, "iAlarmReporter1_GridViewiAlarmReporter1").Select(r => r.cells[3])));
        }

        [Fact]
        public void HistoricalTrend_DrawsTheLoggedValuesBetweenTwoTimes()
        {
            // For 08:30 to 11:00:00, the 09:00 and 11:00 rows are in, since the end is inclusive.
            // 11:00:01 is out. The 10:00 row, with humidity BAD, is dropped from both series.
            site.SetDatalog("2024-03-07 08:00:00|9.5|60", "2024-03-07 09:00:00|10.5|65", "2024-03-07 10:00:00|12|BAD", "2024-03-07 11:00:00|11|70",
                "2024-03-07 11:00:01|13|75");
            var browser = site.NewBrowser();
            browser.Get("Default.aspx");

            var page = Click(browser, "iHistoricalTrend1", "QueryBT", "07/03/2024 08:30:00", "07/03/2024 11:00:00", ("iHistoricalTrend1$TagListiHistoricalTrend1", "All"));

            // The lazy match ends at the chart div's first "</div>", so the polylines and table
            // rows must come before any nested div closes.
            string chart = Regex.Match(page.Body, "<div id=\"iHistoricalTrend1_HisTrendiHistoricalTrend1\">.*?</div>", RegexOptions.Singleline).Value;
            var lines = Regex.Matches(chart, "<polyline data-series=\"([^\"]*)\" points=\"([^\"]*)\"").Cast<Match>().ToList();
            Assert.Equal(new[] { "Temperature", "Humidity" }, lines.Select(m => m.Groups[1].Value));
            // Two space-separated points per series show the BAD row is gone from temperature too,
            // not only from humidity.
            Assert.All(lines, m => Assert.Equal(2, m.Groups[2].Value.Split(' ').Length));
            var rows = Regex.Matches(chart, "<tr><td>([^<]*)</td><td>([^<]*)</td><td>([^<]*)</td></tr>").Cast<Match>()
                .Select(m => m.Groups[1].Value + " " + m.Groups[2].Value + " " + m.Groups[3].Value);
            Assert.Equal(new[] { "07/03/2024 09:00:00 10.5 65", "07/03/2024 11:00:00 11 70" }, rows);
        }

        [Fact]
        public void DataReporter_QueriesColouredDataAndStatisticsAndDownloadsTheWorkbook()
        {
            // On 7 March the 08:00 and 11:00 rows are shown. The 10:00 row is dropped for its BAD
            // humidity. 8 March 00:00:00 falls after the day's 23:59:59 end.
            site.SetDatalog("2024-03-07 08:00:00|9.5|60", "2024-03-07 10:00:00|12|BAD", "2024-03-07 11:00:00|11|70", "2024-03-08 00:00:00|1|1");
            var browser = site.NewBrowser();
            browser.Get("Default.aspx");

            var page = Click(browser, "iDataReporter1", "QueryBT", "07/03/2024", "07/03/2024");

            var rows = Rows(page.Body, "iDataReporter1_GridViewiDataReporter1");
            // cells[0] holds the time. Temperature and humidity cells each carry their column's
            // background colour.
            Assert.Equal(new[] { "9.5@LightSalmon 60@LightSkyBlue", "11@LightSalmon 70@LightSkyBlue" }, rows.Select(r => r.cells[1] + " " + r.cells[2]));
            Assert.Equal(new[] { "Minimum", "Maximum", "Average" }, Rows(page.Body, "iDataReporter1_StatisticalGridViewiDataReporter1").Select(r => r.cells[0]));

            var sheet = Workbook(Click(browser, "iDataReporter1", "ExcelExportBT", "07/03/2024", "07/03/2024"));
            Assert.Equal("DATA REPORT", sheet.Cells["A1"].Text);
            // Logged text comes back as numbers (9.5, 60.0) in the workbook. The header sits on
            // row 2.
            Assert.Equal(new object[] { "DateTime", "Temperature", "Humidity", 9.5, 60.0, 11.0, 70.0 },
                new[] { "A2", "B2", "C2", "B3", "C3", "B4", "C4" }.Select(a => sheet.Cells[a].Value));
            Assert.Equal(new DateTime(2024, 3, 7, 8, 0, 0), sheet.Cells["A3"].GetValue<DateTime>());
            Assert.Null(sheet.Cells["A5"].Value);
            // B3 is a temperature cell and C4 a humidity cell, so each column keeps its own fill
            // in the sheet.
            Assert.Equal(new[] { "FFFFA07A", "FF87CEFA" }, new[] { "B3", "C4" }.Select(a => sheet.Cells[a].Style.Fill.BackgroundColor.Rgb));
            var chart = (ExcelChart)sheet.Drawings.Single();
            Assert.Equal(eChartType.Line, chart.ChartType);
            // One series per logged column, over data rows 3 to 4 of sheet 'dl'. The header row
            // and the time column are not included.
            Assert.Equal(new[] { "'dl'!$B$3:$B$4", "'dl'!$C$3:$C$4" }, chart.Series.Cast<ExcelChartSerie>().Select(s => s.Series));
        }

        /// <summary>The statistics rows compare the logged text as numbers (9.5 below 10.5, 100 above 65) and leave out the
        /// rows that the grid leaves out (a value Bad).</summary>
        [Fact]
        public void DataReporter_StatisticsHoldMinimumMaximumAndAverageOfTheShownRows()
        {
            // "Bad" differs in case from the "BAD" of other tests, and its row is left out all the
            // same.
            site.SetDatalog("2024-03-07 08:00:00|10.5|65", "2024-03-07 09:00:00|Bad|61", "2024-03-07 10:00:00|9.5|100");
            var browser = site.NewBrowser();
            browser.Get("Default.aspx");

            var page = Click(browser, "iDataReporter1", "QueryBT", "07/03/2024", "07/03/2024");

            Assert.Equal(new[] { "10.5@LightSalmon 65@LightSkyBlue", "9.5@LightSalmon 100@LightSkyBlue" },
                Rows(page.Body, "iDataReporter1_GridViewiDataReporter1").Select(r => r.cells[1] + " " + r.cells[2]));
            // Min, max and average of 10.5 and 9.5 are 9.5, 10.5 and 10. For 65 and 100 they are
            // 65, 100 and 82.5. Compared as text, "10.5" would sort below "9.5" and "100" below
            // "65".
            Assert.Equal(new[] { "Minimum 9.5@LightSalmon 65@LightSkyBlue", "Maximum 10.5@LightSalmon 100@LightSkyBlue", "Average 10@LightSalmon 82.5@LightSkyBlue" },
                Rows(page.Body, "iDataReporter1_StatisticalGridViewiDataReporter1").Select(r => string.Join(" ", r.cells)));
        }

        /// <summary>A log that can't be read binds nothing and offers no download; the page says so, without the error's details.</summary>
        [Fact]
        public void DataReporter_WithoutItsLogTableShowsAMessageAndNoDownload()
        {
            // Renaming the table makes the report's query fail without removing the rows.
            WebSite.Execute($"rename table {site.Database}.datalog to {site.Database}.datalog_away");
            try
            {
                var browser = site.NewBrowser();
                browser.Get("Default.aspx");

                var page = Click(browser, "iDataReporter1", "QueryBT", "07/03/2024", "07/03/2024");

                Assert.Contains("The report could not be read.", page.Body);
                Assert.DoesNotContain("MySqlException", page.Body);
                // The pattern requires the disabled attribute after the button's id inside one
                // input tag.
                Assert.Matches("<input[^>]*ExcelExportBTiDataReporter1\"[^>]*disabled", page.Body);
            }
            finally
            {
                // The rename is undone in finally, so later tests on the shared database still
                // find the table.
                WebSite.Execute($"rename table {site.Database}.datalog_away to {site.Database}.datalog");
            }
        }

        /// <summary>The chart type of a data report: Bar, Column, Line, Scatter, or None for no chart. (EPPlus reads a
        /// scatter chart of markers back as XYScatterLinesNoMarkers.)</summary>
        [Theory]
        [InlineData("Bar", "BarClustered")]
        [InlineData("Column", "ColumnClustered")]
        [InlineData("Scatter", "XYScatter")]
        [InlineData("None", "")]
        public void DataReportWorkbook_HasTheChartOfItsType(string chartType, string expected)
        {
            // A DataSet like one read from the log: a typed DateTime column and a text Temperature
            // column.
            var data = new DataSet();
            DataTable table = data.Tables.Add("dl");
            table.Columns.Add("DateTime", typeof(DateTime));
            table.Columns.Add("Temperature");
            table.Rows.Add(new DateTime(2024, 3, 7, 8, 0, 0), "9.5");
            // The workbook is read back from folder + "Report.xls", so the folder ends with a
            // separator.
            string folder = TestSupport.NewFolder() + Path.DirectorySeparatorChar;
            var excel = new WebDataRepoter.mySQLExcel
            {
                SavePath = folder, FileName = "Report", DataSet = data, BGColor = new List<string> { "Red" }, ChartType = chartType, Title = "T", DataTableName = "dl",
            };
            excel.GetMaxCol();
            excel.GetMaxRow();
            excel.GetColLabel();

            excel.Export();

            var sheet = new ExcelPackage(new FileInfo(folder + "Report.xls")).Workbook.Worksheets[1];
            // The chart types are joined with spaces. With no drawings, the string is "".
            string charts = string.Join(" ", sheet.Drawings.Cast<ExcelChart>().Select(c => c.ChartType));
            // This separates "no chart" from "some chart". StartsWith alone passes for any result
            // when expected is "".
            Assert.Equal(expected == "", charts == "");
            // A prefix check, so a type read back with a longer name such as Scatter's still
            // matches.
            Assert.StartsWith(expected, charts);
        }
    }
}
