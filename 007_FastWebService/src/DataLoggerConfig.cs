/*
 * Holds database connection settings plus an update type, a time rate and an active flag. Converts
 * them to and from one semicolon-separated string of ten fields. The layout matches the alarm
 * settings string, with update type and time rate inserted between table name and active flag. The
 * string constructor reads fields by index and GetConfig writes them in that order. Any change to
 * one must be mirrored in the other.
 */
using System;

namespace FastWebService
{
    using QUADANIX.iWinTools.Database;
    using QUADANIX.iWinTools.Logger;

    public class DataLoggerConfig
    {
        public DatabaseType DatabaseType { get; set; } = DatabaseType.MySQL;

        public string ServerName { get; set; } = "localhost";

        public uint Port { get; set; } = 3306;

        public string UserID { get; set; } = "root";

        public string Password { get; set; } = "<password>";

        public string DatabaseName { get; set; } = "quadanix";

        public string TableName { get; set; } = "datalog";

        public UpdateType UpdateType { get; set; } = UpdateType.OnDemand;

        public string TimeRate { get; set; } = "\"60000\"";

        public bool IsActive { get; set; } = false;

        public DataLoggerConfig() { }

        public DataLoggerConfig(string appSetting)
        {
            if (String.IsNullOrEmpty(appSetting)) return;

            string[] text = appSetting.Split(';');
            // Needs exactly ten fields. An eight-field string in the alarm layout is rejected, and
            // every default stays.
            if (text.Length != 10) return;

            DatabaseType databaseType;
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

            UpdateType updateType;
            // An unparseable update type keeps OnDemand, while the fields before and after it
            // still apply.
            if (Enum.TryParse(text[7], out updateType))
                UpdateType = updateType;
            // TimeRate is stored as raw text with no numeric check. Its default keeps literal
            // quote characters, and whatever text arrives here replaces it unchanged.
            TimeRate = text[8];

            bool isActive;
            if (Boolean.TryParse(text[9], out isActive))
                IsActive = isActive;
        }

        public string GetConfig()
        {
            // Update type is written by member name so the constructor's Enum.TryParse can read it
            // back.
            return (String.Format("{0};{1};{2};{3};{4};{5};{6};{7};{8};{9}",
                Enum.GetName(typeof(DatabaseType), DatabaseType),
                ServerName,
                Port,
                UserID,
                Password,
                DatabaseName,
                TableName,
                Enum.GetName(typeof(UpdateType), UpdateType),
                TimeRate,
                IsActive));
        }
    }
}
