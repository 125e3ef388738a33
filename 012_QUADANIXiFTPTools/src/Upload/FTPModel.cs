/*
 * Holds the server address, credentials and delete-after-upload flag that FtpController uses for
 * every FTP request.
 */
namespace QUADANIX.iFTPTools.Upload
{
    public class FTPModel
    {
        #region Properties

        public string Server { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool DeleteWhenComplete { get; set; } = true;

        #endregion
    }
}
