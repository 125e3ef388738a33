/*
 * Runs the desktop program's login and trend windows on a real WinForms message loop, against a
 * MySQL database that the AccountsDatabase fixture builds from the schema script once for the test
 * class and drops afterwards. RunProgram starts the login form with Application.Run and calls each
 * test's step from a UI timer, where the test finds the visible windows and fills or clicks their
 * controls. The login theory instead drives frmLogin through ShowDialog and counts the message
 * boxes it shows. The last test calls MySQL_Method directly for its queries.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Demo.Login;
using LocalApp;
using MySql.Data.MySqlClient;
using QUADANIX.iWinTools.Trend;
using Xunit;
using ZedGraph;
using static QUADANIX.Tests.TestSupport;

namespace QUADANIX.Tests
{
    /// <summary>
    /// The database t018_quadanix with the schema of 005_SelviVo/schema.sql and two accounts, named in the program's
    /// configuration (here the test assembly's App.config) as MySQL_Method reads it.
    /// </summary>
    public class AccountsDatabase : IDisposable
    {
        const string Database = "t018_quadanix";

        public AccountsDatabase()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "QUADANIX.sln"))) root = Path.GetDirectoryName(root);
            // No database is named for this call, because the one it creates doesn't exist yet.
            Execute(null, $"DROP DATABASE IF EXISTS {Database}; CREATE DATABASE {Database}");
            Execute(Database, File.ReadAllText(Path.Combine(root, "005_SelviVo", "schema.sql")));
            // These two accounts are the ones that the login theory's accepted rows use.
            Execute(Database, "INSERT INTO useraccount (Username, Password, Role) VALUES ('admin', 'admin123', 'Admin'), ('op', 'op123', 'Operator')");
        }

        /// <summary>
        /// Each call opens its own connection and disposes it with the command, so calls share no
        /// state.
        /// </summary>
        public static void Execute(string database, string sql)
        {
            using (var connection = new MySqlConnection(MySqlConnectionString(database)))
            using (var command = new MySqlCommand(sql, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs once, after the last test of the class, since xunit keeps a single fixture for all
        /// of them.
        /// </summary>
        public void Dispose() => Execute(null, $"DROP DATABASE IF EXISTS {Database}");
    }

    public class LocalAppTests : IClassFixture<AccountsDatabase>
    {
        // Runs the main window as Program.Main does; step is called every 200 ms on the UI thread (in the login
        // dialog's loop too) until it returns true, then the main window is closed, which must end the loop (and so the
        // program).
        static void RunProgram(Func<bool> step)
        {
            var login = new Login();
            bool done = false;
            // A Forms timer, so each tick, and with it step, runs on the thread that runs the
            // message loop.
            var timer = new Timer { Interval = 200 };
            var watch = System.Diagnostics.Stopwatch.StartNew();
            timer.Tick += (sender, e) =>
            {
                // Ticks keep coming until the forms close; this guard keeps step from running
                // again once the run has finished.
                if (done) return;
                if (step() || watch.ElapsedMilliseconds > 30000)
                {
                    done = true;
                    // Setting DialogResult closes a modal login that is still open and ends its
                    // own loop, so closing login can then end Application.Run.
                    foreach (var form in Application.OpenForms.OfType<frmLogin>().ToList()) form.DialogResult = DialogResult.Abort;
                    login.Close();
                }
            };
            timer.Start();
            Application.Run(login);
            timer.Dispose();
            // The program ends here; the trend windows that it left open go with it.
            foreach (var form in Application.OpenForms.OfType<Form>().ToList()) form.Dispose();
            Assert.True(watch.ElapsedMilliseconds < 30000, "the program did not get through in time");
        }

        /// <summary>
        /// The first visible window of type T, or null; hidden instances are passed over.
        /// </summary>
        static T Open<T>() where T : Form => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);

        [Fact]
        public void StartsOnTheLoginAndOpensTheRunningTrendWindowsOnceLoggedIn()
        {
            // As a ZedGraph date this is a double, which compares directly with the trends' X axis
            // maxima.
            double started = new XDate(DateTime.Now);
            bool sawLoginFirst = false, running = false;
            RunProgram(() =>
            {
                var dialog = Open<frmLogin>();
                if (dialog != null)
                {
                    // Becomes true if, at any tick, the login is showing while neither trend
                    // window is.
                    sawLoginFirst |= Open<RealTimeTrend>() == null && Open<TrendPhases2>() == null;
                    Find<TextBox>(dialog, "txtUserName").Text = "admin";
                    Find<TextBox>(dialog, "txtPassword").Text = "admin123";
                    Find<Button>(dialog, "btnLogin").PerformClick();
                    return false;
                }
                var trends = new Form[] { Open<RealTimeTrend>(), Open<TrendPhases2>() };
                if (trends.Contains(null)) return false;
                var panes = trends.Select(t => Find<iRealtimeTrend>(t, "iRealtimeTrend1").GraphPane).ToList();
                // Each X axis must have reached the time the test began, which shows the trends
                // run on live time; the first window must also carry its title.
                running = panes.All(p => p.XAxis.Scale.Max >= started) && panes[0].Title.Text == "Realtime Trend";
                return running;
            });
            Assert.True(sawLoginFirst);
            Assert.True(running);
        }

        [Fact]
        public void CancellingTheLoginEndsTheProgram()
        {
            bool cancelled = false;
            RunProgram(() =>
            {
                var dialog = Open<frmLogin>();
                // Cancel is clicked only once. Step never returns true, so the run ends in time
                // only if the program quits by itself; otherwise the 30-second limit fails
                // RunProgram's assert.
                if (dialog != null && !cancelled)
                {
                    cancelled = true;
                    Find<Button>(dialog, "btnCancel").PerformClick();
                }
                return false;
            });
            Assert.True(cancelled);
        }

        /// <summary>
        /// The right account, password and role are accepted. A wrong password or role, an unknown
        /// user or a quoted SQL fragment is refused with one message box. A wrong-case password or
        /// an empty field is refused with none.
        /// </summary>
        [Theory]
        [InlineData("admin", "admin123", "Admin", true, false)]
        [InlineData("op", "op123", "Operator", true, false)]
        [InlineData("admin", "wrong", "Admin", false, true)]
        [InlineData("admin", "admin123", "Operator", false, true)]
        [InlineData("nobody", "admin123", "Admin", false, true)]
        [InlineData("admin", "' OR '1'='1", "Admin", false, true)]
        [InlineData("admin", "ADMIN123", "Admin", false, false)]
        [InlineData("", "admin123", "Admin", false, false)]
        [InlineData("admin", "", "Admin", false, false)]
        [InlineData("admin", "admin123", "", false, false)]
        public void LoginAcceptsOnlyAnAccountWithItsPasswordAndRole(string user, string password, string role, bool accepted, bool message)
        {
            DialogResult result = DialogResult.None;
            int messages = 0;
            // Closes the message box ("QUADANIX") that a refused login shows.
            var closer = new Timer { Interval = 100 };
            closer.Tick += (sender, e) =>
            {
                foreach (var box in Application.OpenForms.OfType<Form>().Where(f => f.Visible && !(f is frmLogin) && f.Text == "QUADANIX").ToList())
                {
                    messages++;
                    box.Close();
                }
            };
            closer.Start();
            using (var dialog = new frmLogin())
                WithDialog<frmLogin>(() => result = dialog.ShowDialog(), form =>
                {
                    Find<TextBox>(form, "txtUserName").Text = user;
                    Find<TextBox>(form, "txtPassword").Text = password;
                    Find<ComboBox>(form, "cbxRoles").Text = role;
                    Find<Button>(form, "btnLogin").PerformClick();
                    // A refused login leaves the dialog open, so Cancel closes it and the result
                    // is Cancel.
                    if (form.DialogResult != DialogResult.OK) Find<Button>(form, "btnCancel").PerformClick();
                });
            closer.Dispose();
            Assert.Equal(accepted ? DialogResult.OK : DialogResult.Cancel, result);
            Assert.Equal(message ? 1 : 0, messages);
        }

        [Fact]
        public void ServesTheSiteReadsTooAccountsByUserAndTheRowsOfATimeRange()
        {
            // The rows are inserted out of date order; the range below takes only the first two
            // days.
            AccountsDatabase.Execute("t018_quadanix", "INSERT INTO line2 (DateTime, Temp_Sensor3, Humi_Sensor3) VALUES " +
                "('2024-05-02 10:00:00', 21, 60), ('2024-05-01 10:00:00', 20, 55), ('2024-05-03 10:00:00', 22, 65)");
            var mysql = new MySQL_Method();
            Assert.Equal("Good", mysql.ketnoi_server());
            var account = mysql.select_all_where("useraccount", "User='op'");
            Assert.Equal(new object[] { "op", "op123", "Operator" }, account.Rows[0].ItemArray.Take(3));
            var rows = mysql.Doc_Exl("2024-05-01 00:00:00", "2024-05-02 23:59:59", "DateTime,Temp_Sensor3,Humi_Sensor3,", "line2");
            Assert.Equal(new[] { "DateTime", "Temp_Sensor3", "Humi_Sensor3" }, rows.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
            // Only the 1 and 2 May rows fall in the range, and they come back in time order: 20,
            // then 21.
            Assert.Equal(new[] { 20.0, 21.0 }, rows.Rows.Cast<System.Data.DataRow>().Select(r => (double)r[1]));
            mysql.NgatKetnoiMySQL();
            // After the disconnect, a query on a table that doesn't exist gives null.
            Assert.Null(mysql.select_all_where("nosuchtable", "1"));
        }
    }
}
