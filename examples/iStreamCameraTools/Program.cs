// The caller's part for the 015 library: the Manager, pointed at the cloud's open API, asks for a token, binds the
// live stream of a device, reads its link and whether the device is online. Arguments: open API address, app id,
// app secret, device serial number.
using System;
using QUADANIX.iStreamCameraTools;

namespace QUADANIX.Examples
{
    static class Program
    {
        static void Main(string[] args)
        {
            Parameters.OpenApiUrl = args.Length > 0 ? args[0] : "http://127.0.0.1:18150/openapi/";
            string appId = args.Length > 1 ? args[1] : "quadanix-app";
            string appSecret = args.Length > 2 ? args[2] : "quadanix-secret";
            string serialNumber = args.Length > 3 ? args[3] : "QUADANIX0001";

            var manager = new Manager();
            manager.AccessToken(appId, appSecret);
            Console.WriteLine("Token:  " + manager.TokenManager);
            manager.BindDeviceLive(appId, appSecret, serialNumber);
            Console.WriteLine("Bind:   " + manager.LiveManager);
            manager.GetLiveStreamInfor(appId, appSecret, serialNumber);
            Console.WriteLine("Link:   " + manager.LinkManager);
            manager.DeviceOnline(appId, appSecret, manager.TokenManager, serialNumber);
            Console.WriteLine("Online: " + manager.OnlineManager);
        }
    }
}
