using System;
using System.Linq;
using System.Threading;
using iExcelPouring;
using MySql.Data.MySqlClient;
using Xunit;
using static QUADANIX.Tests.TestSupport;

namespace QUADANIX.Tests
{
    public class GetDataTests
    {
        const string Database = "t014_quadanix";
        static readonly DateTime First = new DateTime(2024, 3, 1, 10, 0, 0);

        static void Execute(string database, string sql, params (string name, object value)[] parameters)
        {
            using (var connection = new MySqlConnection(MySqlConnectionString(database)))
            using (var command = new MySqlCommand(sql, connection))
            {
                foreach (var (name, value) in parameters)
                    command.Parameters.AddWithValue(name, value);
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        [Fact]
        public void RequestOnTheFlagWritesTheNewestTwelveRowsOfTheRangeAndResetsTheFlag()
        {
            // 010's datalog: DateTime and one text column per value; 15 rows a minute apart.
            Execute(null, $"DROP DATABASE IF EXISTS {Database}; CREATE DATABASE {Database}");
            try
            {
                Execute(Database, "CREATE TABLE datalog (DateTime DATETIME NOT NULL, `Temp` VARCHAR(255), `Flow` VARCHAR(255))");
                for (int i = 0; i < 15; i++)
                    Execute(Database, "INSERT INTO datalog VALUES (@t, @a, @b)", ("@t", First.AddMinutes(i)), ("@a", i.ToString()), ("@b", (100 + i).ToString()));

                // The host: a driver on the tag file (no SynchronizationContext, as in a host without a message
                // loop) and the component with its properties set as the designer sets them.
                SynchronizationContext.SetSynchronizationContext(null);
                var driver = NewDriver(WriteTagFile(NewFolder(), "Web", "Flag=0", "Result="));
                new iGetData
                {
                    Driver = driver,
                    TagExcelPouring = "Web.Result",
                    FlagReportWeb = "Web.Flag",
                    mySQLServerName = Setting("MYSQL_HOST", "127.0.0.1"),
                    User = Setting("MYSQL_USER", "root"),
                    Password = Setting("MYSQL_PASSWORD", "quadanix"),
                    DatabaseName = Database,
                    TableName = "datalog",
                };
                Assert.True(WaitUntil(() => driver.GetTagByName("Web.Flag") != null, 5000));

                driver.GetTagByName("Web.Flag").ASynWrite("1@2024-03-01 10:00:00@2024-03-01 10:13:00");
                string expected = string.Join("@", Enumerable.Range(2, 12).Reverse().Select(i => $"{First.AddMinutes(i)};{i};{100 + i}"));
                Assert.True(WaitUntil(() => driver.GetTagByName("Web.Flag").Value == "0", 10000));
                Assert.Equal(expected, driver.GetTagByName("Web.Result").Value);
            }
            finally
            {
                Execute(null, $"DROP DATABASE IF EXISTS {Database}");
            }
        }
    }
}
