using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using QUADANIX.iEnergyTools.Core.Database;
using static QUADANIX.Tests.TestSupport;

namespace QUADANIX.Tests
{
    /// <summary>What the 011 tests share: tags, a statist's step at a chosen time, the databases, the save dialog.</summary>
    static class EnergySupport
    {
        /// <summary>A loaded driver on a new tag file of the task "Plant"; each tag is "Name=Value" or "Name=Value=Status".</summary>
        public static iDriver Plant(params string[] tags)
        {
            string path = Path.Combine(NewFolder(), "Tag_file.XML");
            File.WriteAllText(path, "<Root><Task><TaskName Value=\"Plant\"/><Description Value=\"\"/>" +
                string.Concat(tags.Select(t => t.Split('=')).Select(t =>
                    $"<Tag TagName=\"{t[0]}\" Value=\"{t[1]}\" Status=\"{(t.Length > 2 ? t[2] : "Good")}\"/>")) + "</Task></Root>");
            iDriver driver = Driver(path);
            string first = "Plant." + tags[0].Split('=')[0];
            if (!WaitUntil(() => driver.GetTagByName(first) != null, 5000)) throw new Exception("The driver did not load its tags.");
            return driver;
        }

        /// <summary>
        /// A driver on the tag file, made as in a program without a message loop: a synchronization context on the test's
        /// thread (xunit's, or the one a form made on that thread leaves) would run its construction late or never.
        /// </summary>
        public static iDriver Driver(string tagFile)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                return NewDriver(tagFile);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        /// <summary>A driver on a new tag file of the task "Plant", for a component to be joined to before it loads.</summary>
        public static iDriver PlantDriver(params string[] tags) => Driver(WriteTagFile(NewFolder(), "Plant", tags));

        public static double Number(string text) => double.Parse(text);

        /// <summary>One sample of a Statist or StatistByEnergy taken at the given time, as its sampling thread takes it.</summary>
        public static void Step(object statist, DateTime time) =>
            statist.GetType().GetMethod("Step", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(statist, new object[] { time });

        public static DatabaseSettings Database(string name, string table) => new DatabaseSettings
        {
            ServerName = Setting("MYSQL_HOST", "127.0.0.1"),
            UserID = Setting("MYSQL_USER", "root"),
            Password = Setting("MYSQL_PASSWORD", "quadanix"),
            DatabaseName = name,
            TableName = table
        };

        /// <summary>
        /// Ends the writes of loggers, which run as long as the process: a database name that is no SQL name makes their
        /// "create database" fail, so they write nothing more; then a sample's time lets a write under way end.
        /// </summary>
        public static void StopLogging(int samplingTime, params DatabaseSettings[] logs)
        {
            foreach (DatabaseSettings log in logs) log.DatabaseName = "t011 stopped";
            Thread.Sleep(samplingTime + 500);
        }

        public static void DropDatabase(string name) => Query(null, $"drop database if exists `{name}`");

        public static List<object[]> Query(string database, string sql, params (string name, object value)[] parameters)
        {
            using (var connection = new MySqlConnection(MySqlConnectionString(database)))
            using (var command = new MySqlCommand(sql, connection))
            {
                connection.Open();
                foreach (var (name, value) in parameters) command.Parameters.AddWithValue(name, value);
                using (var reader = command.ExecuteReader())
                {
                    var rows = new List<object[]>();
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                    return rows;
                }
            }
        }

        public static IEnumerable<Control> Descendants(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));

        /// <summary>
        /// Runs show, which opens Mono's save dialog, and saves to path there. A message box that comes up afterwards is
        /// closed and reported as a failure.
        /// </summary>
        public static void SaveAs(Action show, string path, Form host)
        {
            string failure = null;
            bool saved = false;
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != host && f.Visible);
                if (form == null) return;
                if (saved)
                {
                    failure = string.Join(" ", Descendants(form).Select(c => c.Text)) + form.Text;
                    form.Close();
                    return;
                }
                saved = true;
                var controls = Descendants(form).ToList();
                controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
            };
            timer.Start();
            try
            {
                show();
            }
            finally
            {
                timer.Dispose();
            }
            if (failure != null) throw new Exception("A message came up: " + failure);
        }
    }
}
