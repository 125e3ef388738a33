/*
 * Tests a simulator that writes ramp, sine and square waves into tags of a tag-file driver, and a
 * converter that rewrites a driver project. Wave wraps one wave model in Add, Run and Stop
 * delegates so tests can drive it without the window. Page drives the real window's tab, text
 * boxes and buttons by control name. LoadedDriver builds a driver on a temp tag file of task Plant
 * and waits until it is loaded, and Record timestamps every value a tag receives. Timing tests run
 * a wave, sleep, stop it, and then check the recorded values under the same lock the handler
 * takes.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using SimulatorDriverInternalMeMory;
using Xunit;
using static QUADANIX.Tests.TestSupport;

namespace QUADANIX.Tests
{
    public class SimulatorTests
    {
        /// <summary>One wave model driven as the form drives it: Add with the row's fields, Run, Stop.</summary>
        class Wave
        {
            /// <summary>
            /// A detached ListView serves as the tag list that the models fill and read, since no
            /// window is shown.
            /// </summary>
            public readonly ListView List = new ListView();
            /// <summary>
            /// Takes the fields in the window's column order: the tag name first, then the wave's
            /// parameters.
            /// </summary>
            public Action<string[]> Add;
            public Action<iDriver> Run;
            public Action Stop;

            /// <summary>
            /// Any name other than Ramp or Sine gives the square model, which takes no sample time.
            /// </summary>
            public Wave(string wave, string sampleTime)
            {
                if (wave == "Ramp")
                {
                    var ramp = new ModelRampSimulator { SampleTime = sampleTime };
                    // Maps name, high level, low level and cycle time, then appends the row to
                    // List.
                    Add = f => { ramp.TagName = f[0]; ramp.HighLevel = f[1]; ramp.LowLevel = f[2]; ramp.CycleTime = f[3]; ramp.AddTag(List); };
                    Run = d => ramp.RunRamp(List, d);
                    // Stop halts only the model's timer.
                    Stop = () => ramp.timerIntervalScanRamp.Stop();
                }
                else if (wave == "Sine")
                {
                    var sine = new ModelSineSimulator { SampleTime = sampleTime };
                    // Maps name, amplitude, time and phase deviation.
                    Add = f => { sine.TagName = f[0]; sine.Amplitude = f[1]; sine.Time = f[2]; sine.PhaseDeviation = f[3]; sine.AddTag(List); };
                    Run = d => sine.RunSinSimulator(List, d);
                    Stop = () => sine.timerIntervalScanSin.Stop();
                }
                else
                {
                    var square = new ModelSquareSimulator();
                    // Maps name, high level, low level, TON and TOFF.
                    Add = f => { square.TagName = f[0]; square.HighLevel = f[1]; square.LowLevel = f[2]; square.TON = f[3]; square.TOFF = f[4]; square.AddTag(List); };
                    Run = d => square.RunSquare(List, d);
                    Stop = () => square.timerIntervalScanSquare.Stop();
                }
            }
        }

        /// <summary>
        /// A driver on a new tag file of the task Plant, once its tags are loaded; made outside the window thread's
        /// context (a window made earlier on the test thread leaves one behind), as in a program without a window.
        /// </summary>
        static iDriver LoadedDriver(params string[] tags)
        {
            // A window shown earlier on this thread leaves its synchronization context installed.
            // The context is cleared only while the driver is built and restored right after. If
            // the driver captured that context, ConstructionCompleted would be posted to a message
            // loop that nothing pumps while loaded.Wait blocks.
            var context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            var driver = NewDriver(WriteTagFile(NewFolder(), "Plant", tags));
            SynchronizationContext.SetSynchronizationContext(context);
            var loaded = new ManualResetEventSlim();
            // According to NewDriver, the event comes shortly after setup, so subscribing after
            // construction is not too late.
            driver.ConstructionCompleted += () => loaded.Set();
            Assert.True(loaded.Wait(5000));
            return driver;
        }

        /// <summary>The window's fields, buttons and list of one wave's tab, which it selects.</summary>
        class Page
        {
            readonly Simulator form;
            readonly string wave;
            public readonly ListView List;

            /// <summary>
            /// Controls are found by name pattern. Ramp, for example, uses the tab titled Ramp, the
            /// list lvRamp, text boxes txtRamp0, txtRamp1 and so on, and buttons such as
            /// btnRampAdd. Find uses Single, so a missing or duplicated name throws.
            /// </summary>
            public Page(Simulator form, string wave)
            {
                this.form = form;
                this.wave = wave;
                var tabs = Find<TabControl>(form, "tabControl1");
                tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(p => p.Text == wave);
                List = Find<ListView>(form, "lv" + wave);
            }

            public TextBox Field(int index) => Find<TextBox>(form, "txt" + wave + index);
            public void Click(string button) => Find<Button>(form, "btn" + wave + button).PerformClick();

            public void Add(params string[] fields)
            {
                // Fills one text box per list column and blanks any beyond the given fields, so
                // values from an earlier Add don't carry over. Add("Plant.B") leaves every box
                // after the name empty, which the defaults test relies on.
                for (int i = 0; i < List.Columns.Count; i++)
                    Field(i).Text = i < fields.Length ? fields[i] : "";
                Click("Add");
            }
        }

        /// <summary>Every value written into the tag, with the milliseconds since the recording began.</summary>
        static List<(long ms, double value)> Record(ITag tag)
        {
            var values = new List<(long, double)>();
            var watch = Stopwatch.StartNew();
            // Reads tag.Value when the event runs and parses it as a double. The list is locked
            // because writes may come from other threads while the test reads after Stop. Times
            // count from the moment Record is called, not from Run.
            tag.TagValueChanged += (s, e) => { lock (values) values.Add((watch.ElapsedMilliseconds, double.Parse(tag.Value))); };
            return values;
        }

        /// <summary>
        /// Reads the file from disk on each call and matches only TagName, not the task. Single
        /// throws if the tag is absent or duplicated.
        /// </summary>
        static string FileValue(string tagFile, string tag) =>
            XDocument.Load(tagFile).Descendants("Tag").Single(t => (string)t.Attribute("TagName") == tag).Attribute("Value").Value;

        [Theory]
        [InlineData("Ramp")]
        [InlineData("Sine")]
        [InlineData("Square")]
        public void EachWaveWritesEveryListedTagThatExistsAndStopStopsTheWrites(string wave)
        {
            // The program's driver reads the tag file of the working folder.
            string folder = NewFolder(), tagFile = WriteTagFile(folder, "Plant", "A=-1", "B=-1"), workingFolder = Environment.CurrentDirectory;
            // The window's driver reads the tag file of the current directory. The directory is
            // switched to the temp folder and restored in finally, even on failure.
            Environment.CurrentDirectory = folder;
            try
            {
                using (var form = new Simulator())
                {
                    form.Show();
                    var page = new Page(form, wave);
                    // Plant.Missing is not in the tag file. The rows for A and B around it must
                    // still be written.
                    foreach (string tag in new[] { "Plant.A", "Plant.Missing", "Plant.B" })
                        page.Add(tag, "4", "2", "2000", "1000");
                    if (wave != "Square")
                        page.Field(4).Text = "500";
                    // The window's private driver field is reached by reflection, so the test can
                    // wait for its tags and hook their events.
                    var driver = (iDriver)typeof(Simulator).GetField("iDriver1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                    // Pump keeps the window's messages running while the driver loads its tags.
                    Assert.True(Pump(() => driver.GetTagByName("Plant.A") != null, 5000));
                    // The user clicks Stop while the first tick is writing: the click is handled as soon as the
                    // window's thread is free.
                    int writes = 0;
                    driver.GetTagByName("Plant.A").TagValueChanged += (sender, e) =>
                    {
                        // writes++ > 0 compares the value before the increment, so only the first
                        // write goes on to queue the click.
                        if (writes++ > 0) return;
                        var click = form.BeginInvoke(new Action(() => page.Click("Stop")));
                        // Off the window thread, the handler waits for the queued Stop to run. On
                        // the window thread it returns at once, and the click runs when messages
                        // are next processed.
                        if (form.InvokeRequired) form.EndInvoke(click);
                    };
                    page.Click("Run");
                    // Waits until both existing tags differ on disk from their initial -1.
                    Assert.True(Pump(() => FileValue(tagFile, "A") != "-1" && FileValue(tagFile, "B") != "-1", 5000));
                    Pump(() => false, 300);
                    // After a 300 ms settle, the file's write time must stay unchanged for 1.5 s.
                    // Any tick still running after Stop would save the file again.
                    DateTime written = File.GetLastWriteTimeUtc(tagFile);
                    Pump(() => false, 1500);
                    Assert.Equal(written, File.GetLastWriteTimeUtc(tagFile));
                }
            }
            finally
            {
                Environment.CurrentDirectory = workingFolder;
            }
        }

        [Theory]
        [InlineData("Ramp")]
        [InlineData("Sine")]
        [InlineData("Square")]
        public void AddUpdatesTheRowOfTheSameTagElseAppendsWithDefaultsAndRemoveRemovesTheSelectedRow(string wave)
        {
            using (var form = new Simulator())
            {
                form.Show();
                var page = new Page(form, wave);
                // Rows are compared only over the list's column count, so extra subitems are
                // ignored. Row trims the expected arrays to the same width.
                int columns = page.List.Columns.Count;
                string[] Row(params string[] fields) => fields.Take(columns).ToArray();
                string[][] Rows() => page.List.Items.Cast<ListViewItem>()
                    .Select(r => r.SubItems.Cast<ListViewItem.ListViewSubItem>().Take(columns).Select(s => s.Text).ToArray()).ToArray();

                page.Add("Plant.A", "1", "3", "5", "7");
                page.Add("Plant.B");
                // Adding the same tag again updates its existing row instead of appending a second
                // one.
                page.Add("Plant.A", "10", "30", "50", "70");
                // The expected defaults for blank fields are 2, then 500 in each remaining column,
                // cut to the wave's width.
                var defaults = Row("Plant.B", "2", "500", "500", "500");
                Assert.Equal(new[] { Row("Plant.A", "10", "30", "50", "70"), defaults }, Rows());

                page.List.Items[0].Selected = true;
                page.Click("Remove");
                Assert.Equal(new[] { defaults }, Rows());
            }
        }

        [Theory]
        [InlineData("Ramp", "5", "0", "4000")]
        [InlineData("Sine", "5", "4000", "0")]
        public void ASecondRunWritesEachTagOncePerTick(string name, string first, string second, string third)
        {
            var driver = LoadedDriver("A=-1");
            var wave = new Wave(name, "100");
            wave.Add(new[] { "Plant.A", first, second, third });
            // A first run and stop, followed by a second run of the same model. Recording starts
            // only after the first stop, so only the second run is measured.
            wave.Run(driver);
            Thread.Sleep(300);
            wave.Stop();
            var values = Record(driver.GetTagByName("Plant.A"));
            wave.Run(driver);
            Thread.Sleep(1200);
            wave.Stop();
            lock (values)
            {
                // At a 100 ms sample time, 1.2 s leaves room for about twelve ticks, and at least
                // four are required. The 60 ms minimum gap tolerates timer jitter below the 100 ms
                // sample time.
                Assert.True(values.Count >= 4);
                // Ticks are at least the sample time apart; two handlers write twice within one tick.
                Assert.All(values.Zip(values.Skip(1), (a, b) => b.ms - a.ms), gap => Assert.True(gap >= 60, $"{gap} ms between two writes"));
            }
        }

        [Fact]
        public void RampRisesToItsHighLevelOverHalfTheCycleThenFallsAndStartsAgain()
        {
            var driver = LoadedDriver("A=-1");
            var wave = new Wave("Ramp", "50");
            // High 10, low 0, cycle 2000 ms with 50 ms samples. The peak is expected 800 to 1300
            // ms after the first value, and the 2.9 s run covers the fall and the start of the
            // next rise.
            wave.Add(new[] { "Plant.A", "10", "0", "2000" });
            var values = Record(driver.GetTagByName("Plant.A"));
            wave.Run(driver);
            Thread.Sleep(2900);
            wave.Stop();
            lock (values)
            {
                Assert.All(values, v => Assert.InRange(v.value, 0, 10));
                // The first index that holds the maximum. Values must strictly rise up to it,
                // strictly fall from it to the first value below 1, and later exceed 2 again.
                int peak = values.FindIndex(v => v.value == values.Max(m => m.value));
                Assert.True(values[peak].value >= 9);
                Assert.InRange(values[peak].ms - values[0].ms, 800, 1300);
                for (int i = 1; i <= peak; i++)
                    Assert.True(values[i].value > values[i - 1].value, $"no rise at {values[i].ms} ms");
                int bottom = values.FindIndex(peak, v => v.value < 1);
                Assert.True(bottom > peak);
                for (int i = peak + 1; i <= bottom; i++)
                    Assert.True(values[i].value < values[i - 1].value, $"no fall at {values[i].ms} ms");
                Assert.Contains(values.Skip(bottom), v => v.value > 2);
            }
        }

        [Fact]
        public void SquareWritesItsHighLevelForTonThenItsLowLevelForToff()
        {
            var driver = LoadedDriver("A=-1");
            var wave = new Wave("Square", null);
            // High 7, low 3, TON and TOFF 1500 ms. The first three writes must be 7, 3, 7, so the
            // test expects one write per level change rather than one per tick.
            wave.Add(new[] { "Plant.A", "7", "3", "1500", "1500" });
            var values = Record(driver.GetTagByName("Plant.A"));
            wave.Run(driver);
            Thread.Sleep(5600);
            wave.Stop();
            lock (values)
            {
                Assert.Equal(new[] { 7.0, 3.0, 7.0 }, values.Select(v => v.value).Take(3));
                Assert.InRange(values[1].ms - values[0].ms, 1500, 2800);
                Assert.InRange(values[2].ms - values[1].ms, 1500, 2800);
            }
        }

        [Fact]
        public void SineSwingsBetweenMinusAndPlusItsAmplitude()
        {
            var driver = LoadedDriver("A=-1");
            var wave = new Wave("Sine", "20");
            // Amplitude 5, time 1000, phase 0, with 20 ms samples. These are fine enough for some
            // value to come within 0.2 of each extreme during the 2.4 s run.
            wave.Add(new[] { "Plant.A", "5", "1000", "0" });
            var values = Record(driver.GetTagByName("Plant.A"));
            wave.Run(driver);
            Thread.Sleep(2400);
            wave.Stop();
            lock (values)
            {
                Assert.All(values, v => Assert.InRange(v.value, -5, 5));
                Assert.True(values.Max(v => v.value) >= 4.8);
                Assert.True(values.Min(v => v.value) <= -4.8);
            }
        }

        /// <summary>
        /// A driver project of two channels and three devices. Attribute names are used exactly as
        /// spelled here, and the assertions read Addrress from the output too.
        /// </summary>
        const string DriverProject = @"<Root>
  <Channel><ChannelName Value=""Channel1""/><ChannelDriverLocation Value=""C:\Program Files\ATPro\ATDriverServer\Drivers\OpcDA.dll""/>
    <ChannelAddress Value=""OpcDaTestServer""/>
    <Device><DeviceName Value=""PLC1""/><DeviceID Value=""1""/>
      <Tag Name=""Temp"" Addrress=""DB1.W0"" Type=""Word"" ClientAccess=""ReadOnly""/><Tag Name=""Flow"" Addrress=""DB1.D2"" Type=""Float"" ClientAccess=""ReadOnly""/></Device>
    <Device><DeviceName Value=""PLC2""/><DeviceID Value=""2""/><Tag Name=""Level"" Addrress=""40001"" Type=""Word"" ClientAccess=""ReadOnly""/></Device></Channel>
  <Channel><ChannelName Value=""Channel2""/><ChannelDriverLocation Value=""Modbus.dll""/><ChannelAddress Value=""192.0.2.7:502""/>
    <Device><DeviceName Value=""Meter""/><DeviceID Value=""3""/><Tag Name=""Power"" Addrress=""40003"" Type=""DWord"" ClientAccess=""Read""/></Device></Channel>
</Root>";

        /// <summary>Runs show, which opens a file dialog, and answers the dialog with the file name.</summary>
        static void AnswerFileDialog(Action show, string fileName)
        {
            var flags = BindingFlags.Instance | BindingFlags.NonPublic;
            // Checks every 200 ms for a visible form of the dialog's window type. show blocks in
            // the modal dialog, but the dialog runs its own message loop, so the timer keeps
            // firing.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "DialogForm");
                if (form == null) return;
                timer.Stop();
                // The owner field leads from the dialog window back to the FileDialog. Its private
                // combo box gets the file name, and its button is clicked. This depends on those
                // private field names.
                object dialog = form.GetType().GetField("owner", flags).GetValue(form);
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", flags).GetValue(dialog)).Text = fileName;
                ((Button)typeof(FileDialog).GetField("openSaveButton", flags).GetValue(dialog)).PerformClick();
            };
            timer.Start();
            show();
            timer.Dispose();
        }

        [Fact]
        public void ConvertRewritesEachChannelSavesWhereChosenRewritesInitDfiAndRestartsTheDriverServer()
        {
            // The driver server installed in a new folder, running.
            string server = Path.Combine(NewFolder(), "ATDriverServer"), program = Path.Combine(server, "ATDriver Server");
            // The converter's output goes into Project Files under the server folder.
            Directory.CreateDirectory(Path.Combine(server, "Project Files"));
            // A program copied from the test binaries becomes the installed server. The
            // application's settings are then pointed at this folder by reflection on its Settings
            // class.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ATDriver Server"), program);
            ((SettingsBase)typeof(ConvertFile).Assembly.GetType("SimulatorDriverInternalMeMory.Properties.Settings")
                .GetProperty("Default").GetValue(null, null))["DriverServerFolder"] = server;
            // The server is started, so the test can observe it exiting and starting again.
            var running = Process.Start(new ProcessStartInfo(program) { UseShellExecute = false, RedirectStandardOutput = true });
            // The input sits beside the server folder; the output path is entered in the save
            // dialog.
            string input = Path.Combine(server, "..", "Opc.xml"), output = Path.Combine(server, "Project Files", "Simulation.xml");
            File.WriteAllText(input, DriverProject);
            try
            {
                // The steps run in order: write the converted copy through the save dialog,
                // rewrite Init.DFI, then the step after which the server is expected to restart.
                var convert = new ConvertFile { inputFile = input };
                AnswerFileDialog(convert.ModifyXmlFile, output);
                convert.CreateNewInitATDriverFile();
                convert.SimulatorYesorNo();

                Assert.Equal(DriverProject, File.ReadAllText(input));
                var channels = XDocument.Load(output).Root.Elements("Channel").ToList();
                Assert.Equal(2, channels.Count);
                foreach (var channel in channels)
                {
                    Assert.Equal(@"C:\Program Files\ATPro\ATDriverServer\Drivers\InternalMemory.dll", channel.Element("ChannelDriverLocation").Attribute("Value").Value);
                    Assert.Equal("InternalMemory|600000", channel.Element("ChannelAddress").Attribute("Value").Value);
                    foreach (var device in channel.Elements("Device"))
                        Assert.Equal(device.Element("DeviceName").Attribute("Value").Value, device.Element("DeviceID").Attribute("Value").Value);
                }
                var tags = channels.Descendants("Tag").ToList();
                // Each tag's address is replaced by its name in document order across channels;
                // for example, Temp's address becomes Temp.
                Assert.Equal(new[] { "Temp", "Flow", "Level", "Power" }, tags.Select(t => t.Attribute("Addrress").Value));
                Assert.All(tags, t => Assert.Equal(new[] { t.Attribute("Name").Value, "String", "ReadWrite" },
                    new[] { t.Attribute("Addrress").Value, t.Attribute("Type").Value, t.Attribute("ClientAccess").Value }));
                // Init.DFI must hold exactly two lines: the output path and an empty line.
                Assert.Equal(new[] { output, "" }, File.ReadAllLines(Path.Combine(server, "Project Files", "Init.DFI")));

                // The old server must exit, and a new process from the same program file must
                // appear, each within five seconds.
                Assert.True(running.WaitForExit(5000));
                Assert.True(WaitUntil(() => Restarted(program).Any(), 5000));
            }
            finally
            {
                if (!running.HasExited) running.Kill();
                foreach (var process in Restarted(program))
                    process.Kill();
                // Gives the killed processes time to release the program file before it is
                // deleted.
                Thread.Sleep(200);
                File.Delete(program);
            }
        }

        /// <summary>The driver servers started from this program file.</summary>
        static IEnumerable<Process> Restarted(string program) =>
            Process.GetProcessesByName("ATDriver Server").Where(p => { try { return p.MainModule.FileName == program; } catch (Exception) { return false; } }).ToList();
    }
}
