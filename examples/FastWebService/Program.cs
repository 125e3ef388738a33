// Reads an alarm setting (8 fields) and a data logger setting (10 fields), as a service reads them from its
// appSettings, shows the fields and writes the settings back. Arguments: the two setting strings.
using System;
using FastWebService;

namespace QUADANIX.Examples
{
    static class Program
    {
        static void Main(string[] args)
        {
            var alarm = new AlarmConfig(args.Length > 0 ? args[0] : "MySQL;127.0.0.1;3306;root;quadanix;quadanix;alarm;True");
            var logger = new DataLoggerConfig(args.Length > 1 ? args[1] : "MySQL;127.0.0.1;3306;root;quadanix;quadanix;datalog;OnDemand;\"60000\";True");
            Console.WriteLine("Alarm: {0} {1}:{2} {3}.{4} active={5}", alarm.DatabaseType, alarm.ServerName, alarm.Port, alarm.DatabaseName, alarm.TableName, alarm.IsActive);
            Console.WriteLine("Data logger: {0} {1}:{2} {3}.{4} {5} every {6} active={7}", logger.DatabaseType, logger.ServerName, logger.Port,
                logger.DatabaseName, logger.TableName, logger.UpdateType, logger.TimeRate, logger.IsActive);
            Console.WriteLine(alarm.GetConfig());
            Console.WriteLine(logger.GetConfig());
        }
    }
}
