using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace QUADANIX.iEnergyTools.Core.Database
{
    /// <summary>
    /// Every call opens its own connection and disposes it before returning, so no connection is
    /// shared between calls or threads.
    /// </summary>
    public class MySqlDataAccess : IDataAccess
    {
        public string ConnectionString { get; set; }

        /// <summary>
        /// Executes a query that does not return any value.
        /// </summary>
        /// <param name="query">query command</param>
        /// <returns>rows affected</returns>
        public int ExecuteNonQuery(string query)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                using (MySqlCommand command = new MySqlCommand())
                {
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    command.CommandText = query;

                    return command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// 执行不仅返回一个数值的命令 Executes a query that does not return any value.
        /// </summary>
        /// <param name="query">query command</param>
        /// <param name="parameters">query parameters</param>
        /// <returns>rows affected</returns>
        public int ExecuteNonQuery(string query, params object[] parameters)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                using (MySqlCommand command = new MySqlCommand())
                {
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    command.CommandText = query;

                    // Parameter names are taken from words beginning with "@" in the order they
                    // appear, and values are bound by position in that order.
                    string[] split = Regex.Split(query, @"[^\w@]+");
                    // Words are split at any character that cannot be part of a name, so a name
                    // next to a comma, bracket or line break, such as "@a," or "(@a", is still
                    // found without that character.
                    string[] paramNames = split.Where(x => x.StartsWith(@"@")).ToArray();

                    // The count of values must equal the count of "@" words; a repeated name
                    // counts twice and needs its value passed twice.
                    if (parameters.Length == paramNames.Length)
                    {
                        for (int i = 0; i < parameters.Length; i++)
                        {
                            if (!command.Parameters.Contains(paramNames[i]))
                                command.Parameters.AddWithValue(paramNames[i], parameters[i]);
                        }
                    }
                    else
                    {
                        throw new ArgumentException();
                    }

                    return command.ExecuteNonQuery();
                }
            }
        }

        public DataTable ExecuteQuery(string query)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                using (MySqlCommand command = new MySqlCommand())
                {
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    command.CommandText = query;

                    using (MySqlDataAdapter adapter = new MySqlDataAdapter(command))
                    {
                        DataTable dataTable = new DataTable();
                        adapter.Fill(dataTable);

                        return dataTable;
                    }
                }
            }
        }

        /// <summary>
        /// Returns one table per result set, so a query holding several statements gives several
        /// tables.
        /// </summary>
        public DataSet ExecuteQueryMulti(string query)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            {
                using (MySqlCommand command = new MySqlCommand())
                {
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    command.CommandText = query;
                    connection.Open();

                    using (MySqlDataAdapter adapter = new MySqlDataAdapter(command))
                    {
                        DataSet dataTable = new DataSet();
                        adapter.Fill(dataTable);

                        return dataTable;
                    }
                }
            }
        }

        /// <summary>
        /// 执行一个返回结果中最前面的单个值的命令 Executes a query that returns the first column of the first record in the result performed
        /// </summary>
        /// <param name="query">query command</param>
        /// <returns>one value</returns>
        public object ExecuteScalarQuery(string query)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                using (MySqlCommand command = new MySqlCommand())
                {
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    command.CommandText = query;

                    // Returns null for an empty result and DBNull for a SQL NULL; callers must
                    // test both.
                    return command.ExecuteScalar();
                }
            }
        }
    }
}
