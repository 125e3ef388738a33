using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using MySql.Data.MySqlClient;
using QUADANIX;
using iDataLogMQTT.Database;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Globalization;

namespace iDataLogMQTT
{
    /// <summary>
    /// Parses the mapping string, makes sure the log table exists, and writes one row per new
    /// timestamp; every error is shown in a message box instead of being thrown.
    /// </summary>
    public class DataLogMQTTCommon
    {

        private string BuildMySqlConnectionString(DatabaseParametter DatabaseLog)
        {
            // Tạo chuỗi kết nối MySQL từ các thuộc tính trong class DatabaseParametter
            return $"Server={DatabaseLog.ServerName};Port={DatabaseLog.Port};Database={DatabaseLog.DatabaseName};Uid={DatabaseLog.UserID};Pwd={DatabaseLog.Password};";
        }

        // Bao tên bảng/cột bằng dấu huyền để tránh chèn mã SQL
        private static string QuoteIdentifier(string name)
        {
            // Doubling a backtick keeps it inside the quoted name, so a name like a`b becomes
            // `a``b`; null becomes the empty identifier ``.
            return "`" + (name ?? string.Empty).Replace("`", "``") + "`";
        }

        // Xử lý thông điệp từ MQTT
        public void ProcessMqttMessage(string message, string collection, DatabaseParametter connectstring)
        {
            try
            {
                // Kiểm tra và tạo bảng dữ liệu trước khi xử lý dữ liệu
                CheckAndCreateSensorDataTable(collection, connectstring);

                // Giải mã JSON thành MqttMessage
                var mqttData = JsonConvert.DeserializeObject<MqttMessage>(message);
                // A payload of JSON null, or one without sensorDatas, is dropped without writing
                // anything.
                if (mqttData != null && mqttData.SensorDatas != null)
                {
                    // Chuyển đổi collection thành từ điển ánh xạ Flag -> (Alias, DataType)
                    string[] mappings = collection.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    Dictionary<string, (string columnName, ATDataType dataType)> columnMappings = new Dictionary<string, (string columnName, ATDataType dataType)>();
                    foreach (var mapping in mappings)
                    {
                        string[] parts = mapping.Split('&');
                        // Entries with fewer than three parts, or whose type does not parse as
                        // ATDataType ignoring case, are skipped.
                        if (parts.Length >= 3)
                        {
                            string flag = parts[0].Trim();      // Đây sẽ là Value (Flag)
                            string columnName = parts[1].Trim(); // Alias
                            string dataTypeString = parts[2].Trim();

                            if (Enum.TryParse(dataTypeString, true, out ATDataType dataType))
                            {
                                // Đảm bảo Flag là unique
                                columnMappings[flag] = (columnName, dataType);
                            }
                        }
                    }

                    // Ghi dữ liệu vào MySQL
                    LogSensorDataToMySQL(mqttData.AddTime, mqttData.SensorDatas, columnMappings, connectstring);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Lỗi khi xử lý dữ liệu MQTT: " + ex.Message);
            }
        }

        // Hàm kiểm tra và tạo bảng nếu nó không tồn tại trong MySQL
        public void CheckAndCreateSensorDataTable(string collection, DatabaseParametter connectstring)
        {
            using (MySqlConnection connection = new MySqlConnection(BuildMySqlConnectionString(connectstring)))
            {
                try
                {
                    connection.Open();

                    // Chuyển đổi collection thành các tên cột (alias)
                    string[] mappings = collection.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    // Every mapped column is created as VARCHAR(255), whatever its type, so typed
                    // values are stored as text.
                    List<string> columns = new List<string> { "DateTime DATETIME NOT NULL" }; // Cột DateTime

                    foreach (var mapping in mappings)
                    {
                        string[] parts = mapping.Split('&');
                        // This only needs two parts, while the logger needs three, so an entry
                        // like "F&A" creates a column that is never filled.
                        if (parts.Length >= 2)
                        {
                            // Lấy alias từ cột thứ 2 (thay vì cột đầu tiên)
                            string aliasName = parts[1].Trim();
                            // Gắn dấu huyền bao quanh tên cột
                            columns.Add($"{QuoteIdentifier(aliasName)} VARCHAR(255)");
                        }
                    }

                    // Tạo câu lệnh tạo bảng nếu chưa tồn tại
                    string createTableQuery = $"CREATE TABLE IF NOT EXISTS {QuoteIdentifier(connectstring.TableName)} ({string.Join(", ", columns)});";

                    using (var command = new MySqlCommand(createTableQuery, connection))
                    {
                        command.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Lỗi khi kiểm tra hoặc tạo bảng: " + ex.Message);
                }
            }
        }

        // Hàm ghi dữ liệu vào MySQL
        private void LogSensorDataToMySQL(string addTime, IEnumerable<Sensor> sensors, Dictionary<string, (string columnName, ATDataType dataType)> columnMappings, DatabaseParametter connectionString)
        {
            using (var connection = new MySqlConnection(BuildMySqlConnectionString(connectionString)))
            {
                try
                {
                    connection.Open();

                    // Kiểm tra sự tồn tại của dateTime trong database
                    string checkQuery = $"SELECT COUNT(*) FROM {QuoteIdentifier(connectionString.TableName)} WHERE DateTime = @dateTime";
                    using (var checkCommand = new MySqlCommand(checkQuery, connection))
                    {
                        checkCommand.Parameters.AddWithValue("@dateTime", addTime);
                        // Inserts are skipped when any row already has this timestamp, so only the
                        // first reading per addTime is kept.
                        int exists = Convert.ToInt32(checkCommand.ExecuteScalar());

                        if (exists > 0)
                        {
                            // Nếu dateTime đã tồn tại, không ghi
                            return;
                        }
                    }

                    // Tạo danh sách các cột và giá trị cần ghi
                    List<string> columns = new List<string> { "DateTime" };
                    List<string> parameters = new List<string> { "@dateTime" };

                    foreach (var sensor in sensors)
                    {
                        // Sensors whose flag has no mapping are left out of the row.
                        if (columnMappings.TryGetValue(sensor.Flag, out var columnInfo))
                        {
                            string columnName = columnInfo.columnName;
                            var typedValue = ConvertValue(sensor.Value, columnInfo.dataType);

                            // Values that fail to convert are left out entirely, so that column is
                            // NULL for this row rather than holding bad text.
                            if (typedValue != null)
                            {
                                columns.Add(QuoteIdentifier(columnName));
                                // Parameter names follow list size: "@dateTime" is position 0, so
                                // the first sensor gets @p1, the next @p2, and so on.
                                parameters.Add($"@p{parameters.Count}");
                            }
                        }
                    }

                    // Chỉ ghi khi dateTime chưa tồn tại
                    string query = $"INSERT INTO {QuoteIdentifier(connectionString.TableName)} ({string.Join(", ", columns)}) VALUES ({string.Join(", ", parameters)})";

                    using (var command = new MySqlCommand(query, connection))
                    {
                        command.Parameters.AddWithValue("@dateTime", addTime);

                        // Walks the sensors again with the same filter as the first pass, so @p1,
                        // @p2… line up with the columns added above; both loops must keep the same
                        // conditions.
                        int parameterIndex = 1;
                        foreach (var sensor in sensors)
                        {
                            if (columnMappings.TryGetValue(sensor.Flag, out var columnInfo))
                            {
                                var typedValue = ConvertValue(sensor.Value, columnInfo.dataType);

                                if (typedValue != null)
                                {
                                    command.Parameters.AddWithValue($"@p{parameterIndex++}", typedValue ?? DBNull.Value);
                                }
                            }
                        }

                        command.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Lỗi khi ghi vào MySQL: " + ex.Message);
                }
            }
        }

        // Hàm chuyển đổi giá trị Sensor.Value sang kiểu dữ liệu tương ứng
        private object ConvertValue(string value, ATDataType dataType)
        {
            // Float and Double are parsed with the invariant culture, so "1.5" reads the same on
            // every machine; failed parses give null.
            switch (dataType)
            {
                case ATDataType.Bool:
                    return bool.TryParse(value, out bool boolValue) ? (object)boolValue : null;
                case ATDataType.Word:
                    return ushort.TryParse(value, out ushort ushortValue) ? (object)ushortValue : null;
                case ATDataType.Short:
                    return short.TryParse(value, out short shortValue) ? (object)shortValue : null;
                case ATDataType.DWord:
                    return uint.TryParse(value, out uint uintValue) ? (object)uintValue : null;
                case ATDataType.Long:
                    // Long maps to a 32-bit int, so values above 2147483647 fail to parse and are
                    // dropped.
                    return int.TryParse(value, out int intValue) ? (object)intValue : null;
                case ATDataType.Float:
                    return float.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out float floatValue) ? (object)floatValue : null;
                case ATDataType.Double:
                    return double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out double doubleValue) ? (object)doubleValue : null;
                case ATDataType.String:
                    return value;
                default:
                    return null;
            }
        }
    }
}
