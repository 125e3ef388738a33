// The caller's part for the 021 library: points DataProvider at a MySQL database, makes its one table, stores two
// messages to send through ExecuteNonQuery with parameters and lists the unsent ones through ExecuteQuery.
// Arguments: MySQL server, user, password, database (which must exist).
using System;
using System.Data;
using SmsServerTool;

namespace QUADANIX.Examples
{
    static class Program
    {
        static void Main(string[] args)
        {
            DataProvider.ConnectionString = $"datasource={args[0]};port=3306;DATABASE={args[3]};username={args[1]};password={args[2]}";
            var provider = new DataProvider();
            provider.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS sms (Phone VARCHAR(20), Message VARCHAR(160), Sent INT)");
            foreach (var (phone, message) in new[] { ("+84900000001", "Tank 1: High Alarm"), ("+84900000002", "Tank 1: Normal") })
                provider.ExecuteNonQuery("INSERT INTO sms VALUES ( @phone , @message , @sent )", new object[] { phone, message, 0 });
            foreach (DataRow row in provider.ExecuteQuery("SELECT Phone, Message FROM sms WHERE Sent = @sent", new object[] { 0 }).Rows)
                Console.WriteLine("{0} {1}", row[0], row[1]);
        }
    }
}
