/*
 * Holds where and how to reach a database and which table to log into, each with a default. The
 * Description texts label the properties for property-grid style editors, and TypeConverter hands
 * conversion of this type to ClassConverter.
 */
using QUADANIX.ToolExtensions.Converter;
using System;
using System.ComponentModel;

namespace QUADANIX.iEnergyTools.Core.Database
{
    [Serializable]
    [TypeConverter(typeof(ClassConverter<DatabaseSettings>))]
    public class DatabaseSettings
    {
        [Description("The name or IP of database server.")]
        public string ServerName { get; set; } = "localhost";

        [Description("Username for login authentication.")]
        public string UserID { get; set; } = "root";

        [Description("Password for login authentication.")]
        public string Password { get; set; } = "<password>";

        [Description("The name of database.")]
        public string DatabaseName { get; set; } = "solar";

        [Description("The name of table that data will be logged into.")]
        [Browsable(false)]
        public string TableName { get; set; } = "energy";

        public override string ToString() => "Database Settings";
    }
}
