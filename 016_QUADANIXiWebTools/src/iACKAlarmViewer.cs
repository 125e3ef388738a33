/*
 * A button web control that, when clicked, marks every row of a MySQL alarm table as acknowledged.
 * The connection settings come from ViewState-backed properties that fall back to defaults, and
 * OnInit asks the page to encrypt view state. The click handler runs three commands in order on
 * one reused connection: it creates the database if it is absent, creates the alarmlog table if it
 * is absent, and then updates TableName. Any error in the handler is swallowed, so a failed click
 * shows nothing. Do_Update does nothing for this control.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using MySql.Data.Common;
using MySql.Data.MySqlClient;

using System.Data;
using System.Data.Common;

namespace QUADANIX.iWebTools
{
    [DefaultProperty("Text")]
    [ToolboxData("<{0}:iACKAlarmViewer runat=server></{0}:iACKAlarmViewer>")]
    public class iACKAlarmViewer : Button, IWebTool
    {
        #region Class variables

        /// <summary>
        /// Holds the SQL text of the command about to run, not a connection string.
        /// </summary>
        protected string _conn_str;
        protected DataSet _ds;
        /// <summary>
        /// Reused for all three commands. Its connection string is reset between them, which works
        /// only while it is closed.
        /// </summary>
        protected MySqlConnection _conn = new MySqlConnection();
        protected MySqlDataAdapter _adp = new MySqlDataAdapter();

        #endregion

        #region Class Properties

        [Browsable(false),]
        public IDriverWeb Driver { get; set; }

        [Browsable(false), Description("This property is not used")]
        public string WebTagName { get; set; }

        /// <summary>
        /// These settings are kept in ViewState, so a value set in markup or code survives
        /// postbacks. A missing entry returns the default shown in the getter.
        /// </summary>
        [Browsable(true), Description("The Name or IP of mySQL Database Server"), Category("QUADANIX Database")]
        public string mySQLServerName
        { get { String s = (String)ViewState["mySQLServerName"]; return (s == null) ? "localhost" : s; } set { ViewState["mySQLServerName"] = value; } }

        [Browsable(true), Description("The Name of mySQL Database"), Category("QUADANIX Database")]
        public string DatabaseName
        { get { String s = (String)ViewState["DatabaseName"]; return (s == null) ? "QUADANIX" : s; } set { ViewState["DatabaseName"] = value; } }

        [Browsable(true), Description("The Name of DataTable"), Category("QUADANIX Database")]
        public string TableName
        { get { String s = (String)ViewState["TableName"]; return (s == null) ? "alarmlog" : s; } set { ViewState["TableName"] = value; } }

        [Browsable(true), Description("Username for Login Authentication"), Category("QUADANIX Database")]
        public string User
        { get { String s = (String)ViewState["User"]; return (s == null) ? "root" : s; } set { ViewState["User"] = value; } }

        [Browsable(true), Description("Password for Login Authentication"), Category("QUADANIX Database")]
        public string Password
        { get { String s = (String)ViewState["Password"]; return (s == null) ? "YOUR_DB_PASSWORD" : s; } set { ViewState["Password"] = value; } }

        /// <summary>
        /// Encryption is requested because the Password property is stored in ViewState along with
        /// the other settings.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (Page != null)
                Page.RegisterRequiresViewStateEncryption();
        }

        #endregion

        #region Constructor and DE-constructor

        /// <summary>
        /// Wires the click handler. Any exception raised during construction is ignored.
        /// </summary>
        public iACKAlarmViewer()
        {
            try
            {
                this.Click += new System.EventHandler(IAckAlarmViewer_Click);

                // Kludge to to fix the design-time host during the initial drag and drop.  It will throw an exception if the control is on it.
                switch (Process.GetCurrentProcess().ProcessName)
                {
                    case "devenv":            // VS2003
                    case "VCSExpress":        // VC# 2005
                    case "vbexpress":         // VB 2005
                    case "WDExpress":         // Web Dev 2005
                    default:
                        break;
                }
            }
            catch { }
        }

        #endregion

        #region Public Procedures

        private void IAckAlarmViewer_Click(object sender, EventArgs e)
        {
            try
            {
                // This first connection names no database, so CREATE DATABASE can run before the
                // database exists. Backticks in the name are doubled so it stays one quoted
                // identifier; for example, a`b becomes `a``b`.
                this._conn.ConnectionString = "server=" + this.mySQLServerName + ";user id=" + this.User + ";password=" + this.Password + "; default command timeout=50000;";
                this._conn_str = "create database if not exists `" + this.DatabaseName.Replace("`", "``") + "`";
                this._conn.Open();
                this._adp.SelectCommand = new MySqlCommand(this._conn_str, this._conn);
                this._adp.SelectCommand.ExecuteNonQuery();
                this._conn.Close();
                // The second connection string selects the database, so the unqualified table
                // names below resolve inside it.
                this._conn.ConnectionString = "server=" + this.mySQLServerName + ";user id=" + this.User + ";password=" + this.Password + ";database=" + this.DatabaseName;
                this._conn_str = "create table if not exists alarmlog (DateTime Datetime NOT NULL, TagName VARCHAR(100) NOT NULl, TagAlias VARCHAR(100) NOT NULl, Value VARCHAR(45) NOT NULl, HighLevel VARCHAR(45) NOT NULl, LowLevel VARCHAR(45) NOT NULl, Status VARCHAR(200) NOT NULl, Acknowledged VARCHAR(45) NOT NULl )";
                this._conn.Open();
                this._adp.SelectCommand = new MySqlCommand(this._conn_str, this._conn);
                this._adp.SelectCommand.ExecuteNonQuery();
                this._conn.Close();

                // There is no WHERE clause, so every row becomes Acknowledged = 'Yes', which
                // iAlarmViewer shows in light green.
                this._conn_str = "UPDATE `" + this.TableName.Replace("`", "``") + "` SET Acknowledged = 'Yes'";
                this._conn.Open();
                this._adp.SelectCommand = new MySqlCommand(this._conn_str, this._conn);
                this._adp.SelectCommand.ExecuteNonQuery();
                this._conn.Close();
            }

            catch
            {
            }
        }
        /// <summary>
        /// Acknowledgement happens only through Click; this method does no work.
        /// </summary>
        public void Do_Update() { }
        #endregion
    }
}
