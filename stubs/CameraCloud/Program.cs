// Starts the camera cloud stand-in (see CameraCloudServer.cs) until it is stopped:
//   CameraCloud.exe [--port 18150] [--app-id quadanix-app] [--app-secret quadanix-secret]
//                   [--devices QUADANIX0001=1,QUADANIX0002=0]
using System;
using System.Linq;
using System.Threading;

namespace CameraCloud
{
    static class Program
    {
        static void Main(string[] args)
        {
            string Option(string name, string fallback)
            {
                int at = Array.IndexOf(args, "--" + name);
                return at >= 0 && at + 1 < args.Length ? args[at + 1] : fallback;
            }
            int port = int.Parse(Option("port", "18150"));
            var devices = Option("devices", "QUADANIX0001=1,QUADANIX0002=0").Split(',')
                .Select(device => device.Split('='))
                .ToDictionary(device => device[0], device => device.Length > 1 ? device[1] : "1");
            var server = new CameraCloudServer(port, Option("app-id", "quadanix-app"), Option("app-secret", "quadanix-secret"), devices);
            server.Start();
            Console.WriteLine($"Camera cloud stand-in at http://127.0.0.1:{port}/openapi/ with {string.Join(", ", devices.Keys)}; Ctrl+C stops.");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
