/*
 * A grid web control that shows the newest rows of a MySQL alarm log, coloured by acknowledgement
 * state. Do_Update drives the flow: Query makes sure the database and table exist and fills _ds
 * with the latest MaxRowNum rows, and Do_Update then binds that table to the grid. The DataBound
 * handler paints a row red when its Acknowledged cell reads "No" and light green otherwise.
 * Connection settings live in ViewState with defaults, view state is encrypted at init, and
 * failures are written to the response as a fixed message.
 */
using System;
using System.ComponentModel;
using System.Drawing;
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
    [ToolboxData("<{0}:iAlarmViewer runat=server></{0}:iAlarmViewer>")]
    public class iAlarmViewer : GridView, IWebTool
    {
        #region Class variables

        protected string _conn_str;
        protected DataSet _ds;
        /// <summary>
        /// One connection is reused for all of Query's commands. Its connection string is replaced
        /// between the two open/close cycles.
        /// </summary>
        protected MySqlConnection _conn = new MySqlConnection();
        protected MySqlDataAdapter _adp = new MySqlDataAdapter();

        #endregion

        #region Class Properties

        [Browsable(false),]
        public IDriverWeb Driver {
            get;
            set;
        }

        [Browsable(false),Description("This property is not used")]
        public string WebTagName { get; set; }

        [Browsable(true),Description("The Name or IP of mySQL Database Server"),Category("QUADANIX Database")]
        public string mySQLServerName
        {get{String s=(String)ViewState["mySQLServerName"];return (s==null) ? "localhost":s;}set{ViewState["mySQLServerName"]=value;}}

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

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (Page != null)
                Page.RegisterRequiresViewStateEncryption();
        }

        [Browsable(true), Description("Maximum Row Number"), Category("QUADANIX Database")]
        public Int32 MaxRowNum
        {get{Int32 i; if(ViewState["MaxRowNum"] == null){i = 20;}else i = (Int32)ViewState["MaxRowNum"];return i;}set{ViewState["MaxRowNum"]=value;}}

        #endregion

        #region Public and Private Procedures

        /// <summary>
        /// Throws on any database error and leaves the handling to the caller. The first connection
        /// omits the database so it can be created; the second selects it for the table creation
        /// and the read.
        /// </summary>
        public void Query()
        {
            // The 50000-second command timeout is set only on this first connection string; the
            // second one does not include it.
            _conn.ConnectionString = "server=" + mySQLServerName + ";user id=" + User + ";password=" + Password + "; default command timeout=50000;";
            _conn_str = "create database if not exists `" + DatabaseName.Replace("`", "``") + "`";
            _conn.Open();
            _adp.SelectCommand = new MySqlCommand(_conn_str, _conn);
            _adp.SelectCommand.ExecuteNonQuery();
            _conn.Close();

            _conn.ConnectionString = "server=" + mySQLServerName + ";user id=" + User + ";password=" + Password + ";database=" + DatabaseName;
            _conn.Open();

            // Defines eight columns. Acknowledged comes eighth, which is why the DataBound handler
            // reads cell index 7.
            _conn_str = "create table if not exists " + TableName + " (DateTime Datetime NOT NULL, TagName VARCHAR(100) NOT NULl, TagAlias VARCHAR(100) NOT NULl, Value VARCHAR(45) NOT NULl, HighLevel VARCHAR(45) NOT NULl, LowLevel VARCHAR(45) NOT NULl, Status VARCHAR(200) NOT NULl, Acknowledged VARCHAR(45) NOT NULl )";
            _adp.SelectCommand = new MySqlCommand(_conn_str, _conn);
            _adp.SelectCommand.ExecuteNonQuery();

            _ds = new DataSet();
            // Newest first, at most MaxRowNum rows; e.g. with the default, LIMIT 0,20 gives the 20
            // latest alarms.
            _conn_str = "select * from " + TableName + " order by Datetime DESC LIMIT 0," + MaxRowNum.ToString() + "";

            _adp.SelectCommand = new MySqlCommand(_conn_str, _conn);
            // Fill creates the "alarm" table in a fresh DataSet, and Do_Update reads that table by
            // name.
            _adp.Fill(_ds, "alarm");
            _conn.Close();
        }
        public void Do_Update()
        {
            try
            {
                Query();
                this.DataSource = _ds.Tables["alarm"];

                this.RowStyle.HorizontalAlign = HorizontalAlign.Center;
                this.RowStyle.VerticalAlign = VerticalAlign.Middle;

                // The handler is attached again on every call, so repeated calls run it several
                // times per bind. Because it only sets colours, the result is the same.
                this.DataBound += new EventHandler(iAlarmViewer_DataBound);

                this.DataBind();
            }
            catch (Exception)
            {
                // Any failure in loading or binding is told in the page response, without its
                // details, instead of being thrown.
                HttpContext.Current.Response.Write("The alarms could not be read.");
            }
        }
        /// <summary>
        /// Runs after binding, when Rows holds the rendered grid rows.
        /// </summary>
        private void iAlarmViewer_DataBound(object sender, EventArgs e)
        {
            for (Int32 i = 0; i < Rows.Count; i++)
            {
                // With columns generated in table order, cell 7 is Acknowledged. Only the exact
                // text "No" gives red; "Yes", empty or any other value gives light green.
                if (Convert.ToString(Rows[i].Cells[7].Text) == "No")
                {
                    Rows[i].BackColor = System.Drawing.Color.Red;
                }
                else // Acknowledged
                {
                    Rows[i].BackColor = System.Drawing.Color.LightGreen;
                }
            }
        }
        #endregion
    }
}
