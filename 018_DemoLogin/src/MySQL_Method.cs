using System;
using System.Configuration;
using System.Data;
using MySql.Data.MySqlClient;

/// <summary>
/// The MySQL access of the login dialog (018) and of the SelviVo site (005). The connection string is the one named
/// "MySQL_Method" in the program's app.config or the site's web.config; the connection opened by ketnoi_server stays
/// open for the reads until NgatKetnoiMySQL closes it.
/// </summary>
public class MySQL_Method
{
    private MySqlConnection connection;

    /// <summary>Opens the connection unless it is open: "Good" when it is, "Bad" when the server cannot be reached.</summary>
    public string ketnoi_server()
    {
        try
        {
            if (connection == null || connection.State != ConnectionState.Open)
            {
                connection?.Dispose();
                connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["MySQL_Method"].ConnectionString);
                connection.Open();
            }
            return "Good";
        }
        catch (Exception)
        {
            return "Bad";
        }
    }

    /// <summary>The rows of the table that meet the condition (SQL given by the caller), or null when the read fails.</summary>
    public DataTable select_all_where(string table, string where)
    {
        return Read(new MySqlCommand("SELECT * FROM `" + table + "` WHERE " + where, connection));
    }

    /// <summary>
    /// The columns ("DateTime,Temp_Sensor1,...") of the table's rows whose DateTime lies between from and to, in
    /// time order, or null when the read fails.
    /// </summary>
    public DataTable Doc_Exl(string from, string to, string columns, string table)
    {
        string[] names = columns.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        var command = new MySqlCommand("SELECT `" + string.Join("`,`", names) + "` FROM `" + table +
            "` WHERE `DateTime` BETWEEN @from AND @to ORDER BY `DateTime`", connection);
        command.Parameters.AddWithValue("@from", from);
        command.Parameters.AddWithValue("@to", to);
        return Read(command);
    }

    /// <summary>Closes the connection.</summary>
    public void NgatKetnoiMySQL()
    {
        connection?.Close();
    }

    private static DataTable Read(MySqlCommand command)
    {
        try
        {
            using (command)
            using (var adapter = new MySqlDataAdapter(command))
            {
                var table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }
        catch (Exception)
        {
            return null;
        }
    }
}
