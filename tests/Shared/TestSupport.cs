using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace QUADANIX.Tests
{
    /// <summary>What the tests share: a fresh folder with a tag file, the services' settings, waiting, dialogs.</summary>
    public static class TestSupport
    {
        /// <summary>A new empty folder under the system's temp folder.</summary>
        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "quadanix-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>Writes a tag file of one task; each tag is "Name=Value".</summary>
        public static string WriteTagFile(string folder, string task, params string[] tags)
        {
            string path = Path.Combine(folder, "Tag_file.XML");
            string xml = $"<Root><Task><TaskName Value=\"{task}\"/><Description Value=\"\"/>" +
                string.Concat(tags.Select(t => t.Split(new[] { '=' }, 2)).Select(t => $"<Tag TagName=\"{t[0]}\" Value=\"{t[1]}\"/>")) +
                "</Task></Root>";
            File.WriteAllText(path, xml);
            return path;
        }

        /// <summary>A driver on the tag file that raises ConstructionCompleted shortly after the host set it up.</summary>
        public static iDriver NewDriver(string tagFile) => new iDriver { ProjectFile = tagFile, WaitingTime = 200 };

        /// <summary>A service setting from the environment, with the machine's own default.</summary>
        public static string Setting(string name, string fallback) => Environment.GetEnvironmentVariable(name) ?? fallback;

        public static string MySqlConnectionString(string database = null) =>
            $"server={Setting("MYSQL_HOST", "127.0.0.1")};port={Setting("MYSQL_PORT", "3306")};uid={Setting("MYSQL_USER", "root")};" +
            $"pwd={Setting("MYSQL_PASSWORD", "quadanix")};" + (database == null ? "" : $"database={database};") + "SslMode=none;AllowPublicKeyRetrieval=true";

        public static bool WaitUntil(Func<bool> condition, int milliseconds) => WaitUntil(condition, milliseconds, false);

        /// <summary>WaitUntil on a thread that has windows: their messages run meanwhile.</summary>
        public static bool Pump(Func<bool> condition, int milliseconds) => WaitUntil(condition, milliseconds, true);

        static bool WaitUntil(Func<bool> condition, int milliseconds, bool pump)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                if (pump) Application.DoEvents();
                try
                {
                    if (condition()) return true;
                }
                catch (Exception)
                {
                }
                Thread.Sleep(100);
            }
            return condition();
        }

        /// <summary>
        /// Runs show (which opens a modal dialog) and, once the dialog of type T is up, operate on its UI thread.
        /// </summary>
        public static void WithDialog<T>(Action show, Action<T> operate) where T : Form
        {
            Exception failure = null;
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                timer.Stop();
                try
                {
                    operate(form);
                }
                catch (Exception ex)
                {
                    failure = ex;
                    form.Hide();
                }
            };
            timer.Start();
            show();
            timer.Dispose();
            if (failure != null) throw new Exception("The dialog failed", failure);
        }

        public static TControl Find<TControl>(Control parent, string name) where TControl : Control =>
            (TControl)parent.Controls.Find(name, true).Single();
    }
}
