/*
 * Checks DataProvider against a live MySQL server. The constructor rebuilds a scratch database
 * holding one sms table and points the static DataProvider.ConnectionString at it. Each test then
 * writes and reads rows only through DataProvider, and Dispose drops the database again. The local
 * Execute helper goes straight to MySqlConnection, so setting up the database does not depend on
 * the class under test.
 */
using System;
using System.Data;
using System.Linq;
using MySql.Data.MySqlClient;
using SmsServerTool;
using Xunit;
using static QUADANIX.Tests.TestSupport;

namespace QUADANIX.Tests
{
    public class DataProviderTests : IDisposable
    {
        const string Database = "t021_smsservertool";

        public DataProviderTests()
        {
            // Dropping first clears a database left behind by a run that never reached Dispose.
            Execute(null, $"DROP DATABASE IF EXISTS {Database}; CREATE DATABASE {Database}");
            Execute(Database, "CREATE TABLE sms (Phone VARCHAR(20), Message VARCHAR(160), Sent INT)");
            // The connection string is static, so it must be set before any DataProvider in these
            // tests runs a command.
            DataProvider.ConnectionString = MySqlConnectionString(Database);
        }

        public void Dispose() => Execute(null, $"DROP DATABASE IF EXISTS {Database}");

        static void Execute(string database, string sql)
        {
            using (var connection = new MySqlConnection(MySqlConnectionString(database)))
            using (var command = new MySqlCommand(sql, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        [Fact]
        public void ExecuteNonQueryBindsTheValuesToThePlaceholdersInOrder()
        {
            // The single quotes inside the message come back unchanged in the select below, so the
            // values reach the server as bound parameters.
            int rows = new DataProvider().ExecuteNonQuery("INSERT INTO sms VALUES ( @phone , @message , @sent )",
                new object[] { "+84900000001", "Tank 1 high 'level'", 0 });
            Assert.Equal(1, rows);
            DataTable table = new DataProvider().ExecuteQuery("SELECT Phone, Message, Sent FROM sms");
            Assert.Equal("+84900000001|Tank 1 high 'level'|0", string.Join("|", table.Rows.Cast<DataRow>().Single().ItemArray));
        }

        [Fact]
        public void ExecuteQueryReturnsTheRowsThatTheParametersSelect()
        {
            var provider = new DataProvider();
            foreach (var (phone, sent) in new[] { ("+1", 0), ("+2", 1), ("+3", 0) })
                provider.ExecuteNonQuery("INSERT INTO sms VALUES ( @phone , 'alarm' , @sent )", new object[] { phone, sent });
            // Values bind in order of first appearance, so @sent gets 0 and @phone gets "+3". Of
            // the rows +1, +2 and +3, only +1 has Sent 0 and a phone other than +3.
            DataTable table = provider.ExecuteQuery("SELECT Phone FROM sms WHERE Sent = @sent AND Phone <> @phone ORDER BY Phone",
                new object[] { 0, "+3" });
            Assert.Equal(new[] { "+1" }, table.Rows.Cast<DataRow>().Select(row => (string)row[0]));
        }
    }
}
