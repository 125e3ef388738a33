// The SCADA runtime's part for the 012 library: a driver on the tag file of the working folder, and the two
// components with their properties set as the designer sets them. Arguments: FTP server, user name, password.
using System;
using System.ComponentModel;
using System.Threading;
using QUADANIX.iFTPTools.Upload;
using QUADANIX.iFTPTools.Writer;

namespace QUADANIX.Examples
{
    static class Program
    {
        static void Main(string[] args)
        {
            var components = new Container();
            var driver = new iDriver();
            var writer = new iFTPTextFileWriter(components)
            {
                Driver = driver,
                TimeUnit = QUADANIX.iFTPTools.Writer.TimeUnit.Minute,
                FileName = "FTP",
                Folder = "ftp",
                Collection = "TEMP&NewChannelNewDevice.Tag1&C|FLOW&NewChannelNewDevice.Tag2&m3/h",
            };
            var uploader = new iFTPUploader(components)
            {
                Driver = driver,
                Server = args.Length > 0 ? args[0] : "ftp://127.0.0.1:2121",
                UserName = args.Length > 1 ? args[1] : "",
                Password = args.Length > 2 ? args[2] : "",
                DeleteWhenComplete = true,
                Folder = "ftp",
            };
            Console.WriteLine("Writing ftp/FTP_<time>.txt every minute and uploading it; Ctrl+C stops.");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
