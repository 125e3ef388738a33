/*
 * Stores and reads power readings in a MySQL table keyed by time range, group, device, tag,
 * direction, data type and time unit. Each call rebuilds the connection string from the
 * DatabaseSettings, builds the SQL text with names escaped and dates and numbers formatted
 * independently of culture, and runs it through one data-access object kept for the connector's
 * lifetime. CreateDatabaseIfNotExists connects without a database name, so it must run before
 * CreateTableIfNotExists, and the table must exist before GetValue or UpdateDataFiled can succeed.
 * Every method catches all exceptions and reports them only as false or 0.0.
 */
using System;
using System.Globalization;
using QUADANIX.iEnergyTools.Core;
using QUADANIX.iEnergyTools.Core.Database;
using MySql.Data.MySqlClient;

namespace QUADANIX.iEnergyTools.Power
{
    public class PowerLogConnector
    {
        /// <summary>
        /// All calls share this object, and each one overwrites its connection string before
        /// running its query.
        /// </summary>
        private readonly IDataAccess dataAccess;
        private readonly DatabaseSettings settings;

        public PowerLogConnector(DatabaseSettings settings)
        {
            dataAccess = new MySqlDataAccess();
            this.settings = settings;
        }

        /// <summary>
        /// Escape a text value for use inside a quoted SQL literal.
        /// </summary>
        private static string Escape(string value)
        {
            // Null stays null, which interpolates as nothing between the quotes; other text goes
            // through MySqlHelper.EscapeString so quotes and backslashes inside a name cannot end
            // the literal early.
            return value == null ? null : MySqlHelper.EscapeString(value);
        }

        /// <summary>
        /// Format a date for use inside a quoted SQL literal.
        /// </summary>
        private static string FormatDate(DateTime value)
        {
            // Invariant culture and a fixed 24-hour pattern give the text MySQL reads for datetime
            // columns whatever the machine's regional settings; milliseconds are dropped, so two
            // times within the same second compare equal.
            return value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Create database if not exists.
        /// </summary>
        /// <returns></returns>
        public bool CreateDatabaseIfNotExists()
        {
            try
            {
                // No Database part here, because the database named in the settings may not exist
                // yet.
                dataAccess.ConnectionString =
                    $"Server={settings.ServerName};Uid={settings.UserID};Pwd={settings.Password};";
                var query = $"create database if not exists {settings.DatabaseName}";
                // A negative result from ExecuteNonQuery counts as failure; zero or more counts as
                // success.
                return dataAccess.ExecuteNonQuery(query) < 0 ? false : true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Create data table if not exists.
        /// </summary>
        public bool CreateTableIfNotExists()
        {
            try
            {
                dataAccess.ConnectionString = $"Server={settings.ServerName};" +
                                              $"Uid={settings.UserID};" +
                                              $"Pwd={settings.Password};" +
                                              $"Database={settings.DatabaseName}";
                // Every column except value is in the primary key, so the table holds one row per
                // time range, group, device, tag, direction, data type and time unit;
                // UpdateDataFiled relies on that key for its insert-or-update.
                var query = $"create table if not exists `{settings.TableName}` " +
                                           "(`start_time` datetime not null, " +
                                           "`end_time` datetime not null, " +
                                           "`group_name` varchar(200) not null, " +
                                           "`device_name` varchar(200) not null, " +
                                           "`device_tag_name` varchar(200) not null, " +
                                           "`value` double not null default 0, " +
                                           "`direction` tinyint not null default 0, " +
                                           "`data_type` tinyint not null default 0, " +
                                           "`time_unit` tinyint not null default 0, " +
                                           "primary key " +
                                           "(`start_time`, `end_time`, `group_name`, `device_name`, `device_tag_name`, " +
                                           "`direction`, `data_type`, `time_unit`))";
                return dataAccess.ExecuteNonQuery(query) < 0 ? false : true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Get value from field.
        /// </summary>
        public double GetValue(PowerField field)
        {
            try
            {
                dataAccess.ConnectionString = $"Server={settings.ServerName};" +
                                              $"Uid={settings.UserID};" +
                                              $"Pwd={settings.Password};" +
                                              $"Database={settings.DatabaseName}";
                // The where clause matches all eight key columns, so at most one row is found.
                var query = $"select `value` from `{settings.TableName}` where " +
                            $"`start_time` = '{FormatDate(field.StartTime)}' and " +
                            $"`end_time` = '{FormatDate(field.EndTime)}' and " +
                            $"`group_name` = '{Escape(field.GroupName)}' and " +
                            $"`device_name` = '{Escape(field.DeviceName)}' and " +
                            $"`device_tag_name` = '{Escape(field.DeviceTagName)}' and " +
                            $"`direction` = {(int)field.Direction} and " +
                            $"`data_type` = {(int)field.DataType} and " +
                            $"`time_unit` = {(int)field.TimeUnit};";
                var value = dataAccess.ExecuteScalarQuery(query);
                // No matching row gives null, which is returned as 0.0, so a missing reading and a
                // stored zero look the same to the caller.
                return value == null ? 0.0 : Convert.ToDouble(value);
            }
            catch
            {
                return 0.0;
            }
        }

        /// <summary>
        /// Update data field.
        /// </summary>
        public bool UpdateDataFiled(PowerField field)
        {
            try
            {
                dataAccess.ConnectionString = $"Server={settings.ServerName};" +
                                              $"Uid={settings.UserID};" +
                                              $"Pwd={settings.Password};" +
                                              $"Database={settings.DatabaseName}";
                // Invariant formatting keeps a dot as the decimal separator, e.g. 1234.5 rather
                // than 1234,5, whose comma would split the number into two entries of the values
                // list.
                var value = field.Value.ToString(CultureInfo.InvariantCulture);
                var query =
                    $"insert into `{settings.TableName}` " +
                    $"(`start_time`, `end_time`, `group_name`, `device_name`, `device_tag_name`, " +
                    $"`value`, `direction`, `data_type`, `time_unit`) values ";
                // If a row with the same eight key values exists, on duplicate key update replaces
                // only its value, so repeated saves for one period overwrite it rather than add a
                // row.
                query += $"('{FormatDate(field.StartTime)}', " + $"'{FormatDate(field.EndTime)}', "
                                                                       + $"'{Escape(field.GroupName)}', " +
                                                                       $"'{Escape(field.DeviceName)}', " +
                                                                       $"'{Escape(field.DeviceTagName)}', " +
                                                                       $"{value}, " + $"{(int)field.Direction}, " +
                                                                       $"{(int)field.DataType}, " +
                                                                       $"{(int)field.TimeUnit}) " +
                         $"on duplicate key update `value` = {value};";
                return dataAccess.ExecuteNonQuery(query) < 0 ? false : true;
            }
            catch
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Carries one row of the power log; Direction, DataType and TimeUnit are cast to int and
    /// stored in tinyint columns, so their numeric values must fit that column type.
    /// </summary>
    public class PowerField
    {
        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public string GroupName { get; set; }

        public string DeviceName { get; set; }

        public string DeviceTagName { get; set; }

        public double Value { get; set; }

        public Direction Direction { get; set; }

        public PowerDataType DataType { get; set; }

        public TimeUnit TimeUnit { get; set; }
    }
}
