/*
 * Reads recent rows from a MySQL table and writes them as one delimited string to a driver tag
 * when another tag asks for it. When an assigned driver finishes construction, the component
 * starts watching the request tag named by FlagReportWeb. A value of the form "1@from@to" sets a
 * date range and runs GetData, then writes "0" back to the request tag and clears the range.
 * GetData makes sure the database exists, queries at most 12 rows newest first, and writes the
 * flattened result to the tag named by TagExcelPouring. The date fields are shared state, so they
 * must be set before GetData runs.
 */
namespace iExcelPouring
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.Data;
    using QUADANIX;
    using QUADANIX.ToolExtensions;
    using QUADANIX.ToolExtensions.ExtensionMethods;
    using QUADANIX.ToolExtensions.TagCollection;
    using MySql.Data.MySqlClient;
    using System.Data.SqlClient;
    using System.Data.Sql;

    public class iGetData : Component
    {


        #region DatabaseToolSQL



        /// <summary>
        /// One connection and adapter are reused across calls. GetData changes the connection
        /// string twice per call and replaces the adapter with a new one for the query.
        /// </summary>
        protected MySqlConnection _conn = new MySqlConnection();
        protected MySqlDataAdapter _adp = new MySqlDataAdapter();
        /// <summary>
        /// Holds the text of the create-database command built in GetData.
        /// </summary>
        protected string _conn_str;               //Logic variable

        protected string _Server_Name = "localhost";
        protected string _DataBase_Name = "QUADANIX";
        protected string _User = "root";
        protected string _Password = "YOUR_PASSWORD";
        protected string _Table_Name = "datalog";

        #endregion

        #region Tag
        [Category("QUADANIX Settings"), Description("Select driver object.")]

        public QUADANIX.iDriver Driver
        {
            get { return this.driver; }
            // Removes the handler from the previous driver before adding it to the new one, so
            // after a reassignment only the current driver triggers Driver_ConstructionCompleted.
            // Assigning null only removes the handler.
            set
            {
                if (this.driver != null)
                    this.driver.ConstructionCompleted -= new ConstructionCompletedHandler(Driver_ConstructionCompleted);
                this.driver = value;
                if (this.driver != null)
                    this.driver.ConstructionCompleted += new ConstructionCompletedHandler(Driver_ConstructionCompleted);

            }
        }

        /// <summary>
        /// Name of the tag that receives the result string written by GetData.
        /// </summary>
        [Category("QUADANIX Settings"), Description("Select tag for QUADANIX control.")]
        [Editor(typeof(SmartTagEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string TagExcelPouring { get; set; }

        /// <summary>
        /// Name of the request tag to watch. It is looked up only when the driver completes
        /// construction, so a later change takes effect only if that event fires again.
        /// </summary>
        [Category("QUADANIX Settings"), Description("Select tag for QUADANIX control.")]
        [Editor(typeof(SmartTagEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string FlagReportWeb { get; set; }

        #endregion

        #region Database
        [System.ComponentModel.Description("The Name of mySQL Server")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("QUADANIX Database")]
        public string mySQLServerName
        {
            get
            {
                return this._Server_Name;
            }

            set
            {
                this._Server_Name = value;
            }
        }

        [System.ComponentModel.Description("The Name of mySQL Database")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("QUADANIX Database")]
        public string DatabaseName
        {
            get
            {
                return this._DataBase_Name;
            }

            set
            {
                this._DataBase_Name = value;
            }
        }

        [System.ComponentModel.Description("The Name of Database User")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("QUADANIX Database")]
        public string User
        {
            get
            {
                return this._User;
            }

            set
            {
                this._User = value;
            }
        }

        [System.ComponentModel.Description("The Password of Database User")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("QUADANIX Database")]
        public string Password
        {
            get
            {
                return this._Password;
            }

            set
            {
                this._Password = value;
            }
        }
        [System.ComponentModel.Description("The Table Name")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("QUADANIX Database")]
        public string TableName
        {
            get
            {
                return this._Table_Name;
            }

            set
            {
                this._Table_Name = value;
            }
        }

        /// <summary>
        /// Date bounds for the WHERE clause. UpdateDisplay resets both to empty after each request.
        /// </summary>
        string fromdate = "";
        string todate = "";
        #endregion

        /// <summary>
        /// True while the next column is the first of its row, so no ';' is written before it.
        /// </summary>
        bool flag = true;
        int count = 0;
        /// <summary>
        /// Builds up the result text. It is emptied at the start of each GetData run.
        /// </summary>
        string strTag1;

        /// <summary>
        /// The request tag found when construction completes. It stays null if FlagReportWeb names
        /// no tag, and then no requests are handled.
        /// </summary>
        ITag tagFlagWeb;

        iDriver driver;

        private System.ComponentModel.IContainer components = null;

        public iGetData()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Can also be called directly. With no date range set, it returns the latest 12 rows.
        /// </summary>
        public void GetData()
        {
            try
            {
                // Connects with no database selected first, because the database may not exist
                // yet.
                _conn.ConnectionString = "server=" + _Server_Name + ";" + "user id=" + _User + ";" + "password=" +
                    _Password + ";";
                //Create database if not exist
                _conn.Open();
                _conn_str = "create database if not exists " + _DataBase_Name;
                _adp.SelectCommand = new MySqlCommand(_conn_str, _conn);
                _adp.SelectCommand.ExecuteNonQuery();
                _conn.Close();

                // Reconnects with the database named, now that it is known to exist.
                _conn.ConnectionString = "server=" + _Server_Name + ";" + "user id=" + _User + ";" + "password=" +
                    _Password + ";" + "database=" + _DataBase_Name;
                _conn.Open();
                // GetData From Table

                DataTable dt = new DataTable();
                // If either bound is missing, the filter is dropped completely rather than left
                // open on one side.
                if (string.IsNullOrEmpty(fromdate) || string.IsNullOrEmpty(todate))
                {
                    _adp = new MySqlDataAdapter("SELECT * from " + _Table_Name + " order by datetime desc limit 12;", _conn);
                }
                else
                {
                    // The dates are passed as the raw strings taken from the request tag, and both
                    // bounds are inclusive.
                    _adp = new MySqlDataAdapter("SELECT * from " + _Table_Name +
                    "  WHERE Datetime >= @fromdate And Datetime <= @todate order by datetime desc limit 12;", _conn);
                    _adp.SelectCommand.Parameters.AddWithValue("@fromdate", fromdate);
                    _adp.SelectCommand.Parameters.AddWithValue("@todate", todate);
                }
                _adp.Fill(dt);
                _conn.Close();

                QUADANIX.ITag tag1 = driver.GetTagByName(TagExcelPouring);
                strTag1 = "";
                flag = true;
                // With no rows, the tag is still written, with an empty string.
                if (dt.Rows.Count > 0)
                {
                    count = 0;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {

                        // Rows are separated by '@' except before the first row. For rows (a,b)
                        // and (c,d) the result is "a;b@c;d".
                        if (!flag)
                            strTag1 += "@";
                        flag = true;
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            if (flag)
                            {
                                strTag1 += dt.Rows[i][j].ToString();
                                flag = false;
                            }
                            else
                            {

                                strTag1 += ";" + dt.Rows[i][j];
                            }

                        }
                    }
                }
                // Runs only if every step above succeeded, because any exception jumps to the
                // catch and skips this write.
                tag1.ASynWrite(strTag1);
            }
            catch (Exception)
            {
                // A failed read leaves the connection open; closed here so the next request can connect again.
                _conn.Close();
            }

        }
        /// <summary>
        /// Looks up the request tag by name once the driver has built its tags.
        /// </summary>
        public void Driver_ConstructionCompleted()
        {
            tagFlagWeb = driver.GetTagByName(FlagReportWeb);

            if (tagFlagWeb != null)
                tagFlagWeb.TagValueChanged += (object sender, TagValueEventArgs e) => UpdateDisplay();
        }

        private void UpdateDisplay()
        {
            string tagValue = tagFlagWeb.Value;
            // "0" is the idle value that this method writes back, so the change caused by its own
            // reset is ignored here.
            if (tagValue != "0")
            {
                string[] arrVal = tagValue.Split('@');
                // Split always returns at least one element, so arrVal[0] can be read. Parts after
                // the third are ignored. For example, "1@a@b" sets fromdate to "a" and todate to
                // "b".
                if (arrVal[0] == "1" && arrVal.Length >= 3)
                {
                    fromdate = arrVal[1];
                    todate = arrVal[2];
                    GetData();
                    // Resets the request to idle after the query, whether GetData completed or its
                    // error was caught inside it.
                    tagFlagWeb.ASynWrite("0");
                    // Clears the range so that a later direct call to GetData returns the latest
                    // rows again.
                    fromdate = "";
                    todate = "";
                }
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Registers with the container so the component is disposed together with its owner.
        /// </summary>
        public iGetData(System.ComponentModel.IContainer container) : base()
        {
            container.Add(this);
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the designer container only when disposing is true, then defers to the base
        /// class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
