/*
 * Watches a local folder and uploads each newly created file to an FTP server under a
 * year/month/day directory tree. Load creates the folder if needed and starts a FileSystemWatcher
 * whose Created handler calls Send, retrying on failure. Send makes sure each directory level
 * exists through FtpDirectoryExist and CreateFTPDirectory, then uploads the file and may delete
 * it. All FTP requests share the credentials and the passive, binary, no-keep-alive settings taken
 * from the FTPModel given to the constructor.
 */
using System;
using System.IO;
using System.Net;

namespace QUADANIX.iFTPTools.Upload
{
    public class FtpController
    {
        #region Constructors

        public FtpController(string monitorFolderPath, FTPModel ftpModel)
        {
            this.monitorFolderPath = monitorFolderPath;
            this.ftpModel = ftpModel;
        }

        #endregion

        #region Members

        private readonly string monitorFolderPath;
        private readonly FTPModel ftpModel;
        private FileSystemWatcher watcher;

        #endregion

        #region Methods

        /// <summary>
        /// Any exception while creating the folder or the watcher is swallowed, so a bad path
        /// leaves the controller silently idle.
        /// </summary>
        public void Load()
        {
            try
            {
                if (!Directory.Exists(monitorFolderPath))
                    Directory.CreateDirectory(monitorFolderPath);
                // The watcher is kept in a field so that it stays alive after Load returns.
                watcher = new FileSystemWatcher(monitorFolderPath);
                watcher.EnableRaisingEvents = true;
                watcher.Created += new FileSystemEventHandler((sender, e) =>
                {
                    // One first attempt plus up to 10 retries one second apart, so a file that
                    // keeps failing is given up after about 10 seconds; the sleeps run on the
                    // thread that raised the event.
                    int count = 0;
                    bool isSent = Send(e.FullPath, e.Name);
                    while (!isSent && count < 10)
                    {
                        System.Threading.Thread.Sleep(1000);
                        isSent = Send(e.FullPath, e.Name);
                        count += 1;
                    }
                });
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns true only once the upload response has been received and, if enabled, the local
        /// file deleted; any exception, such as the file still being held by its writer or a
        /// refused request, returns false so the caller can retry.
        /// </summary>
        public bool Send(string fullPath, string name)
        {
            try
            {
                DateTime time = DateTime.Now;
                int year = time.Year;
                int month = time.Month;
                string day = time.ToString("ddMMyyyy");
                string url = string.Empty;
                // Builds the path one level at a time, e.g. month 3 and day 5 give
                // Server/<year>/3/0503<year>/: the month folder has no leading zero while the day
                // folder uses ddMMyyyy. A failed directory creation is not checked here; it shows
                // up as a failed upload.
                url = string.Format("{0}/{1}/", ftpModel.Server, year);
                if (!FtpDirectoryExist(url))
                    CreateFTPDirectory(url);
                url = string.Format("{0}{1}/", url, month);
                if (!FtpDirectoryExist(url))
                    CreateFTPDirectory(url);
                url = url + day + "/";
                if (!FtpDirectoryExist(url))
                    CreateFTPDirectory(url);

                FtpWebRequest ftp;
                var file = new Uri(string.Format("{0}{1}", url, name));
                ftp = (FtpWebRequest)WebRequest.Create(file);
                ftp.Method = WebRequestMethods.Ftp.UploadFile;
                ftp.Credentials = new NetworkCredential(ftpModel.UserName.Normalize(), ftpModel.Password.Normalize());
                ftp.UsePassive = true;
                ftp.UseBinary = true;
                ftp.KeepAlive = false;
                // The file is read as raw bytes, so the uploaded bytes match the file on disk.
                byte[] bytes = File.ReadAllBytes(fullPath);

                ftp.ContentLength = bytes.Length;
                using (Stream requestStream = ftp.GetRequestStream())
                {
                    requestStream.Write(bytes, 0, bytes.Length);
                }

                // The upload only completes once the response is fetched, so the delete below runs
                // after the server has accepted the file.
                using (FtpWebResponse response = (FtpWebResponse)ftp.GetResponse())
                {
                }

                if (ftpModel.DeleteWhenComplete) File.Delete(fullPath);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Treats a successful directory listing as proof that the directory exists; any error,
        /// including the server's not-found reply, yields false.
        /// </summary>
        public bool FtpDirectoryExist(string directory)
        {
            try
            {
                FtpWebRequest requestDir = (FtpWebRequest)WebRequest.Create(directory);
                requestDir.Method = WebRequestMethods.Ftp.ListDirectory;
                requestDir.Credentials = new NetworkCredential(ftpModel.UserName.Normalize(), ftpModel.Password.Normalize());
                requestDir.UsePassive = true;
                requestDir.UseBinary = true;
                requestDir.KeepAlive = false;
                FtpWebResponse response = (FtpWebResponse)requestDir.GetResponse();
                if (response != null)
                    response.Close();
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Returns false instead of throwing when the server refuses, for example when the
        /// directory already exists.
        /// </summary>
        private bool CreateFTPDirectory(string directory)
        {
            try
            {
                FtpWebRequest requestDir = (FtpWebRequest)WebRequest.Create(new Uri(directory));
                requestDir.Method = WebRequestMethods.Ftp.MakeDirectory;
                requestDir.Credentials = new NetworkCredential(ftpModel.UserName.Normalize(), ftpModel.Password.Normalize());
                requestDir.UsePassive = true;
                requestDir.UseBinary = true;
                requestDir.KeepAlive = false;
                FtpWebResponse response = (FtpWebResponse)requestDir.GetResponse();
                Stream ftpStream = response.GetResponseStream();
                ftpStream.Close();
                response.Close();
                return true;
            }
            catch 
            {
                return false;
            }
        }

        #endregion
    }
}
