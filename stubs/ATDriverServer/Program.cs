// Stand-in for the driver server program of the SCADA runtime (a host program, not rebuilt here): it does nothing but
// run until it is stopped, so that the tools that stop and restart the driver server (006's conversion, 003's
// deployment) have a real process named "ATDriver Server" to stop and start. Under Mono, where a managed program's
// process name is the runtime's, that process is the native "ATDriver Server" that the build bundles (see the csproj).
using System;
using System.Threading;

namespace ATDriverServer
{
    static class Program
    {
        static void Main()
        {
            Console.WriteLine("ATDriver Server stand-in started at " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
