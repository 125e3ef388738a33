// The SCADA runtime's part for the 002 iAlarmData and 014 iGetData components: a driver on the tag file of the
// working folder, and the two components with their properties set as the designer sets them.
// Arguments: MySQL server, user, password, database (iGetData reads its table "datalog").
using System;
using System.ComponentModel;
using System.Threading;
using iExcelPouring;
using QUADANIX.iWinTools.Alarm;

namespace QUADANIX.Examples
{
    static class Program
    {
        static void Main(string[] args)
        {
            var components = new Container();
            var driver = new iDriver();
            var alarmData = new iAlarmData(components)
            {
                Driver = driver,
                Tracking = "NewChannelNewDevice.Tag1",
                LowLevel = "\"20\"",
                HighLevel = "NewChannelNewDevice.HighLevel",
                AlarmContent = "NewChannelNewDevice.AlarmContent",
                Content = "\"Tank 1 temperature\"",
                AlarmData = "NewChannelNewDevice.AlarmData",
                Alias = "Tank1",
            };
            var getData = new iGetData(components)
            {
                Driver = driver,
                TagExcelPouring = "NewChannelNewDevice.ExcelPouring",
                FlagReportWeb = "NewChannelNewDevice.FlagReportWeb",
                mySQLServerName = args.Length > 0 ? args[0] : "localhost",
                User = args.Length > 1 ? args[1] : "root",
                Password = args.Length > 2 ? args[2] : "",
                DatabaseName = args.Length > 3 ? args[3] : "QUADANIX",
            };
            Console.WriteLine("Watching Tag1 between \"20\" and HighLevel, and FlagReportWeb for 1@<from>@<to>; Ctrl+C stops.");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
