/*
 * Serves the SelviVo site once per test class and uses it through a Browser that posts form fields
 * by control name. The tests check redirects, alert texts, grid rows and downloaded workbooks.
 * Logins come from seeded accounts via site.LoggedIn. Live values and limits are set and read as
 * tags through site.SetTags and site.TagValue, and report rows are written straight into the line
 * tables with Site.Execute. Each test first gets its page, then posts, as a user who opens the
 * page first.
 */
using System;
using System.IO;
using System.Linq;
using OfficeOpenXml;
using Xunit;

namespace QUADANIX.Tests
{
    /// <summary>The SelviVo site, served, used as a browser uses it.</summary>
    public class SelviVoTests : IClassFixture<Site>
    {
        /// <summary>
        /// One Site per class, so tags and table rows persist between tests. Tests that depend on
        /// them set them first.
        /// </summary>
        private readonly Site site;

        public SelviVoTests(Site site)
        {
            this.site = site;
        }

        /// <summary>
        /// The line number goes in DropDownList2. The start time goes in TextBox2 and the end in
        /// TextBox1.
        /// </summary>
        private static (string, string)[] Range(string line, string from, string to) =>
            new[] { ("DropDownList2", line), ("TextBox2", from), ("TextBox1", to) };

        [Fact]
        public void Login_WithASeededAccountAndRole_GoesToTheLivePage()
        {
            var browser = site.NewBrowser();
            browser.Get("Default.aspx");

            var response = browser.Post("Default.aspx", ("TextBox1", "op"), ("TextBox2", "op123"), ("DropDownList1", "Operator"), ("Button1", "Login"));

            // A successful login answers with a redirect, not a page.
            Assert.Equal(302, response.Status);
            Assert.Equal("/hienthi_ID1.aspx", response.Location);
        }

        [Theory]
        [InlineData("op", "wrong", "Operator", "USER AND PASSWORD DONT RIGHT. AGAIN!")]
        [InlineData("op", "op123", "Admin", "USER AND PASSWORD DONT RIGHT. AGAIN!")]
        [InlineData("op", "", "Operator", "USER AND PASSWORD DONT RIGHT. AGAIN!")]
        [InlineData("nobody", "op123", "Operator", "USER WRONG!")]
        [InlineData("", "op123", "Operator", "USER WRONG!")]
        [InlineData("x' OR '1'='1", "op123", "Operator", "USER WRONG!")]
        public void Login_RefusesAWrongOrEmptyField(string user, string password, string role, string alert)
        {
            var browser = site.NewBrowser();
            browser.Get("Default.aspx");

            var response = browser.Post("Default.aspx", ("TextBox1", user), ("TextBox2", password), ("DropDownList1", role), ("Button1", "Login"));

            // A refused login stays on the login page with exactly one alert.
            Assert.Equal(200, response.Status);
            // A wrong password or a wrong role gives the password alert. An unknown, empty or
            // quote-laden user name gives "USER WRONG!".
            Assert.Equal(new[] { alert }, response.Alerts);
            // The live page still sends this browser to login, so the refused post left no session
            // behind.
            Assert.Equal("/Default.aspx", browser.Get("hienthi_ID1.aspx").Location);
        }

        [Theory]
        [InlineData("", "hienthi.aspx", false)]
        [InlineData("", "hienthi2.aspx", false)]
        [InlineData("", "hienthi_ID1.aspx", false)]
        [InlineData("Operator", "settings2.aspx", false)]
        [InlineData("Admin", "settings2.aspx", true)]
        public void Pages_ShowOnlyForTheirRoles(string role, string page, bool shown)
        {
            // An empty role means a browser that never logged in.
            var browser = role == "" ? site.NewBrowser() : role == "Admin" ? site.LoggedIn("admin", "admin123", "Admin") : site.LoggedIn("op", "op123", "Operator");

            var response = browser.Get(page);

            Assert.Equal(shown ? 200 : 302, response.Status);
            if (!shown) Assert.Equal("/Default.aspx", response.Location);
        }

        [Theory]
        [InlineData("hienthi.aspx", "lb_2", "sensor2", "iUpdatePanel5", "iLabel5", "Humi_Sensor1")]
        [InlineData("hienthi2.aspx", "lb_32", "sensor32", "iUpdatePanel64", "iLabel64", "Humi_Sensor32")]
        [InlineData("hienthi_ID1.aspx", "lb_7", "sensor7", "iUpdatePanel8", "iLabel64", "Humi_Sensor7")]
        public void LivePages_ShowTheSensorsAndFollowTheTagFile(string page, string name, string nameTag, string panel, string label, string tag)
        {
            // Sets both the sensor's display name and its humidity tag.
            site.SetTags(("InternalTaskName." + nameTag, "Room " + nameTag), ("Sensors." + tag, "61.5"));
            var browser = site.LoggedIn("op", "op123", "Operator");
            Browser.Response response = null;
            // Polls for up to 30 s until both the label and the name show the tag file's values.
            // The last response is kept for the failure message.
            Assert.True(TestSupport.WaitUntil(() => (response = browser.Get(page)).Text(label) == "61.5" && response.Text(name) == "Room " + nameTag, 30000), response?.Body);

            site.SetTags(("Sensors." + tag, "72.25"));

            // Tick refreshes only the update panel, and polls until the new value 72.25 arrives.
            Assert.True(TestSupport.WaitUntil(() => (response = browser.Tick(page, panel)).Text(label) == "72.25", 30000), response?.Body);
            // An update-panel reply holds this segment, so the value came through the partial
            // refresh.
            Assert.Contains($"|updatePanel|{panel}|", response.Body);
        }

        [Fact]
        public void Report_ListsTheRowsBetweenTheCalendarsDatesAndDownloadsThem()
        {
            // Times are relative to the first of the current month, so the day numbers posted to
            // the calendars match the stored rows.
            DateTime first = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            // Clearing line2 keeps rows from other tests out of the grid.
            Site.Execute(Site.Database, "DELETE FROM line2");
            // Only the 08:00 and next-day 23:30 rows fall in the two picked days. One minute
            // before and 30 s after the range are left out.
            foreach (var (time, value) in new[] { (first.AddMinutes(-1), 10.0), (first.AddHours(8), 21.5), (first.AddDays(1).AddHours(23.5), 22.5), (first.AddDays(2).AddSeconds(30), 30.0) })
                Site.Execute(Site.Database, "INSERT INTO line2 VALUES (@t, @v, @v + 40, @v + 1, @v + 41)", ("@t", time), ("@v", value));
            var browser = site.NewBrowser();
            browser.Get("baocao.aspx");

            // A day of a calendar posts its number of days since 2000-01-01.
            Browser.Response picked = null;
            // Each image button opens its calendar. Picking a day closes it. For example,
            // 2024-03-01 is 8826 days after 2000-01-01.
            foreach (var (button, calendar, day) in new[] { ("ImageButton1", "Calendar1", first), ("ImageButton3", "Calendar2", first.AddDays(1)) })
            {
                Assert.Contains("id=\"" + calendar + "\"", browser.Post("baocao.aspx", (button + ".x", "4"), (button + ".y", "4")).Body);
                picked = browser.Post("baocao.aspx", ("__EVENTTARGET", calendar), ("__EVENTARGUMENT", (day - new DateTime(2000, 1, 1)).Days.ToString()));
                Assert.DoesNotContain("id=\"" + calendar + "\"", picked.Body);
            }
            string from = picked.Value("TextBox2"), to = picked.Value("TextBox1");
            // The picked days become whole days: 00:00:00 on the first and 23:59:59 on the last.
            Assert.Equal(first.ToString("yyyy-MM-dd") + " 00:00:00", from);
            Assert.Equal(first.AddDays(1).ToString("yyyy-MM-dd") + " 23:59:59", to);

            var view = browser.Post("baocao.aspx", Range("2", from, to).Append(("Button19", "View")).ToArray());

            string[] rows = view.Rows("GridView1");
            Assert.Equal("Thời Gian|Temp_Sensor3|Humi_Sensor3|Temp_Sensor4|Humi_Sensor4", rows[0]);
            // Skip(1) drops the time column, which depends on the display format.
            Assert.Equal(new[] { "21.5|61.5|22.5|62.5", "22.5|62.5|23.5|63.5" }, rows.Skip(1).Select(r => string.Join("|", r.Split('|').Skip(1))));
            // Another user views all four rows meanwhile; this user's download keeps this user's view.
            var other = site.NewBrowser();
            other.Get("baocao.aspx");
            // Five rows are the header plus all four stored rows.
            Assert.Equal(5, other.Post("baocao.aspx", Range("2", "2000-01-01 00:00:00", "2100-01-01 00:00:00").Append(("Button19", "View")).ToArray()).Rows("GridView1").Length);

            // The download posts the same range and line as the view.
            var download = browser.Post("baocao.aspx", Range("2", from, to).Append(("Button80", "Download")).ToArray());

            Assert.Equal("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", download.ContentType);
            using (var package = new ExcelPackage(new MemoryStream(download.Bytes)))
            {
                var sheet = package.Workbook.Worksheets.First();
                Assert.Equal("Data Reports LINE 2", sheet.Cells["A1"].Text);
                // The range line uses day/month/year, unlike the posted times.
                Assert.Equal("From : " + first.ToString("dd/MM/yyyy") + " 00:00:00        To: " + first.AddDays(1).ToString("dd/MM/yyyy") + " 23:59:59", sheet.Cells["A2"].Text);
                Assert.Equal("Datetime|NhietDo|DoAm|NhietDo|Doam", string.Join("|", Enumerable.Range(1, 5).Select(c => sheet.Cells[3, c].Text)));
                Assert.Equal("21.5|61.5|22.5|62.5", string.Join("|", Enumerable.Range(2, 4).Select(c => sheet.Cells[4, c].Text)));
                // The second row's column 4 is 22.5 + 1 = 23.5.
                Assert.Equal("23.5", sheet.Cells[5, 4].Text);
                // An empty row 6 shows the file holds only the two rows in range.
                Assert.Equal("", sheet.Cells[6, 1].Text);
            }
        }

        [Theory]
        [InlineData("baocao.aspx", "14", "line14", "Temp_Sensor27|Humi_Sensor27|Temp_Sensor28|Humi_Sensor28")]
        [InlineData("baocao.aspx", "16", "line16", "Temp_Sensor31|Humi_Sensor31|Temp_Sensor32|Humi_Sensor32")]
        [InlineData("baocao_ID1.aspx", "2", "line2", "Temp_Sensor3|Humi_Sensor3")]
        [InlineData("baocao_ID1.aspx", "15", "line15", "Temp_Sensor29|Humi_Sensor29")]
        public void Report_ReadsTheChosenLinesTableAndNamesItsSensors(string page, string line, string table, string headers)
        {
            // One Execute runs both statements, so the table holds exactly this one row.
            Site.Execute(Site.Database, $"DELETE FROM {table}; INSERT INTO {table} VALUES ('2024-03-02 10:00:00', 1.5, 2.5, 3.5, 4.5)");
            var browser = site.NewBrowser();
            browser.Get(page);

            var view = browser.Post(page, Range(line, "2024-03-01 00:00:00", "2024-03-03 00:00:00").Append(("Button19", "View")).ToArray());

            string[] rows = view.Rows("GridView1");
            Assert.Equal("Thời Gian|" + headers, rows[0]);
            // Only as many values as sensor columns are expected: a two-sensor page shows 1.5 and
            // 2.5.
            Assert.Equal(string.Join("|", new[] { "1.5", "2.5", "3.5", "4.5" }.Take(headers.Split('|').Length)), string.Join("|", rows[1].Split('|').Skip(1)));
        }

        [Theory]
        [InlineData("0", "2024-03-01 00:00:00", "2024-03-03 00:00:00", "TIMES SELECT,PLEASE !!!!")]
        [InlineData("2", "2024-03-03 00:00:00", "2024-03-03 00:00:00", "CHECK IN THE TIME DATE!!!!")]
        [InlineData("2", "2024-03-03 00:00:00", "2024-03-01 00:00:00", "CHECK IN THE TIME DATE!!!!")]
        [InlineData("2", "", "2024-03-03 00:00:00", null)]
        [InlineData("2", "2024-03-01 00:00:00", "not a date", null)]
        public void Report_RefusesAnUnchosenLineOrAWrongRange(string line, string from, string to, string alert)
        {
            // A row inside the range makes sure a missing grid comes from the refusal, not from an
            // empty table.
            Site.Execute(Site.Database, "INSERT INTO line2 VALUES ('2024-03-02 10:00:00', 1, 2, 3, 4)");
            var browser = site.NewBrowser();
            browser.Get("baocao.aspx");

            var view = browser.Post("baocao.aspx", Range(line, from, to).Append(("Button19", "View")).ToArray());

            Assert.Equal(200, view.Status);
            // An empty or unreadable time gives no alert at all, only no grid.
            Assert.Equal(alert == null ? new string[0] : new[] { alert }, view.Alerts);
            Assert.DoesNotContain("id=\"GridView1\"", view.Body);
        }

        [Theory]
        [InlineData("caidat.aspx", "6")]
        [InlineData("caidat_ID1.aspx", "7")]
        public void AlarmLimits_LoadAPointsFourLimitsAndSaveThemBack(string page, string point)
        {
            site.SetTags(("InternalTask.high_temp" + point, "31"), ("InternalTask.low_temp" + point, "11"), ("InternalTask.high_humi" + point, "81"), ("InternalTask.low_humi" + point, "41"));
            var browser = site.NewBrowser();
            Browser.Response loaded = null;
            // Polls for up to 10 s. Each try gets the page and then posts the list's
            // auto-postback, until TextBox1 shows the seeded 31.
            Assert.True(TestSupport.WaitUntil(() => browser.Get(page).Status == 200 &&
                (loaded = browser.Post(page, ("__EVENTTARGET", "DropDownList1"), ("DropDownList1", point))).Value("TextBox1") == "31", 10000), loaded?.Body);
            // TextBox1 to TextBox4 hold high_temp, low_temp, high_humi and low_humi in that order.
            Assert.Equal(new[] { "31", "11", "81", "41" }, new[] { 1, 2, 3, 4 }.Select(i => loaded.Value("TextBox" + i)));

            // " 36 " checks that spaces are trimmed, and "-5" that a negative limit is taken.
            var saved = browser.Post(page, ("DropDownList1", point), ("TextBox1", " 36 "), ("TextBox2", "-5"), ("TextBox3", "90"), ("TextBox4", "30"), ("Button3", "Save"));

            Assert.Equal(new[] { "UPDATE SUCCESSFULLY *_* !!!" }, saved.Alerts);
            Assert.Equal(new[] { "36", "-5", "90", "30" }, new[] { "high_temp", "low_temp", "high_humi", "low_humi" }.Select(t => site.TagValue("InternalTask." + t + point)));
        }

        [Fact]
        public void AlarmLimits_StopAtAValueThatIsNoWholeNumber()
        {
            site.SetTags(("InternalTask.high_temp9", "31"), ("InternalTask.low_temp9", "11"), ("InternalTask.high_humi9", "81"), ("InternalTask.low_humi9", "41"));
            var browser = site.NewBrowser();
            browser.Get("caidat.aspx");
            browser.Post("caidat.aspx", ("__EVENTTARGET", "DropDownList1"), ("DropDownList1", "9"));

            var saved = browser.Post("caidat.aspx", ("DropDownList1", "9"), ("TextBox1", "35"), ("TextBox2", "12"), ("TextBox3", "85.5"), ("TextBox4", "30"), ("Button3", "Save"));

            // 85.5 is not a whole number, so the save fails at TextBox3.
            Assert.Equal(new[] { "UPDATE FAIL *_* !!!" }, saved.Alerts);
            // The two limits before the bad one were already written. high_humi and low_humi keep
            // 81 and 41.
            Assert.Equal(new[] { "35", "12", "81", "41" }, new[] { "high_temp", "low_temp", "high_humi", "low_humi" }.Select(t => site.TagValue("InternalTask." + t + "9")));
        }

        [Theory]
        [InlineData("settings.aspx", "iUpdatePanel18", "iInput19", "sensor3")]
        [InlineData("settings2.aspx", "iUpdatePanel14", "iInput34", "sensor18")]
        public void Settings_WriteThroughTheirInputs(string page, string panel, string input, string tag)
        {
            var browser = site.LoggedIn("admin", "admin123", "Admin");
            browser.Get(page);

            // The event target is the input's write button ($ctl02), and its text box ($ctl01)
            // carries the new name.
            var response = browser.AsyncPost(page, "ToolkitScriptManager2", panel, input + "$ctl02", (input + "$ctl01", "Cold room " + tag), (input + "$ctl02", "Write"));

            Assert.Equal(200, response.Status);
            // The tag holds the posted text, so the write went through.
            Assert.Equal("Cold room " + tag, site.TagValue("InternalTaskName." + tag));
        }

        [Fact]
        public void Logout_ReturnsToTheLoginPage()
        {
            var browser = site.LoggedIn("op", "op123", "Operator");
            browser.Get("hienthi_ID1.aspx");

            var response = browser.Post("hienthi_ID1.aspx", ("iLogout1", "Operator: Logout?"));

            Assert.Equal(302, response.Status);
            // The page the logout redirects to itself redirects to /Default.aspx, so the session
            // no longer counts as logged in.
            Assert.Equal("/Default.aspx", browser.Get(response.Location.TrimStart('/')).Location);
        }
    }
}
