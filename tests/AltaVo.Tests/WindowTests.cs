/*
 * These tests drive Form1 through the Window helper, which shows the form, clicks buttons on their
 * tab pages and answers every message box with Yes. Each test waits for a box caption or a
 * condition before it checks results. The checks cover the saved configuration, the MySQL server,
 * the tag file, the copied driver server process, the project folder and applicationHost.config
 * that Setup's working folder provides. Databases named by Package or Databases.Add are dropped
 * after each test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using AltaVo.Services;
using Xunit;

namespace AltaVo.Tests
{
    /// <summary>The jobs of the window: configuration, local deployment, history and uninstall, agent users.</summary>
    public class WindowTests : Setup
    {
        [Fact]
        public void AFirstStartGetsItsOwnAgentTokenAndTheConfigurationSavesAndLoads()
        {
            // Without a configuration file the form behaves as on a first start. It has to create
            // and save a new 32-digit hex agent token before anything is clicked.
            File.Delete(ConfigManager.ConfigFilePath);
            using (var window = new Window())
            {
                Assert.Matches("^[0-9a-f]{32}$", ConfigManager.LoadConfig().AgentToken);
                window.Get<TextBox>("txtProjectsRoot").Text = Config.ProjectsRoot;
                window.Get<TextBox>("txtTagFilePath").Text = TagFile;
                window.Get<TextBox>("txtDriverPath").Text = DriverPath;
                window.Get<TextBox>("txtDbPort").Text = "3307";
                window.Get<TextBox>("txtDbPassword").Text = "secret";
                window.Click("btnSaveConfig");
                window.WaitForBox("Information");
            }
            // A second window stands for a restart: its fields must come back from the file saved
            // by btnSaveConfig.
            using (var window = new Window())
            {
                Assert.Equal(TagFile, window.Get<TextBox>("txtTagFilePath").Text);
                Assert.Equal(DriverPath, window.Get<TextBox>("txtDriverPath").Text);
                Assert.Equal("3307", window.Get<TextBox>("txtDbPort").Text);
                Assert.Equal("secret", window.Get<TextBox>("txtDbPassword").Text);
            }
        }

        [Theory]
        [InlineData(null, "Success", "MySQL Server connection succeeded. Version: ")]
        [InlineData("wrong", "Failed", "Access denied for user")]
        public void TestConnectionReportsTheServerVersionOrTheError(string password, string caption, string logged)
        {
            using (var window = new Window())
            {
                // A null password keeps Setup's working password, which should succeed. "wrong"
                // should fail with MySQL's access-denied text.
                window.Get<TextBox>("txtDbPassword").Text = password ?? Config.DbPassword;
                window.Click("btnTestDb");
                window.WaitForBox(caption);
                // The log is polled separately from the box, so the test does not depend on
                // whether the log line is written before or after the box appears.
                window.WaitFor(() => window.Get<TextBox>("txtConsoleLog").Text.Contains(logged), logged);
            }
        }

        [Fact]
        public void ALocalDeploymentSetsUpEveryPartAndIsListedAsSuccess()
        {
            string zip = Package("t003_local");
            // A driver server is already running before the deployment. The Id check at the end
            // shows that the deployment replaced it with a new process.
            int before = Process.Start(DriverPath).Id;
            using (var window = new Window())
            {
                window.Get<TextBox>("txtDeployer").Text = "Bob";
                window.Get<TextBox>("txtZipPath").Text = zip;
                window.Click("btnStartDeploy");
                window.WaitForBox("Deployment Complete");
                // Index 3 is the history tab; the grid is read from there.
                window.Get<TabControl>("tabControlMain").SelectedIndex = 3;
                DataGridViewRow row = window.Get<DataGridView>("dgvHistory").Rows[0];
                // Expected values: the deployment went in as a sub-application, so the link is
                // localhost plus the project path. The channel name comes from the package's
                // ATFile.xml.
                Assert.Equal(new object[] { "t003_local", "Bob", "Success", "Sub-Application", "http://localhost/t003_local", "t003_local", "t003_local_Channel" },
                    new[] { "ProjectName", "Deployer", "Status", "IisType", "AccessLink", "DbName", "Channels" }.Select(c => row.Cells[c].Value));
            }
            // The stored "Pump;1" shows the semicolon inside the string did not split the insert.
            Assert.Equal("Pump;1", Sql("SELECT name FROM t003_local.tags"));
            Assert.Equal(new[] { "Existing", "t003_local_Channel" }, XmlTagProcessor.GetChannelNamesFromXml(TagFile));
            // Memory files from TagFile are copied into InternalMemory beside the driver server
            // executable.
            Assert.Equal("Memory1=0", File.ReadAllText(Path.Combine(Folder, "driver", "InternalMemory", "Memory1.txt")));
            Assert.NotEqual(before, DriverServers().Single().Id);
            Assert.True(File.Exists(Path.Combine(Config.ProjectsRoot, "t003_local", "Web", "index.html")));
            // A sub-application is registered under the project's path with the ".NET v4.5" pool.
            Assert.Contains($"<application path=\"/t003_local\" applicationPool=\".NET v4.5\">", ApplicationHost);
        }

        [Fact]
        public void AFileThatIsNoZipIsNotDeployed()
        {
            string file = Path.Combine(Folder, "notes.txt");
            File.WriteAllText(file, "");
            using (var window = new Window())
            {
                window.Get<TextBox>("txtZipPath").Text = file;
                window.Click("btnStartDeploy");
                // A file that is not a zip only raises an "Information" box, and nothing is
                // recorded in the history.
                window.WaitForBox("Information");
            }
            Assert.Empty(DeployHistoryManager.LoadHistory());
        }

        [Fact]
        public void ABrokenPackageIsRolledBackAndRecordedAsFailed()
        {
            Databases.Add("t003_broken");
            // The ATFile.xml is cut off, so the deployment fails after the database script has
            // already created t003_broken.
            string zip = Zip("t003_broken",
                ("database/setup.sql", "CREATE DATABASE t003_broken; USE t003_broken; CREATE TABLE t (id INT);"),
                ("TagFile/ATFile.xml", "<Root><Channel>"),
                ("Web/index.html", "<html/>"));
            using (var window = new Window())
            {
                window.Get<TextBox>("txtZipPath").Text = zip;
                window.Click("btnStartDeploy");
                window.WaitForBox("Deployment Failed");
            }
            // The failed attempt is still recorded in the history.
            Assert.Equal("Failed", Record("t003_broken").Status);
            // Rollback has to drop the database, delete the project folder and leave only
            // "Existing" in the tag file. No driver server from this copy may be left running.
            Assert.False(DatabaseExists("t003_broken"));
            Assert.False(Directory.Exists(Path.Combine(Config.ProjectsRoot, "t003_broken")));
            Assert.Equal(new[] { "Existing" }, XmlTagProcessor.GetChannelNamesFromXml(TagFile));
            Assert.Empty(DriverServers());
        }

        [Fact]
        public void UninstallUndoesADeploymentAndRecordsUninstalled()
        {
            var record = new Models.DeployRecord
            {
                ProjectName = "t003_undo",
                PhysicalPath = Path.Combine(Config.ProjectsRoot, "t003_undo"),
                IisType = "NewSite",
                IisAliasOrPort = "18035"
            };
            DeployHistoryManager.AddRecord(record);
            // The record is added before DeployAsync runs. The deployment itself takes the
            // new-site path on port 18035, so the grid link ends in ":18035/".
            Assert.True(DeployService.DeployAsync(Config, record, Package("t003_undo"), false, "", 18035, m => { }, (p, m) => { }).Result);
            Assert.Contains("<site name=\"t003_undo\"", ApplicationHost);
            using (var window = new Window())
            {
                window.Get<TabControl>("tabControlMain").SelectedIndex = 3;
                DataGridView history = window.Get<DataGridView>("dgvHistory");
                Assert.Equal("http://localhost:18035/", history.Rows[0].Cells["AccessLink"].Value);
                history.Rows[0].Selected = true;
                // The history row is selected first, because btnUninstall acts on the selected
                // record.
                window.Click("btnUninstall");
                window.WaitForBox("Uninstall Complete");
                Assert.Equal("Uninstalled", history.Rows[0].Cells["Status"].Value);
            }
            Assert.False(DatabaseExists("t003_undo"));
            Assert.Equal(new[] { "Existing" }, XmlTagProcessor.GetChannelNamesFromXml(TagFile));
            Assert.False(Directory.Exists(record.PhysicalPath));
            Assert.DoesNotContain("t003_undo", ApplicationHost);
            // After uninstall, exactly one driver server from this copy is still running.
            Assert.Single(DriverServers());
        }

        [Fact]
        public void AgentUsersAreAddedShownCopiedAndDeleted()
        {
            using (var window = new Window())
            {
                DataGridView users = window.Get<DataGridView>("dgvAgentUsers");
                window.Get<TextBox>("txtNewUsername").Text = "Carol";
                window.Click("btnAddAgentUser");
                // The lowercase key "carol" still finds Carol, so the loaded AgentUsers must
                // compare names without regard to case.
                string token = ConfigManager.LoadConfig().AgentUsers["carol"];
                Assert.Matches("^[0-9a-f]{32}$", token);
                int row = users.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Username"].Value == "Carol").Index;
                // A new token is first shown masked with "•" characters.
                Assert.StartsWith("•", (string)users.Rows[row].Cells["DisplayToken"].Value);

                // OnCellContentClick is protected, so reflection calls it with the toggle column's
                // cell, as a click on that button would. After the click the cell shows the real
                // token.
                typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)!
                    .Invoke(users, new object[] { new DataGridViewCellEventArgs(users.Columns["btnToggleShow"].Index, row) });
                Assert.Equal(token, users.Rows[row].Cells["DisplayToken"].Value);

                users.Rows[row].Selected = true;
                window.Click("btnCopyAgentToken");
                window.WaitForBox("Copied");
                // Copying has to put the unmasked token on the clipboard, not the masked text.
                Assert.Equal(token, Clipboard.GetText());

                users.Rows[row].Selected = true;
                window.Click("btnDeleteAgentUser");
                // Deleting has to remove the user from the saved configuration as well as from the
                // grid.
                Assert.False(ConfigManager.LoadConfig().AgentUsers.ContainsKey("Carol"));
                Assert.DoesNotContain(users.Rows.Cast<DataGridViewRow>(), r => (string)r.Cells["Username"].Value == "Carol");
            }
        }
    }
}
