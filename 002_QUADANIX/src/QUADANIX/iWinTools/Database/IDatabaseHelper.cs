/*
 * Contract for running SQL text against the database named by ConnectionString, returning row
 * counts, a table or a single value.
 */
using MySql.Data.MySqlClient;
using System.Data;

namespace QUADANIX.iWinTools.Database
{
    public interface IDatabaseHelper
    {
        string ConnectionString { get; set; }

        int ExecuteNonQuery(string query);

        int ExecuteNonQuery(string query, params object[] parameters);

        DataTable ExecuteQuery(string query);

        object ExecuteScalarQuery(string query);
    }
}
