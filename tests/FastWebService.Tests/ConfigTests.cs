/*
 * Checks that AlarmConfig and DataLoggerConfig split a semicolon-separated setting into typed
 * properties and that GetConfig joins them back in the same order. A field that doesn't parse gets
 * its default, and a setting with the wrong number of fields gives the whole default
 * configuration.
 */
using FastWebService;
using QUADANIX.iWinTools.Database;
using QUADANIX.iWinTools.Logger;
using Xunit;

namespace QUADANIX.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void AlarmConfigReadsTheSettingAndGivesItBack()
        {
            var config = new AlarmConfig("MySQL;127.0.0.1;3307;scada;pw;plant;alarmlog;True");
            Assert.Equal(DatabaseType.MySQL, config.DatabaseType);
            Assert.Equal(new object[] { "127.0.0.1", 3307u, "scada", "pw", "plant", "alarmlog", true },
                new object[] { config.ServerName, config.Port, config.UserID, config.Password, config.DatabaseName, config.TableName, config.IsActive });
            Assert.Equal("MySQL;127.0.0.1;3307;scada;pw;plant;alarmlog;True", config.GetConfig());
            // Nine fields instead of eight: none of them is taken, and GetConfig gives the
            // defaults.
            Assert.Equal("MySQL;localhost;3306;root;<password>;quadanix;alarm;False", new AlarmConfig("MySQL;x;1;u;p;d;t;True;extra").GetConfig());
        }

        [Fact]
        public void DataLoggerConfigReadsTheSettingAndGivesItBack()
        {
            // The port "port" doesn't parse, so 3306 is used; "yes" reads as false; TimeRate keeps
            // its quotes just as written.
            var config = new DataLoggerConfig("MySQL;127.0.0.1;port;scada;pw;plant;log;OnDemand;\"1000\";yes");
            Assert.Equal(UpdateType.OnDemand, config.UpdateType);
            Assert.Equal(new object[] { "127.0.0.1", 3306u, "scada", "pw", "plant", "log", "\"1000\"", false },
                new object[] { config.ServerName, config.Port, config.UserID, config.Password, config.DatabaseName, config.TableName, config.TimeRate, config.IsActive });
            Assert.Equal("MySQL;127.0.0.1;3306;scada;pw;plant;log;OnDemand;\"1000\";False", config.GetConfig());
            // Eight fields are too few for a data logger setting, which has ten, so the result
            // equals that of the parameterless constructor.
            Assert.Equal(new DataLoggerConfig().GetConfig(), new DataLoggerConfig("MySQL;127.0.0.1;3307;scada;pw;plant;log;True").GetConfig());
        }
    }
}
