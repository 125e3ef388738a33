/*
 * Holds the MySQL connection settings and the target table for the logger. DataLogMQTTCommon
 * builds its connection string from the server, port, database, user and password values, and
 * quotes TableName before using it in its CREATE, SELECT and INSERT statements.
 */
using System;
using QUADANIX.ToolExtensions.Converter;
using System.ComponentModel;

namespace iDataLogMQTT.Database
{
    [Serializable]
    [TypeConverter(typeof(ClassConverter<DatabaseParametter>))]
    public class DatabaseParametter
    {
        [Description("The name or IP of database server.")]
        public string ServerName { get; set; }
        [Description("Username for login authentication.")]
        public string UserID { get; set; }
        [Description("Password for login authentication.")]
        public string Password { get; set; }
        [Description("The name of database.")]
        public string DatabaseName { get; set; }
        [Description("The name of table that data will be logged into.")]
        public string TableName { get; set; }
        [Description("The port of database server.")]
        public uint Port { get; set; }
        /// <summary>
        /// Returns fixed text, so a property grid shows one summary label instead of the type name.
        /// </summary>
        public override string ToString()
        {
            return "Database Settings";
        }
    }
}
