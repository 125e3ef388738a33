/*
 * Builds MySQL query text from a PowerReportParam and the database settings, runs it through a
 * MySqlDataAccess instance and returns the result as a DataTable. Each public method sets the
 * connection string from the settings on every call and formats both time bounds in invariant
 * culture. Each returns null when the group list is empty or when anything throws. GetPowerReport
 * returns raw rows for the listed groups. GetGroupReport pivots the same data into one column per
 * group plus a Total column. The two escape helpers double quoting characters so names can sit
 * inside quoted literals and backtick identifiers.
 */
using System;
using System.Data;
using System.Globalization;

using QUADANIX.iEnergyTools.Core.Database;
using QUADANIX.iEnergyTools.Core;

namespace QUADANIX.iEnergyTools.Power
{
    public class PowerReportConnector
    {
        private readonly IDataAccess dataAccess;
        private readonly DatabaseSettings settings;

        public PowerReportConnector(DatabaseSettings settings)
        {
            dataAccess = new MySqlDataAccess();
            this.settings = settings;
        }

        /// <summary>
        /// Doubles each backslash, then each single quote, so O'Hara becomes O''Hara inside a '...'
        /// literal; null passes through as null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value?.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Doubles each backtick, so a`b becomes a``b when wrapped in `...`; null passes through as
        /// null.
        /// </summary>
        private static string EscapeIdentifier(string value)
        {
            return value?.Replace("`", "``");
        }

        public DataTable GetPowerReport(PowerReportParam param)
        {
            try
            {
                // Rebuilt on every call, so changed settings take effect on the next query.
                dataAccess.ConnectionString = $"Server={settings.ServerName};" +
                                              $"Uid={settings.UserID};" +
                                              $"Pwd={settings.Password};" +
                                              $"Database={settings.DatabaseName}";

                int deviceCount = param.GroupNames.Length;
                // A null GroupNames throws here instead and reaches the catch, which also yields
                // null.
                if (deviceCount == 0) return null;
                // The invariant culture keeps the separators and digits fixed whatever the thread
                // culture is, matching the text MySQL compares against.
                string fromDateTime = param.FromDateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                string toDateTime = param.ToDateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                string tableName = EscapeIdentifier(settings.TableName);

                // BETWEEN includes both bounds. Each value is multiplied by its direction column.
                // Names ["A","B"] join to ('A','B').
                string query = $"select date_format(`start_time`,'%Y-%m-%d %H:%i:%S') as `start_time`, " +
                               $"date_format(`end_time`,'%Y-%m-%d %H:%i:%S') as `end_time`, " +
                               $"`group_name`, `device_name`, `value` * `direction` as `value`, `data_type` from `{tableName}` " +
                               $"where `start_time` between '{fromDateTime}' and '{toDateTime}' and " +
                               $"`time_unit` = {(int)param.TimeUnit} and " +
                               $"`group_name` in ('{String.Join("','", Array.ConvertAll(param.GroupNames, EscapeLiteral))}')";

                return dataAccess.ExecuteQuery(query);
            }
            catch
            {
                // Any failure, from a null setting to a database error, looks the same to callers
                // as an empty group list.
                return null;
            }
        }

        public DataTable GetGroupReport(PowerReportParam param)
        {
            try
            {
                dataAccess.ConnectionString = $"Server={settings.ServerName};" +
                                              $"Uid={settings.UserID};" +
                                              $"Pwd={settings.Password};" +
                                              $"Database={settings.DatabaseName}";

                int deviceCount = param.GroupNames.Length;
                if (deviceCount == 0) return null;
                string fromDateTime = param.FromDateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                string toDateTime = param.ToDateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                string tableName = EscapeIdentifier(settings.TableName);

                string selectTableColumn = $"date_format(`device`.`start_time`,'%Y-%m-%d %H:%i:%S') as `Start Time`," +
                                           $"date_format(`device`.`end_time`,'%Y-%m-%d %H:%i:%S') as `End Time`," +
                                           $"cast(`device`.`data_type` as char(10)) as `Type`,";
                string totalTableColumn = string.Empty;
                string groupTableColumn = string.Empty;
                // A derived table of distinct (start, end, type) slots forms the row set. Each
                // group is left-joined onto it, so a slot with no data for some group still
                // appears, with 0 in that group's column.
                string table = $"(select distinct `start_time`, `end_time`, `data_type` from `{tableName}` " +
                               $"where `start_time` between '{fromDateTime}' and '{toDateTime}' and `time_unit` = {(int)param.TimeUnit}) as `device` ";
                string group;
                string query;

                for (int i = 0; i < deviceCount; i++)
                {
                    // The same name serves both as the join alias (identifier-escaped) and as the
                    // filter value (literal-escaped).
                    string groupName = EscapeIdentifier(param.GroupNames[i]);
                    string groupValue = EscapeLiteral(param.GroupNames[i]);
                    // With groups A and B this gives "+ ifnull(`A`.`value`, 0) +
                    // ifnull(`B`.`value`, 0)". The leading + follows the comma of the Type column
                    // and acts as a unary plus, producing the Total column.
                    totalTableColumn += " + ifnull(`" + groupName + "`.`value`, 0) ";
                    groupTableColumn += ", ifnull(`" + groupName + "`.`value`, 0) as `" + groupName + "` ";
                    // Each per-group subquery sums value times direction per slot and type. It
                    // joins on all three keys so rows of different types don't mix.
                    table += "left join (select `start_time`, `end_time`, `group_name`, `data_type`, sum(`value` * `direction`) as `value` " +
                             $"from `{tableName}` where `start_time` between '{fromDateTime}' and '{toDateTime}' and `time_unit` = {(int)param.TimeUnit} " +
                             $"and `group_name` = '{groupValue}' group by `start_time`, `end_time`, `group_name`, `data_type`) as `" + groupName + $"` on " +
                             $"`device`.`start_time` = `" + groupName + "`.`start_time` and " +
                             $" `device`.`end_time` = `" + groupName + "`.`end_time` and " +
                             $"`device`.`data_type` = `" + groupName + "`.`data_type` ";
                }
                group = " order by `device`.`start_time`, `device`.`data_type`";
                query = $"select {selectTableColumn} {totalTableColumn} as `Total` {groupTableColumn} from {table} {group};";

                return dataAccess.ExecuteQuery(query);
            }
            catch
            {
                return null;
            }
        }
    }

    /// <summary>
    /// TimeUnit is sent as its integer value and compared with the time_unit column. GroupNames
    /// must be non-null and non-empty to get a table back.
    /// </summary>
    public class PowerReportParam
    {
        public DateTime FromDateTime { get; set; }
        public DateTime ToDateTime { get; set; }
        public string[] GroupNames { get; set; }
        public TimeUnit TimeUnit { get; set; }
    }
}
