// The SCADA runtime's part for the 010 library: a driver on the tag file of the working folder, and the MQTT data
// logger with its properties set as the designer sets them. Arguments: MQTT broker, topic, MySQL server, user,
// password, database (which must exist; the logger creates the table datalog in it).
using System;
using System.Threading;
using iDataLogMQTT.Database;

namespace QUADANIX.Examples
{
    static class Program
    {
        static void Main(string[] args)
        {
            string Arg(int index, string fallback) => args.Length > index ? args[index] : fallback;
            var driver = new iDriver();
            var logger = new iDataLogMQTT.iDataLogMQTT
            {
                Driver = driver,
                Host = Arg(0, "127.0.0.1"),
                Port = 1883,
                Topic = Arg(1, "quadanix/010/sensors"),
                Collection = "T1&Temperature&Float|H1&Humidity&Double|P1&Pump&Bool",
                DatabaseLog = new DatabaseParametter
                {
                    ServerName = Arg(2, "127.0.0.1"),
                    UserID = Arg(3, "root"),
                    Password = Arg(4, ""),
                    DatabaseName = Arg(5, "QUADANIX"),
                    TableName = "datalog",
                    Port = 3306
                }
            };
            Console.WriteLine($"Logging the messages of {logger.Topic} into {logger.DatabaseLog.DatabaseName}.datalog; Ctrl+C stops.");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
