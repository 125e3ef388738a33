using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AltaVo;
using AltaVo.Models;
using AltaVo.Services;
using MySql.Data.MySqlClient;
using Xunit;
using static QUADANIX.Tests.TestSupport;

// The program keeps its configuration and history beside itself and IIS in the working folder: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AltaVo.Tests
{
    /// <summary>
    /// Each test gets a machine of its own: a working folder with inetsrv (IIS is installed), a copy of the native
    /// driver server stand-in, a system tag file with one channel, a projects folder, and a saved configuration
    /// pointing at them; the history starts empty. Dispose stops the driver servers of the copy and drops the
    /// t003_ databases the test names.
    /// </summary>
    public abstract class Setup : IDisposable
    {
        protected const string MasterToken = "t003-master-token";
        protected const string UserToken = "t003-alice-token";
        protected const int AgentPort = 18031;

        private readonly string _previousFolder = Environment.CurrentDirectory;
        protected readonly string Folder = NewFolder();
        protected readonly string DriverPath;
        protected readonly string TagFile;
        protected readonly AppConfig Config;
        protected readonly List<string> Databases = new List<string>();

        protected Setup()
        {
            Environment.CurrentDirectory = Folder;
            Directory.CreateDirectory("inetsrv");
            string driverBuild = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            driverBuild = driverBuild.Replace(Path.Combine("tests", "AltaVo.Tests"), Path.Combine("stubs", "ATDriverServer"));
            Directory.CreateDirectory(Path.Combine(Folder, "driver"));
            DriverPath = Path.Combine(Folder, "driver", "ATDriver Server");
            File.Copy(Path.Combine(driverBuild, "ATDriver Server"), DriverPath);
            TagFile = Path.Combine(Folder, "tag.xml");
            File.WriteAllText(TagFile, "<Root><Channel><ChannelName Value=\"Existing\"/></Channel></Root>");
            Config = new AppConfig
            {
                ProjectsRoot = Path.Combine(Folder, "projects"),
                TagFilePath = TagFile,
                AtDriverExePath = DriverPath,
                DbServer = Setting("MYSQL_HOST", "127.0.0.1"),
                DbPort = int.Parse(Setting("MYSQL_PORT", "3306")),
                DbUsername = Setting("MYSQL_USER", "root"),
                DbPassword = Setting("MYSQL_PASSWORD", "quadanix"),
                AgentPort = AgentPort,
                AgentToken = MasterToken,
                AgentUsers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { ["Alice"] = UserToken }
            };
            ConfigManager.SaveConfig(Config);
            File.Delete(DeployHistoryManager.HistoryFilePath);
        }

        public virtual void Dispose()
        {
            foreach (Process process in DriverServers())
            {
                process.Kill();
                process.WaitForExit(3000);
            }
            foreach (string database in Databases)
            {
                Sql($"DROP DATABASE IF EXISTS `{database}`");
            }
            Environment.CurrentDirectory = _previousFolder;
        }

        /// <summary>The running driver servers started from this test's copy.</summary>
        protected List<Process> DriverServers() =>
            Process.GetProcessesByName("ATDriver Server").Where(p =>
            {
                try
                {
                    return p.MainModule?.FileName == DriverPath;
                }
                catch (Exception)
                {
                    return false;
                }
            }).ToList();

        protected static object Sql(string sql)
        {
            using (var connection = new MySqlConnection(MySqlConnectionString()))
            {
                connection.Open();
                return new MySqlCommand(sql, connection).ExecuteScalar();
            }
        }

        protected static bool DatabaseExists(string name) =>
            Convert.ToInt32(Sql($"SELECT COUNT(*) FROM information_schema.SCHEMATA WHERE SCHEMA_NAME = '{name}'")) == 1;

        protected string Zip(string name, params (string Path, string Text)[] entries)
        {
            string zip = Path.Combine(Folder, name + ".zip");
            using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                foreach (var entry in entries)
                {
                    using (var writer = new StreamWriter(archive.CreateEntry(entry.Path).Open()))
                    {
                        writer.Write(entry.Text);
                    }
                }
            }
            return zip;
        }

        /// <summary>A package of all four parts; its database is the project's name.</summary>
        protected string Package(string name)
        {
            Databases.Add(name);
            return Zip(name,
                ("database/setup.sql", $"CREATE DATABASE IF NOT EXISTS `{name}`;\nUSE `{name}`;\nCREATE TABLE tags (id INT, name VARCHAR(50));\nINSERT INTO tags VALUES (1, 'Pump;1');"),
                ("TagFile/ATFile.xml", $"<Root><Channel><ChannelName Value=\"{name}_Channel\"/><Device><DeviceName Value=\"PLC1\"/></Device></Channel></Root>"),
                ("TagFile/Memory1.txt", "Memory1=0"),
                ("Win/readme.txt", "no program"),
                ("Web/index.html", "<html>" + name + "</html>"));
        }

        protected string ApplicationHost => File.ReadAllText(Path.Combine(Folder, "inetsrv", "config", "applicationHost.config"));

        protected static DeployRecord Record(string name) => DeployHistoryManager.LoadHistory().Single(r => r.ProjectName == name);
    }

    /// <summary>
    /// Form1 shown as the program shows it, with its message loop run by the test; each message box that comes up is
    /// answered with Answer and its caption kept in Boxes.
    /// </summary>
    public sealed class Window : IDisposable
    {
        public readonly Form1 Form = new Form1();
        public readonly List<string> Boxes = new List<string>();
        public DialogResult Answer = DialogResult.Yes;
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 100 };

        public Window()
        {
            _timer.Tick += (sender, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != Form && f.Visible).ToList())
                {
                    Boxes.Add(box.Text);
                    box.DialogResult = Answer;
                }
            };
            _timer.Start();
            Form.Show();
            Application.DoEvents();
        }

        public T Get<T>(string name) where T : Control => Find<T>(Form, name);

        /// <summary>Clicks the button as a user does, on its tab page.</summary>
        public void Click(string name)
        {
            Button button = Get<Button>(name);
            Control page = button;
            while (!(page is TabPage))
            {
                page = page.Parent;
            }
            ((TabControl)page.Parent).SelectedTab = (TabPage)page;
            Application.DoEvents();
            button.PerformClick();
        }

        /// <summary>Runs the message loop until the caption shows up in Boxes.</summary>
        public void WaitForBox(string caption) => WaitFor(() => Boxes.Contains(caption), "message box " + caption);

        /// <summary>Runs the message loop until the condition holds.</summary>
        public void WaitFor(Func<bool> condition, string what)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > 60000)
                {
                    throw new TimeoutException($"No {what}; message boxes seen: {string.Join(", ", Boxes)}");
                }
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public void Dispose()
        {
            _timer.Dispose();
            Form.Close();
            Form.Dispose();
        }
    }
}
