/*
 * Covers the gauge controls, the pie chart, the chart settings editor and the licence check inside
 * WinForms forms. The static constructor points the LICENSE_SERVER variable at a local HTTP server
 * that records each request path in Requests. LicenceTimer and LicenceTick reach the private timer
 * and handler of the LicenseManagement singleton by reflection, so a test can stop the check, read
 * its interval or run one tick at once. That timer and Requests are shared by every test here.
 * Tests therefore stop the timer before asserting that it restarts, replace the queue before
 * counting requests, and restore the interval when done.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraGauges.Core.Model;
using iGaugeDevExpress.License;
using QUADANIX.Chart;
using QUADANIX.GaugeDevExpress;
using QUADANIX.iLEANTools.License;
using Xunit;
using static QUADANIX.Tests.TestSupport;

namespace QUADANIX.Tests
{
    public class GaugeDevExpressTests
    {
        // The licence-server stand-in (stubs/LicenseServer), which refuses every request, and the setting that points
        // the licence check at it.
        static ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();
        const string LicenceFolder = @"C:\Program Files\CalreZa\QUADANIX\License";

        static GaugeDevExpressTests()
        {
            // Port 18131 is used unless the LICENSE_SERVER_PORT setting gives another.
            string port = Setting("LICENSE_SERVER_PORT", "18131");
            Environment.SetEnvironmentVariable("LICENSE_SERVER", "http://127.0.0.1:" + port);
            // The server passes each request it receives to this callback, which queues it for
            // later assertions.
            LicenseServer.Program.Start("http://127.0.0.1:" + port + "/", request => Requests.Enqueue(request));
        }

        static System.Timers.Timer LicenceTimer => (System.Timers.Timer)typeof(LicenseManagement)
            .GetField("tmrLicense", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(LicenseManagement.Instance);

        /// <summary>One tick of the licence check, as its timer runs it every 30 minutes (30 seconds after a refusal).</summary>
        static void LicenceTick() => typeof(LicenseManagement)
            .GetMethod("TmrLicense_Elapsed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(LicenseManagement.Instance, new object[] { null, null });

        /// <summary>Runs in a new working folder (where the tag file and the licence folder are looked for).</summary>
        static void InFolder(Action<string> test)
        {
            // The previous working folder is kept so that the finally block restores it even when
            // the test fails.
            string old = Environment.CurrentDirectory, folder = NewFolder();
            Environment.CurrentDirectory = folder;
            try
            {
                test(folder);
            }
            finally
            {
                Environment.CurrentDirectory = old;
            }
        }

        /// <summary>
        /// Returns true when every gauge shows the value of its own tag, the temperature-humidity
        /// gauge shows Tag2 as temperature and Tag1 as humidity, and the pie chart's slices hold
        /// Tag1, Tag2 and Tag3 in that order.
        /// </summary>
        static bool Follows(Form form, float tag1, float tag2, float tag3)
        {
            var values = new Dictionary<string, float>
            {
                ["NewChannelNewDevice.Tag1"] = tag1, ["NewChannelNewDevice.Tag2"] = tag2, ["NewChannelNewDevice.Tag3"] = tag3,
            };
            var controls = form.Controls.Cast<Control>().ToList();
            return controls.OfType<iGaugeBase>().All(g => g.Value == values[g.TagName])
                && controls.OfType<iGaugeTH>().All(g => g.ValueTemp == tag2 && g.ValueHumidity == tag1)
                && controls.OfType<iPieChart>().All(p => p.Series[0].Points.Select(point => point.Values[0]).SequenceEqual(new double[] { tag1, tag2, tag3 }));
        }

        [Fact]
        public void DemoWindowShowsEveryGaugeAndThePieChartFollowingTheirTags()
        {
            InFolder(folder =>
            {
                WriteTagFile(folder, "NewChannelNewDevice", "Tag1=60", "Tag2=35", "Tag3=30");
                // Stopping the timer first lets the later Enabled check show that the form's
                // controls started it.
                LicenceTimer.Stop();
                using (var form = new DemoGaugeDevExpress.Form1())
                {
                    // The demo form holds 19 single-value gauges plus one temperature-humidity
                    // gauge and one pie chart.
                    Assert.Equal(19, form.Controls.OfType<iGaugeBase>().Count());
                    Assert.Single(form.Controls.OfType<iGaugeTH>());
                    Assert.Single(form.Controls.OfType<iPieChart>());
                    form.Show();
                    // Waits up to 10 seconds for the controls to take the tag file's first values.
                    Assert.True(Pump(() => Follows(form, 60, 35, 30), 10000));
                    // The controls have begun their run-time work, and with it the licence check.
                    Assert.True(LicenceTimer.Enabled);

                    // Another program edits the tag file.
                    WriteTagFile(folder, "NewChannelNewDevice", "Tag1=85", "Tag2=12.5", "Tag3=75");
                    Assert.True(Pump(() => Follows(form, 85, 12.5F, 75), 10000));
                }
            });
        }

        [Theory]
        [InlineData("|Plant.A&Alpha&Red|Plant.B&Beta&Blue")]
        [InlineData("Plant.A&Alpha&Red|Plant.B&Beta&Blue")]
        [InlineData("Plant.A&Alpha&Red|Plant.Missing&Gamma&Green|Plant.B&Beta&Blue")]
        public void PieChartBuildsOneSlicePerEntryAndUpdatesTheSliceOfAChangedTag(string collection)
        {
            var chart = new iPieChart();
            SynchronizationContext.SetSynchronizationContext(null);
            LicenceTimer.Stop();
            var driver = NewDriver(WriteTagFile(NewFolder(), "Plant", "A=10", "B=30"));
            chart.Driver = driver;
            // Entries are tag&alias&colour, separated by '|'. A leading '|' or none gives the same
            // two slices, and the entry whose tag is missing from the tag file is left out, so
            // every case ends with two legend items.
            chart.Collection = collection;

            Assert.True(WaitUntil(() => chart.Legend.CustomItems.Count == 2, 5000));
            Assert.True(LicenceTimer.Enabled);
            Assert.Equal(new[] { "Alpha", "Beta" }, chart.Legend.CustomItems.Select(i => i.Text));
            Assert.Equal(new[] { Color.Red, Color.Blue }, chart.Legend.CustomItems.Select(i => i.MarkerColor));
            // Setting the properties also gives the unnamed chart the name iPieChart1.
            Assert.Equal("iPieChart1", chart.Name);
            var points = chart.Series.Single().Points;
            Assert.Equal(new[] { "Red", "Blue" }, points.Select(p => p.ColorSerializable));
            Assert.Equal(new[] { 10D, 30D }, points.Select(p => p.Values[0]));

            driver.GetTagByName("Plant.B").ASynWrite("55");
            Assert.True(WaitUntil(() => points[1].Values[0] == 55, 5000));
            // Changing one tag moves only its own slice, so after A changes, B keeps 55.
            driver.GetTagByName("Plant.A").ASynWrite("4");
            Assert.True(WaitUntil(() => points[0].Values[0] == 4, 5000));
            Assert.Equal(55, points[1].Values[0]);
        }

        [Fact]
        public void ChartSettingsDialogAddsUpdatesMovesRemovesAndCancels()
        {
            InFolder(folder =>
            {
                WriteTagFile(folder, "Plant", "A=1", "B=2", "C=3");
                var editor = new BarChartSettingsEditor();
                object result = null;
                WithDialog<frmLeanChartSettings>(
                    () => result = editor.EditValue(null, null, "|Plant.A&Alpha&Red|Plant.B&Beta&Blue"),
                    form =>
                    {
                        var list = Find<ListView>(form, "lstvBarChart");
                        var name = Find<ComboBox>(form, "cbxSelectedName");
                        var alias = Find<TextBox>(form, "txtSelectedAlias");
                        var color = Find<ComboBox>(form, "cbxFillColor");
                        // The tag names offered come from the tag file in the working folder.
                        Assert.Equal(new[] { "Plant.A", "Plant.B", "Plant.C" }, name.Items.Cast<string>());
                        Assert.Contains("OrangeRed", color.Items.Cast<string>());
                        Assert.Equal(2, list.Items.Count);

                        // The list starts as A, B. Updating the selected B gives A, B(Beta2,
                        // Green), and adding C gives A, B, C. Moving C up gives A, C, B, and
                        // moving A down gives C, A, B. Removing the third item, B, leaves C, A,
                        // which OK returns.
                        list.Items[1].Selected = true;
                        Assert.Equal("Plant.B", name.Text);
                        Assert.Equal("Beta", alias.Text);
                        alias.Text = "Beta2";
                        color.Text = "Green";
                        Find<Button>(form, "btnAddUpdate").PerformClick();
                        name.Text = "Plant.C";
                        alias.Text = "Gamma";
                        color.Text = "OrangeRed";
                        Find<Button>(form, "btnAddUpdate").PerformClick();
                        list.Items[2].Selected = true;
                        Find<Button>(form, "btnUp").PerformClick();
                        list.Items[0].Selected = true;
                        Find<Button>(form, "btnDown").PerformClick();
                        list.Items[2].Selected = true;
                        Find<Button>(form, "btnRemove").PerformClick();
                        Find<Button>(form, "btnOK").PerformClick();
                    });
                Assert.Equal("|Plant.C&Gamma&OrangeRed|Plant.A&Alpha&Red", result);

                // Cancel returns the value passed in, even after an entry was removed in the
                // dialog.
                WithDialog<frmLeanChartSettings>(
                    () => result = editor.EditValue(null, null, "|Plant.A&Alpha&Red"),
                    form =>
                    {
                        Find<ListView>(form, "lstvBarChart").Items[0].Selected = true;
                        Find<Button>(form, "btnRemove").PerformClick();
                        Find<Button>(form, "btnCancel").PerformClick();
                    });
                Assert.Equal("|Plant.A&Alpha&Red", result);
            });
        }

        [Fact]
        public void LicenceCheckAgainstTheRefusingServerFailsAndWritesNoLicenceFile()
        {
            InFolder(folder =>
            {
                // A fresh queue means only this check's requests are counted.
                Requests = new ConcurrentQueue<string>();
                // One request carries the serial key, product and computer id as query values. The
                // refusal yields FAIL, and nothing is written anywhere under the working folder.
                LicenseCode code = LicenseHelper.CheckLicenseAndCreateFileLic(
                    new LicenseParametter { SerialKey = "KEY-1", Product = "iGaugeDevExpress", ComputerID = "CPU-1" });
                Assert.Equal(LicenseCode.FAIL, code);
                Assert.Equal(new[] { "/license/api/license?serialkey=KEY-1&product=iGaugeDevExpress&computerid=CPU-1" }, Requests);
                Assert.Empty(Directory.GetFiles(folder, "*", SearchOption.AllDirectories));
            });
        }

        [Fact]
        public void UnlicensedCheckShowsTheLicenceDialogWithoutALicenceFileAndAfterTenRefusalsOfOne()
        {
            InFolder(folder =>
            {
                try
                {
                    Requests = new ConcurrentQueue<string>();
                    // The value stays -1 if the dialog never opens.
                    int asked = -1;
                    WithDialog<frmLicense>(LicenceTick, form =>
                    {
                        asked = Requests.Count;
                        Find<Button>(form, "btnSkip").PerformClick();
                    });
                    // With no licence file, the dialog opened before any request reached the
                    // server, and the timer keeps running after Skip.
                    Assert.Equal(0, asked);
                    Assert.True(LicenceTimer.Enabled);

                    // A licence file whose key the server refuses: each check asks it, the tenth refusal in a row shows the dialog.
                    File.WriteAllText(LicenceFolder + @"\iGaugeDevExpress.lic", "KEY-2");
                    // The ten ticks run back to back. The count taken when the dialog opens proves
                    // that none of the first nine refusals brought it up.
                    WithDialog<frmLicense>(() => { for (int i = 0; i < 10; i++) LicenceTick(); }, form =>
                    {
                        asked = Requests.Count;
                        Find<Button>(form, "btnSkip").PerformClick();
                    });
                    Assert.Equal(10, asked);
                    Assert.All(Requests, request => Assert.StartsWith("/license/api/license?serialkey=KEY-2&product=iGaugeDevExpress&computerid=", request));
                    Assert.Equal(30000, LicenceTimer.Interval);
                    Assert.True(LicenceTimer.Enabled);
                }
                finally
                {
                    // The timer is process-wide, so it is stopped and given back its 30-minute
                    // interval for the tests that follow.
                    LicenceTimer.Stop();
                    LicenceTimer.Interval = 30 * 60 * 1000;
                }
            });
        }

        [Theory]
        [InlineData(ScaleOrientation.Horizontal)]
        [InlineData(ScaleOrientation.Vertical)]
        public void LinearGaugeFillsItsBarFromMinValueToTheValue(ScaleOrientation orientation)
        {
            bool vertical = orientation == ScaleOrientation.Vertical;
            var gauge = new iGaugeLinearRedH { Orientation = orientation, Size = vertical ? new Size(100, 232) : new Size(232, 100) };
            gauge.MinValue = 0;
            gauge.MaxValue = 100;
            // A value of 75 on a 0 to 100 scale fills the bar three quarters of the way from
            // MinValue.
            gauge.GaugeValue = 75;
            using (var bitmap = new Bitmap(gauge.Width, gauge.Height))
            {
                gauge.DrawToBitmap(bitmap, new Rectangle(0, 0, gauge.Width, gauge.Height));
                // 60 and 85 percent of the way along the scale (from the left, or from the bottom), in the bar's middle.
                Color Along(float share) => vertical ? bitmap.GetPixel(30, (int)(232 * (1 - share))) : bitmap.GetPixel((int)(232 * share), 30);
                // Along(0.6) samples x 139 (232 × 0.6, truncated) or y 92 from the top, and
                // Along(0.85) samples x 197 or y 34. The first point lies inside the filled part,
                // the second beyond it on the empty track.
                Assert.Equal(Color.Crimson.ToArgb(), Along(0.6F).ToArgb());
                Assert.Equal(Color.Gainsboro.ToArgb(), Along(0.85F).ToArgb());
            }
        }
    }
}
