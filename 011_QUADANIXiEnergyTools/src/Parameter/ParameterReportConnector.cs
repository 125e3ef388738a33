/*
 * Reads stored parameter statistics back from MySQL as a pivoted DataTable. GetReport takes the
 * distinct start time, end time and data type rows inside the period and time unit. It then
 * left-joins one filtered subquery per requested name, so each result row holds Start Time, End
 * Time, Type and one value column per name. ParameterReportParam carries the period, the names and
 * the time unit.
 */
using System;
using System.Data;
using System.Globalization;
using QUADANIX.iEnergyTools.Core.Database;
using MySql.Data.MySqlClient;

namespace QUADANIX.iEnergyTools.Parameter
{
    public class ParameterReportConnector
    {
        private readonly IDataAccess dataAccess;
        private readonly DatabaseSettings settings;

        public ParameterReportConnector(DatabaseSettings settings)
        {
            dataAccess = new MySqlDataAccess();
            this.settings = settings;
        }

        public DataTable GetReport(ParameterReportParam param)
        {
            try
            {
                // Init connectionstring
                dataAccess.ConnectionString = $"Server={settings.ServerName};" +
                                              $"Uid={settings.UserID};" +
                                              $"Pwd={settings.Password};" +
                                              $"Database={settings.DatabaseName}";

                // Get query string
                var columnCount = param.ParameterNames.Length;
                // With no names there is nothing to pivot, so null is returned. A null
                // ParameterNames array throws, and the catch also returns null.
                if (columnCount == 0) return null;
                var startTime = param.FromDateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                var endTime = param.ToDateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

                var columnQuery = "date_format(`parameter`.`start_time`,'%Y-%m-%d %H:%i:%S') as `Start Time`," +
                                  "date_format(`parameter`.`end_time`,'%Y-%m-%d %H:%i:%S') as `End Time`," +
                                  "cast(`parameter`.`data_type` as char(10)) as `Type`";

                // between includes both ends, so a window that starts exactly at ToDateTime is
                // included.
                var tableQuery = "(select distinct `start_time`, `end_time`, `data_type` " +
                                 $"from `{settings.TableName}` " +
                                 $"where `start_time` between '{startTime}' and '{endTime}' and `time_unit` = {(int) param.TimeUnit}" +
                                 ") as `parameter` ";

                for (var i = 0; i < columnCount; i++)
                {
                    var name = param.ParameterNames[i] ?? "";
                    // Each name is used in two ways: with backticks doubled as the derived-table
                    // alias, and escaped as a string literal for the column alias and the filter.
                    // A null name becomes empty. Two equal names give two joins with the same
                    // alias, which MySQL rejects, so null is returned.
                    var identifier = name.Replace("`", "``");
                    var literal = MySqlHelper.EscapeString(name);

                    columnQuery += $", " +
                                   $"`{identifier}`.`value` as '{literal}' ";

                    // The left join keeps a window's row even when this parameter has no value
                    // there, and the column is then DBNull.
                    tableQuery += $"left join (" +
                                  $"select `start_time`, `end_time`, `value`, `parameter_name`, `data_type` " +
                                  $"from `{settings.TableName}` " +
                                  $"where `start_time` between '{startTime}' and '{endTime}' and `time_unit` = {(int) param.TimeUnit} and `parameter_name` = '{literal}'" +
                                  $") " +
                                  $"as `{identifier}` " +
                                  $"on" +
                                  $"`parameter`.`start_time` = `{identifier}`.`start_time` " +
                                  $"and " +
                                  $" `parameter`.`end_time` = `{identifier}`.`end_time` " +
                                  $"and " +
                                  $"`parameter`.`data_type` = `{identifier}`.`data_type` ";
                }

                // Sorting by start time and then data type keeps each window's rows together, in
                // type order 0, 1, 2.
                var endQuery = " order by `parameter`.`start_time`, `parameter`.`data_type`";
                var query = "select " + columnQuery + " from " + tableQuery + " " + endQuery + ";";

                return dataAccess.ExecuteQuery(query);
            }
            catch
            {
                return null;
            }
        }
    }

    public class ParameterReportParam
    {
        public DateTime FromDateTime { get; set; }

        public DateTime ToDateTime { get; set; }

        public string[] ParameterNames { get; set; }

        public QUADANIX.iEnergyTools.Core.TimeUnit TimeUnit { get; set; }
    }
}
