/*
 * Exercises the iGetData component against MySQL through a tag-file driver. The constructor
 * rebuilds a scratch database, and Start gives the component a driver with Web.Flag and Web.Result
 * tags. Request writes a range request to the flag, waits for the component to set it back to "0",
 * then reads the rows it wrote to the result tag. Each test creates the datalog table only when it
 * needs rows, and Dispose drops the database.
 */
using System;
using System.Linq;
using iExcelPouring;
using MySql.Data.MySqlClient;
using Xunit;
using static QUADANIX.Tests.TestSupport;

namespace QUADANIX.Tests
{
    public class GetDataTests : IDisposable
    {
        const string Database = "t014_quadanix";
        static readonly DateTime First = new DateTime(2024, 3, 1, 10, 0, 0);

        public GetDataTests() => Execute(null, $"DROP DATABASE IF EXISTS {Database}; CREATE DATABASE {Database}");

        public void Dispose() => Execute(null, $"DROP DATABASE IF EXISTS {Database}");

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

        // 010's datalog: DateTime and one text column per value; rows a minute apart.
        static void CreateDatalog(int rows)
        {
            Execute(Database, "CREATE TABLE datalog (DateTime DATETIME NOT NULL, `Temp` VARCHAR(255), `Flow` VARCHAR(255))");
            for (int i = 0; i < rows; i++)
                Execute(Database, "INSERT INTO datalog VALUES (@t, @a, @b)", ("@t", First.AddMinutes(i)), ("@a", i.ToString()), ("@b", (100 + i).ToString()));
        }

        /// <summary>
        /// This is the expected text of row i: its time, Temp i and Flow 100 + i, joined by ';'.
        /// The rows of a result are joined by '@'.
        /// </summary>
        static string Row(int i) => $"{First.AddMinutes(i)};{i};{100 + i}";

        // The host: a driver on the tag file and the component with its properties set as the designer sets them.
        static iDriver Start()
        {
            var driver = NewDriver(WriteTagFile(NewFolder(), "Web", "Flag=0", "Result=none"));
            // The component is kept in no variable; after this it is reached only through the
            // driver's tags.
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
            return driver;
        }

        static string Request(iDriver driver, string flag)
        {
            driver.GetTagByName("Web.Flag").ASynWrite(flag);
            // The flag returning to "0" is the only sign that a request was handled; the wait
            // allows 10 seconds.
            Assert.True(WaitUntil(() => driver.GetTagByName("Web.Flag").Value == "0", 10000));
            return driver.GetTagByName("Web.Result").Value;
        }

        [Fact]
        public void RequestOnTheFlagWritesTheNewestTwelveRowsOfTheRangeAndResetsTheFlag()
        {
            CreateDatalog(15);
            var driver = Start();
            // Fifteen rows run from 10:00 to 10:14. The range ends at 10:13, which leaves rows 0
            // to 13, and the newest twelve of those are 13 down to 2, exactly what Range(2,
            // 12).Reverse() yields.
            Assert.Equal(string.Join("@", Enumerable.Range(2, 12).Reverse().Select(Row)),
                Request(driver, "1@2024-03-01 10:00:00@2024-03-01 10:13:00"));
        }

        [Fact]
        public void RequestAfterAFailedReadIsServed()
        {
            var driver = Start();
            // No datalog table exists yet, so the result keeps its initial "none" while the flag
            // is still reset. The next request, made once two rows exist, returns them newest
            // first.
            Assert.Equal("none", Request(driver, "1@2024-03-01 10:00:00@2024-03-01 10:13:00"));
            CreateDatalog(2);
            Assert.Equal(Row(1) + "@" + Row(0), Request(driver, "1@2024-03-01 10:00:00@2024-03-01 10:13:00"));
        }
    }
}
