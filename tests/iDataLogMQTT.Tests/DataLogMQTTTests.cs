/*
 * Tests the MQTT-to-MySQL logger end to end. LogDatabase is the xUnit class fixture, so the
 * database is recreated once before this class's tests and dropped after them. The tests build the
 * logger's connection with Log, publish JSON made by Message through the mosquitto_pub tool, and
 * poll with Rows until the rows appear. The editor test drives the settings dialog through
 * WithDialog and closes message boxes with a timer, while the theories call ProcessMqttMessage
 * directly without a broker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using iDataLogMQTT;
using iDataLogMQTT.Database;
using MySql.Data.MySqlClient;
using Xunit;
using static QUADANIX.Tests.TestSupport;

namespace QUADANIX.Tests
{
    /// <summary>The database t010_quadanix, made fresh for the tests and dropped after them; each test logs into its own table.</summary>
    public class LogDatabase : IDisposable
    {
        public const string Name = "t010_quadanix";

        /// <summary>
        /// Dropping first lets CREATE succeed even when a database of this name is still there from
        /// an earlier run.
        /// </summary>
        public LogDatabase() => Execute($"DROP DATABASE IF EXISTS {Name}; CREATE DATABASE {Name}");

        public void Dispose() => Execute($"DROP DATABASE IF EXISTS {Name}");

        static void Execute(string sql)
        {
            // The connection string names no database, because the database is the thing being
            // created or dropped.
            using (var connection = new MySqlConnection(MySqlConnectionString()))
            using (var command = new MySqlCommand(sql, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }
    }

    // One class, so the tests run one after another: the editor test moves the working folder.
    public class DataLogMQTTTests : IClassFixture<LogDatabase>
    {
        // The mosquitto that .ci/run starts on 127.0.0.1.
        static readonly string BrokerPort = Setting("MQTT_PORT", "1883");

        /// <summary>
        /// Uses the same settings as MySqlConnectionString, so the logger writes where Rows reads;
        /// a non-numeric MYSQL_PORT makes uint.Parse throw.
        /// </summary>
        static DatabaseParametter Log(string table) => new DatabaseParametter
        {
            ServerName = Setting("MYSQL_HOST", "127.0.0.1"),
            Port = uint.Parse(Setting("MYSQL_PORT", "3306")),
            UserID = Setting("MYSQL_USER", "root"),
            Password = Setting("MYSQL_PASSWORD", "quadanix"),
            DatabaseName = LogDatabase.Name,
            TableName = table,
        };

        /// <summary>The rows of a table in time order, each as text (NULL as null), the time as yyyy-MM-dd HH:mm:ss.</summary>
        static List<string[]> Rows(string table, string addTime = null)
        {
            // When addTime is null there is no WHERE clause, and the @t parameter added below is
            // simply unused.
            using (var connection = new MySqlConnection(MySqlConnectionString(LogDatabase.Name)))
            using (var command = new MySqlCommand($"SELECT * FROM `{table}`" + (addTime == null ? "" : " WHERE DateTime = @t") + " ORDER BY DateTime", connection))
            {
                command.Parameters.AddWithValue("@t", addTime);
                connection.Open();
                var rows = new List<string[]>();
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        rows.Add(Enumerable.Range(0, reader.FieldCount).Select(i => reader.IsDBNull(i) ? null
                            : reader.GetValue(i) is DateTime time ? time.ToString("yyyy-MM-dd HH:mm:ss") : reader.GetString(i)).ToArray());
                return rows;
            }
        }

        /// <summary>
        /// For example, Message("2024-05-01 10:00:00", ("T1", "21.5")) gives
        /// {"sensorDatas":[{"flag":"T1","value":"21.5"}],"addTime":"2024-05-01 10:00:00"}.
        /// </summary>
        static string Message(string addTime, params (string flag, string value)[] sensors) =>
            "{\"sensorDatas\":[" + string.Join(",", sensors.Select(s => $"{{\"flag\":\"{s.flag}\",\"value\":\"{s.value}\"}}")) +
            $"],\"addTime\":\"{addTime}\"}}";

        static void Publish(string topic, string message)
        {
            // -q 1 publishes at QoS 1, and -s takes the message from standard input, so the JSON
            // needs no quoting on the command line.
            var start = new ProcessStartInfo("mosquitto_pub", $"-h 127.0.0.1 -p {BrokerPort} -q 1 -t {topic} -s")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
            };
            using (var process = Process.Start(start))
            {
                // Closing standard input ends the message; a nonzero exit code from mosquitto_pub
                // fails the test.
                process.StandardInput.Write(message);
                process.StandardInput.Close();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }

        /// <summary>Runs action on this thread, closing each message box it shows; gives how many it showed.</summary>
        static int MessageBoxesShownBy(Action action)
        {
            // A WinForms timer ticks only while this thread pumps messages, as it does inside a
            // message box's modal loop. The settings dialog is left out because it stays visible
            // throughout, and ToList copies OpenForms before closing changes it.
            int shown = 0;
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (var box in Application.OpenForms.OfType<Form>().Where(f => f.Visible && !(f is frmDataLoggerSettings)).ToList())
                    {
                        shown++;
                        box.Close();
                    }
                };
                timer.Start();
                action();
            }
            return shown;
        }

        [Fact]
        public void MessagesOnTheTopicBecomeOneRowPerAddTime()
        {
            // A topic unique to each run, so messages from other runs never reach this logger.
            string topic = "quadanix/010/tests/" + Guid.NewGuid().ToString("N");
            var driver = new iDriver { ProjectFile = WriteTagFile(NewFolder(), "Plant", "Tag1=1") };
            // The collection lists flag&alias&type entries separated by "|"; each alias becomes a
            // column of the table.
            var logger = new iDataLogMQTT.iDataLogMQTT
            {
                Driver = driver,
                Host = "127.0.0.1",
                Port = int.Parse(BrokerPort),
                Topic = topic,
                Collection = "T1&Temperature&Float|H1&Humidity&Double|P1&Pump&Bool",
                DatabaseLog = Log("rows"),
            };
            // A second logger on the same broker keeps its own connection: each logs its own topic.
            new iDataLogMQTT.iDataLogMQTT { Driver = driver, Host = "127.0.0.1", Port = int.Parse(BrokerPort), Topic = topic + "/2", Collection = "T1&T&Float", DatabaseLog = Log("rows2") };
            driver.WaitingTime = 200;

            // The logger subscribes once the driver has completed; what comes before is not kept by the broker, so the
            // first message is sent again until it is logged (the logger ignores the copies: same addTime).
            string first = Message("2024-05-01 10:00:00", ("T1", "21.5"), ("H1", "40.25"), ("P1", "true"));
            // The publish is inside the condition, so it repeats roughly every 100 ms until the
            // row shows up or 15 s pass.
            Assert.True(WaitUntil(() => { Publish(topic, first); return Rows("rows").Count == 1; }, 15000));
            // Has the same addTime as the first message, so no new row is made and T1 keeps 21.5.
            Publish(topic, Message("2024-05-01 10:00:00", ("T1", "99")));
            // X9 is not in the collection, and T1 and P1 are absent from this message, so their
            // columns stay NULL.
            Publish(topic, Message("2024-05-01 10:01:00", ("X9", "7"), ("H1", "41")));
            Assert.True(WaitUntil(() => Rows("rows").Count == 2, 10000));
            Assert.True(WaitUntil(() => { Publish(topic + "/2", Message("2024-05-01 10:02:00", ("T1", "5"))); return Rows("rows2").Count == 1; }, 10000));

            // The Bool "true" is read back as "1", and the missing values as null.
            Assert.Equal(new[]
            {
                new[] { "2024-05-01 10:00:00", "21.5", "40.25", "1" },
                new[] { "2024-05-01 10:01:00", null, "41", null },
            }, Rows("rows"));
        }

        [Fact]
        public void CollectionEditorAddsUpdatesMovesRemovesAndCancels()
        {
            // The editor comes from the editor attribute on the Collection property, as a designer
            // would find it.
            var editor = (UITypeEditor)TypeDescriptor.GetProperties(typeof(iDataLogMQTT.iDataLogMQTT))["Collection"].GetEditor(typeof(UITypeEditor));
            object result = null;
            int boxes = 0;
            string previous = Environment.CurrentDirectory, folder = NewFolder();
            // OK also writes the mapping into the designer's folder, which is not on this machine: a message box says so
            // and the file is written as C:\DataLogMQTTTagAlias.txt, here a file of that name in the working folder.
            Environment.CurrentDirectory = folder;
            try
            {
                // EditValue blocks in the modal dialog; WithDialog's timer then runs the lambda on
                // this same thread.
                WithDialog<frmDataLoggerSettings>(
                    () => result = editor.EditValue(null, null, "T1&Temperature&Float|H1&Humidity&Double"),
                    form =>
                    {
                        var list = Find<ListView>(form, "lstvDataLoggerSettings");
                        void Enter(string value, string alias, string type)
                        {
                            Find<TextBox>(form, "txtValue").Text = value;
                            Find<TextBox>(form, "txtAlias").Text = alias;
                            Find<ComboBox>(form, "cbbDataType").Text = type;
                            Find<Button>(form, "btnAddUpdate").PerformClick();
                        }
                        // The list starts as T1, H1. P1 is appended, and T1 and H1 change in
                        // place. X1 and the second T1 reuse the alias Pump and do not appear in
                        // the result. The expected three boxes are those two entries plus the one
                        // OK shows. Moving P1 up gives T1, P1, H1, and removing T1 leaves P1, H1.
                        boxes = MessageBoxesShownBy(() =>
                        {
                            Enter("P1", "Pump", "Bool");
                            Enter("T1", "Temperature", "Double");
                            Enter("H1", "Moisture", "Float");
                            Enter("X1", "Pump", "Bool");
                            Enter("T1", "Pump", "Bool");
                            list.Items[2].Selected = true;
                            Find<Button>(form, "btnUp").PerformClick();
                            list.Items[0].Selected = true;
                            Find<Button>(form, "btnRemove").PerformClick();
                            Find<Button>(form, "btnOK").PerformClick();
                        });
                    });
            }
            finally
            {
                // Restoring in finally keeps the other tests on the original working folder even
                // when the dialog fails.
                Environment.CurrentDirectory = previous;
            }
            Assert.Equal("P1&Pump&Bool|H1&Moisture&Float", result);
            Assert.Equal(3, boxes);
            Assert.Equal("P1&Pump&Bool|H1&Moisture&Float", File.ReadAllText(Path.Combine(folder, @"C:\DataLogMQTTTagAlias.txt")));

            // Cancel discards the removal, so EditValue returns the value it was given.
            WithDialog<frmDataLoggerSettings>(
                () => result = editor.EditValue(null, null, "T1&Temperature&Float"),
                form =>
                {
                    Find<ListView>(form, "lstvDataLoggerSettings").Items[0].Selected = true;
                    Find<Button>(form, "btnRemove").PerformClick();
                    Find<Button>(form, "btnCancel").PerformClick();
                });
            Assert.Equal("T1&Temperature&Float", result);
        }

        /// <summary>
        /// The static counter gives each theory case its own second, so cases that share the table
        /// "types" read back only their own row.
        /// </summary>
        static int time;

        /// <summary>
        /// The cases show the allowed ranges: Bool accepts "True" but not "1", Word covers 0 to
        /// 65535, and Short and Long reject values one past their maximum. "Text" is not accepted
        /// as a type, so that value is stored as NULL.
        /// </summary>
        [Theory]
        [InlineData("Bool", "True", "1")]
        [InlineData("Bool", "1", null)]
        [InlineData("Word", "65535", "65535")]
        [InlineData("Word", "-1", null)]
        [InlineData("Short", "-32768", "-32768")]
        [InlineData("Short", "32768", null)]
        [InlineData("DWord", "4294967295", "4294967295")]
        [InlineData("Long", "-2147483648", "-2147483648")]
        [InlineData("Long", "2147483648", null)]
        [InlineData("Float", "1.5", "1.5")]
        [InlineData("Double", "-0.25", "-0.25")]
        [InlineData("double", "abc", null)]
        [InlineData("String", "on line", "on line")]
        [InlineData("Text", "on line", null)]
        public void ValuesAreStoredAsTheirDataTypeAndUnconvertibleOnesAsNull(string type, string value, string stored)
        {
            // For example, the third case to run gets 2024-01-01 00:00:03.
            string addTime = new DateTime(2024, 1, 1).AddSeconds(++time).ToString("yyyy-MM-dd HH:mm:ss");
            // "F&V&" maps the flag F to the column V with the type under test.
            new DataLogMQTTCommon().ProcessMqttMessage(Message(addTime, ("F", value)), "F&V&" + type, Log("types"));
            Assert.Equal(new[] { new[] { addTime, stored } }, Rows("types", addTime));
        }

        /// <summary>
        /// Text that is not JSON, or an addTime that is not a date, shows one box. A message with
        /// no sensorDatas, or the JSON null, shows none. Neither adds a row.
        /// </summary>
        [Theory]
        [InlineData("not json", 1)]
        [InlineData("{\"sensorDatas\":[{\"flag\":\"F\",\"value\":\"1\"}],\"addTime\":\"yesterday\"}", 1)]
        [InlineData("{\"addTime\":\"2024-02-01 00:00:00\"}", 0)]
        [InlineData("null", 0)]
        public void AMalformedMessageAddsNoRowAndShowsAnErrorUnlessItHoldsNoSensors(string message, int boxes)
        {
            // MessageBoxesShownBy runs the call on this thread, so any error box is counted and
            // closed before the assertion.
            Assert.Equal(boxes, MessageBoxesShownBy(() => new DataLogMQTTCommon().ProcessMqttMessage(message, "F&V&String", Log("malformed"))));
            Assert.Empty(Rows("malformed"));
        }
    }
}
