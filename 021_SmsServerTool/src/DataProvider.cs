/*
 * Runs MySQL statements against the database named by the static ConnectionString, opening and
 * closing a new connection for each call. ExecuteQuery fills a DataTable and returns it, and
 * ExecuteNonQuery returns the count the driver reports. Both bind their optional parameter values
 * in the same name-scanning way.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;
using System.Windows.Forms;
using System.Linq;

namespace SmsServerTool
{
    public class DataProvider
    {
        /// <summary>
        /// The MySQL server and database that each new DataProvider connects to.
        /// </summary>
        public static string ConnectionString { get; set; } = "datasource = 203.0.113.10;port=3306;DATABASE =SmsServerTool;username=root;password=<password>";
        /// <summary>
        /// The connection string is copied when the instance is created, so later changes to
        /// ConnectionString only reach DataProviders made afterwards.
        /// </summary>
        private string connectionSTR = ConnectionString;
        public DataTable ExecuteQuery(string query, object[] parameter = null)
        {
            var dataTable = new DataTable();
            using (MySqlConnection conn = new MySqlConnection(connectionSTR))
            {
                conn.Open();
                MySqlCommand cmd = new MySqlCommand(query, conn);
                if (parameter != null) {
                    // Each space-delimited token that contains '@' becomes a parameter name, and
                    // the tokens are paired in order with the values array. For example, 'SELECT *
                    // FROM t WHERE id = @id' with {5} binds '@id' to 5. Markers must be set off by
                    // spaces, and the array needs one entry for each marker.
                    string[] sqlCMD = query.Split(' ');
                    int index = 0;
                    foreach (string cmd_str in sqlCMD) {
                        if (cmd_str.Contains('@')) {
                            cmd.Parameters.AddWithValue(cmd_str, parameter[index]);
                            index++;
                        }
                    }                    
                }
                MySqlDataAdapter da = new MySqlDataAdapter(cmd);
                da.Fill(dataTable);
                conn.Close();
            }
            return dataTable;
        }
        public int ExecuteNonQuery(string query, object[] parameter = null)
        {
            int result = 0;
            using (MySqlConnection conn = new MySqlConnection(connectionSTR))
            {
                conn.Open();
                MySqlCommand cmd = new MySqlCommand(query, conn);
                if (parameter != null)
                {
                    // Parameters are bound the same way as in ExecuteQuery, by matching tokens to
                    // values in order.
                    string[] sqlCMD = query.Split(' ');
                    int index = 0;
                    foreach (string cmd_str in sqlCMD)
                    {
                        if (cmd_str.Contains('@'))
                        {
                            cmd.Parameters.AddWithValue(cmd_str, parameter[index]);
                            index++;
                        }
                    }
                }
                result = cmd.ExecuteNonQuery();
                conn.Close();
            }
            return result;
        }
    }
}
