// The SCADA runtime's part for the 017 library: a driver on the tag file of the working folder, and the iWebAPI
// component with its properties set as the designer sets them. Arguments: host, port.
using System;
using System.ComponentModel;
using System.Threading;
using QUADANIX.WebAPI;

namespace QUADANIX.Examples
{
    static class Program
    {
        static void Main(string[] args)
        {
            var components = new Container();
            var driver = new iDriver();
            var webApi = new iWebAPI(components)
            {
                Driver = driver,
                Host = args.Length > 0 ? args[0] : "127.0.0.1",
                Port = args.Length > 1 ? uint.Parse(args[1]) : 18170,
            };
            Console.WriteLine($"Serving the tags at http://{webApi.Host}:{webApi.Port}/api/quadanix; Ctrl+C stops.");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
