/*
 * Holds database connection settings plus an active flag, and converts them to and from one
 * semicolon-separated string of eight fields in a fixed order: type, server, port, user, password,
 * database name, table name and active flag. The string constructor reads fields by position and
 * GetConfig writes them in the same order, so the two must change together.
 */
using System;

namespace FastWebService
{
    using QUADANIX.iWinTools.Database;

    public class AlarmConfig
    {
        public DatabaseType DatabaseType { get; set; } = DatabaseType.MySQL;

        public string ServerName { get; set; } = "localhost";

        public uint Port { get; set; } = 3306;

        public string UserID { get; set; } = "root";

        public string Password { get; set; } = "<password>";

        public string DatabaseName { get; set; } = "quadanix";

        public string TableName { get; set; } = "alarm";

        public bool IsActive { get; set; } = false;

        public AlarmConfig() { }

        public AlarmConfig(string appSetting)
        {
            if (String.IsNullOrEmpty(appSetting)) return;

            string[] text = appSetting.Split(';');
            // Any other field count keeps every default. For example, "MySQL;host;3306" splits
            // into three parts and is ignored as a whole.
            if (text.Length != 8) return;

            DatabaseType databaseType;
            // Type, port and flag fall back to their defaults when they fail to parse. String
            // fields are copied as given, even when empty.
            if (Enum.TryParse(text[0], out databaseType))
                DatabaseType = databaseType;

            ServerName = text[1];

            uint port;
            if (UInt32.TryParse(text[2], out port))
                Port = port;
            UserID = text[3];
            Password = text[4];
            DatabaseName = text[5];
            TableName = text[6];

            bool isActive;
            if (Boolean.TryParse(text[7], out isActive))
                IsActive = isActive;
        }

        public string GetConfig()
        {
            // Enum.GetName writes the member name that Enum.TryParse reads back, and the flag
            // prints as True or False, which Boolean.TryParse accepts.
            return (String.Format("{0};{1};{2};{3};{4};{5};{6};{7}",
                Enum.GetName(typeof(DatabaseType), DatabaseType),
                ServerName,
                Port,
                UserID,
                Password,
                DatabaseName,
                TableName,
                IsActive));
        }
    }
}
