/*
 * Exercises iFTPTextFileWriter, iFTPUploader and the TransmissionParametersSettingsEditor dialog
 * against local FTP servers whose ports and logins come from Setting. The writer test waits for a
 * file in its output folder and checks its tab-separated lines. Upload starts an uploader on a
 * watched folder and waits for the driver's ConstructionCompleted. It then drops a file there and
 * returns the remote path under year, month and ddMMyyyy folders, which the tests poll with
 * WebClient until the content matches.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using QUADANIX.iFTPTools.Upload;
using QUADANIX.iFTPTools.Writer;
using Xunit;
using static QUADANIX.Tests.TestSupport;

namespace QUADANIX.Tests
{
    public class FtpToolsTests
    {
        // The FTP server that .ci/run starts (python3-pyftpdlib on 127.0.0.1), with a user who may write.
        static readonly string Server = $"ftp://127.0.0.1:{Setting("FTP_PORT", "2121")}";
        static readonly string User = Setting("FTP_USER", "quadanix"), Password = Setting("FTP_PASSWORD", "quadanix");

        // A second server that lets anonymous users write.
        static readonly string AnonymousServer = $"ftp://127.0.0.1:{Setting("FTP_ANONYMOUS_PORT", "2122")}";

        static string Download(string url, string user, string password)
        {
            using (var client = new WebClient { Credentials = new NetworkCredential(user, password) })
                return client.DownloadString(url);
        }

        [Fact]
        public void WriterWritesOneLinePerParameterAtEachPeriod()
        {
            string folder = NewFolder();
            string tagFile = WriteTagFile(folder, "Plant", "Temp=21.5", "Flow=7");
            // Marking Flow with a Bad status in the tag file checks that a bad value is still
            // written, with a different status code.
            File.WriteAllText(tagFile, File.ReadAllText(tagFile).Replace("Value=\"7\"", "Value=\"7\" Status=\"Bad\""));
            var writer = new iFTPTextFileWriter
            {
                Driver = NewDriver(tagFile),
                TimeUnit = QUADANIX.iFTPTools.Writer.TimeUnit.Minute,
                TimeRate = 500,
                FileName = "Station",
                Folder = Path.Combine(folder, "out"),
                Collection = "TEMP@A1&Plant.Temp&C|FLOW&Plant.Flow&m3/h|GONE&Plant.Missing&x|bad entry",
            };
            // The wait allows a full minute period plus margin before the first file appears.
            Assert.True(WaitUntil(() => Directory.GetFiles(Path.Combine(folder, "out")).Length > 0, 70000));
            string file = Directory.GetFiles(Path.Combine(folder, "out")).Single();
            string stamp = Path.GetFileNameWithoutExtension(file).Substring("Station_".Length);
            // The stamp ends in 00, so it falls on a minute boundary.
            Assert.Matches(@"^\d{12}00$", stamp);
            // The file can exist before its lines are written.
            Assert.True(WaitUntil(() => File.ReadAllText(file).Length > 0, 2000));
            // The good value ends with status 00 and the bad one with 02; the entry with a code
            // puts it between the name and the value.
            Assert.Equal(new[] { $"TEMP\tA1\t21.5\tC\t{stamp}\t00", $"FLOW\t7\tm3/h\t{stamp}\t02" },
                File.ReadAllLines(file));
        }

        // Starts an uploader on a new folder, drops a file into it ("line 1\n" unless given) and gives the address where
        // it must arrive.
        static (string local, string remote) Upload(string server, Action<iFTPUploader> set, byte[] content = null)
        {
            string folder = NewFolder(), watched = Path.Combine(folder, "ftp");
            string name = Guid.NewGuid().ToString("N") + ".txt";
            var uploader = new iFTPUploader { Driver = NewDriver(WriteTagFile(folder, "Plant")), Server = server, Folder = watched };
            // The driver calls its handlers in turn, so this one runs once the uploader's watcher is started.
            var started = new System.Threading.ManualResetEventSlim();
            uploader.Driver.ConstructionCompleted += () => started.Set();
            set(uploader);
            // The watched folder must be watched before the file is dropped, or the new file would
            // not be seen.
            Assert.True(started.Wait(5000));
            File.WriteAllBytes(Path.Combine(watched, name), content ?? System.Text.Encoding.ASCII.GetBytes("line 1\n"));
            DateTime now = DateTime.Now;
            // The remote path uses today's local date for its folders.
            return (Path.Combine(watched, name), $"{server}/{now.Year}/{now.Month}/{now:ddMMyyyy}/{name}");
        }

        [Fact]
        public void UploaderSendsNewFilesIntoDatedFoldersAndDeletesThem()
        {
            // With DeleteWhenComplete set, the local file must vanish once it is sent.
            var (local, remote) = Upload(Server, u => { u.UserName = User; u.Password = Password; u.DeleteWhenComplete = true; });
            Assert.True(WaitUntil(() => Download(remote, User, Password) == "line 1\n", 15000));
            Assert.True(WaitUntil(() => !File.Exists(local), 5000));

            // The bytes are compared one by one after download, so the file must arrive unchanged.
            byte[] image = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0x00, 0xFF, 0xD8 };
            var (_, binary) = Upload(Server, u => { u.UserName = User; u.Password = Password; }, image);
            using (var client = new WebClient { Credentials = new NetworkCredential(User, Password) })
                Assert.True(WaitUntil(() => client.DownloadData(binary).SequenceEqual(image), 15000));
        }

        [Fact]
        public void UploaderWithoutCredentialsLogsInAnonymouslyAndKeepsTheFile()
        {
            // Without UserName or Password the uploader logs in anonymously, and without
            // DeleteWhenComplete the local file stays.
            var (local, remote) = Upload(AnonymousServer, u => { });
            Assert.True(WaitUntil(() => Download(remote, "anonymous", "") == "line 1\n", 15000));
            Assert.True(File.Exists(local));
        }

        [Fact]
        public void CollectionEditorAddsUpdatesMovesRemovesAndCancels()
        {
            var editor = new TransmissionParametersSettingsEditor();
            object result = null;
            WithDialog<frmTransmissionParametersSettings>(
                () => result = editor.EditValue(null, null, "A&T.a&u1|B&T.b&u2"),
                form =>
                {
                    var list = Find<ListView>(form, "lstvTransmissionParameters");
                    Find<TextBox>(form, "txtName").Text = "A";
                    Find<QUADANIX.ToolExtensions.TagCollection.SmartTagComboBox>(form, "cbxTagName").TagName = "T.x";
                    Find<TextBox>(form, "txtUnit").Text = "u9";
                    // Traced: adding with an existing name updates it to A&T.x&u9; C keeps the tag
                    // and unit and is appended; up on C gives A, C, B; removing A leaves C, B.
                    Find<Button>(form, "btnAddUpdate").PerformClick();
                    Find<TextBox>(form, "txtName").Text = "C";
                    Find<Button>(form, "btnAddUpdate").PerformClick();
                    list.Items[2].Selected = true;
                    Find<Button>(form, "btnUp").PerformClick();
                    list.Items[0].Selected = true;
                    Find<Button>(form, "btnRemove").PerformClick();
                    Find<Button>(form, "btnOK").PerformClick();
                });
            Assert.Equal("C&T.x&u9|B&T.b&u2", result);

            WithDialog<frmTransmissionParametersSettings>(
                () => result = editor.EditValue(null, null, "A&T.a&u1"),
                form =>
                {
                    Find<Button>(form, "btnRemove").PerformClick();
                    // Cancel returns the original string whatever the dialog did.
                    Find<Button>(form, "btnCancel").PerformClick();
                });
            Assert.Equal("A&T.a&u1", result);
        }
    }
}
