/*
 * Stores parameter statistics in a MySQL table, one row per statistic. CreateDatabaseIfNotExists
 * and CreateTableIfNotExists prepare the schema. UpdateParameterFiled writes a field's maximum,
 * average and minimum as three rows, overwriting any earlier values that have the same key. Each
 * method rebuilds the shared connection string from the settings before it runs its statement, and
 * all three turn any exception into false.
 */
using System.Globalization;
using QUADANIX.iEnergyTools.Core.Database;
using MySql.Data.MySqlClient;

namespace QUADANIX.iEnergyTools.Parameter
{
    public class ParameterLogConnector
    {
        private readonly IDataAccess dataAccess;
        private readonly DatabaseSettings settings;

        public ParameterLogConnector(DatabaseSettings settings)
        {
            // The connection string is left unset here; each public method assigns it before use.
            dataAccess = new MySqlDataAccess();
            this.settings = settings;
        }

        public bool CreateDatabaseIfNotExists()
        {
            try
            {
                // Khởi tạo chuỗi kết nối
                dataAccess.ConnectionString = $"Server={settings.ServerName};" +
                                              $"Uid={settings.UserID};" +
                                              $"Pwd={settings.Password};";

                // The connection string above names no database, because the one being created may
                // not exist yet. Any non-negative result from ExecuteNonQuery counts as success.
                var query = $"create database if not exists {settings.DatabaseName}";
                return dataAccess.ExecuteNonQuery(query) >= 0;
            }
            catch
            {
                return false;
            }
        }

        public bool CreateTableIfNotExists()
        {
            try
            {
                // Khởi tạo chuỗi kết nối
                dataAccess.ConnectionString = $"Server={settings.ServerName};" +
                                              $"Uid={settings.UserID};" +
                                              $"Pwd={settings.Password};" +
                                              $"Database={settings.DatabaseName}";

                // With the six-column primary key, one row is identified by its window, tag, name,
                // time unit and data type. The upsert in UpdateParameterFiled relies on this to
                // replace values instead of adding rows.
                var query = $"create table if not exists `{settings.TableName}` (" +
                            "`start_time` datetime not null, " +
                            "`end_time` datetime not null, " +
                            "`parameter_tag_name` varchar(200) not null, " +
                            "`parameter_name` varchar(200) not null, " +
                            "`value` double not null default 0, " +
                            "`time_unit` tinyint not null default 0, " +
                            "`data_type` tinyint not null default 0, " +
                            "primary key (" +
                            "`start_time`, `end_time`, " +
                            "`parameter_tag_name`, `parameter_name`, " +
                            "`time_unit`, `data_type`" +
                            "))";
                return dataAccess.ExecuteNonQuery(query) >= 0;
            }
            catch
            {
                return false;
            }
        }

        public bool UpdateParameterFiled(ParameterField field)
        {
            try
            {
                // Khởi tạo chuỗi kết nối
                dataAccess.ConnectionString = $"Server={settings.ServerName};" +
                                              $"Uid={settings.UserID};" +
                                              $"Pwd={settings.Password};" +
                                              $"Database={settings.DatabaseName}";

                // Names are escaped for use inside single quotes. A null name stays null and
                // interpolates as an empty string, giving ''.
                var parameterName = Escape(field.ParameterName);
                var parameterTagName = Escape(field.ParameterTagName);
                // Invariant culture keeps the yyyy-MM-dd HH:mm:ss text the same whatever the
                // machine's locale.
                var startTime = field.StartTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                var endTime = field.EndTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

                // One insert adds three rows: data_type 0 holds Maximum, 1 holds Average and 2
                // holds Minimum. Doubles use invariant culture, so 1.5 is written with a point and
                // not as 1,5 under a comma locale. On a key clash only value is replaced, so
                // logging the same window twice keeps the latest statistics.
                var query = $"insert into `{settings.TableName}` (" +
                            "`start_time`, `end_time`, " +
                            "`parameter_name`, `parameter_tag_name`, " +
                            "`value`, `time_unit`, `data_type`" +
                            ") values " +
                            $"('{startTime}', " +
                            $"'{endTime}', " +
                            $"'{parameterName}', '{parameterTagName}', " +
                            $"{field.Maximum.ToString(CultureInfo.InvariantCulture)}, " +
                            $"{(int) field.TimeUnit}, " +
                            $"{(int) 0}), " +
                            $"('{startTime}', " +
                            $"'{endTime}', " +
                            $"'{parameterName}', '{parameterTagName}', " +
                            $"{field.Average.ToString(CultureInfo.InvariantCulture)}, " +
                            $"{(int) field.TimeUnit}, " +
                            $"{(int) 1}), " +
                            $"('{startTime}', " +
                            $"'{endTime}', " +
                            $"'{parameterName}', '{parameterTagName}', " +
                            $"{field.Minimum.ToString(CultureInfo.InvariantCulture)}, " +
                            $"{(int) field.TimeUnit}, " +
                            $"{(int) 2}) " +
                            $"on duplicate key update `value` = values(`value`);";

                return dataAccess.ExecuteNonQuery(query) >= 0;
            }
            catch
            {
                return false;
            }
        }

        private static string Escape(string value)
        {
            return value == null ? null : MySqlHelper.EscapeString(value);
        }
    }
}
