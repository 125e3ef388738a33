/*
 * Shows a report from a MySQL table for a chosen date range, as a web control with two date boxes
 * and calendar popups, a query button, a download button and two grids: one with per-column
 * minimum, maximum and average, one with the matching rows. Settings are kept in view state, apart
 * from FileName and the report folder, which are plain fields. A query click parses the dates,
 * runs Deserialize to split ColumnSettings into parallel alias and colour lists, runs Query to
 * fill the dataset, binds both grids and then runs Export. The DataBound handlers colour the grid
 * cells from those lists. The download click later sends the .xls file found under _Path.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using MySql.Data.MySqlClient;
using AjaxControlToolkit;
using System.IO;

namespace WebDataRepoter
{
    /// <summary>
    /// The toolbox inserts this markup when the control is dropped on a page, with {0} replaced by
    /// the tag prefix registered for the assembly.
    /// </summary>
    [
    ToolboxData("<{0}:iDataReporter runat=server></{0}:iDataReporter>"),
    ]

    public class iDataReporter : CompositeControl
    {
        #region Server Properties

        /// <summary>
        /// Base name of the report file, kept in a field rather than view state, so only a value
        /// set in markup or on every request survives postbacks; the download reads _Path +
        /// FileName + ".xls".
        /// </summary>
        [Browsable(true)]
        [Category("QUADANIX Settings")]
        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }

        [Description("The Name or IP of mySQL Database Server")]
        [Browsable(true)]
        [Category("QUADANIX Database")]
        public string mySQLServerName
        {
            get
            {
                // A key never set reads as null, so the getter returns the default without storing
                // it; every view-state property below follows this pattern with its own default.
                string s = (string)ViewState["mySQLServerName"];
                return (s == null) ? "localhost" : s;
            }
            set
            {
                ViewState["mySQLServerName"] = value;
            }
        }

        [Description("The Name of mySQL Database")]
        [Browsable(true)]
        [Category("QUADANIX Database")]
        public string DatabaseName
        {
            get
            {
                string s = (string)ViewState["DatabaseName"];
                return (s == null) ? "QUADANIX" : s;
            }
            set
            {
                ViewState["DatabaseName"] = value;
            }
        }

        [Description("The Name of DataTable")]
        [Browsable(true)]
        [Category("QUADANIX Database")]
        public string TableName
        {
            get
            {
                string s = (string)ViewState["TableName"];
                return (s == null) ? "datalog" : s;
            }
            set
            {
                ViewState["TableName"] = value;
            }
        }

        [Description("Username for Login Authentication")]
        [Browsable(true)]
        [Category("QUADANIX Database")]
        public string User
        {
            get
            {
                string s = (string)ViewState["User"];
                return (s == null) ? "root" : s;
            }
            set
            {
                ViewState["User"] = value;
            }
        }

        [Description("Password for Login Authentication")]
        [Browsable(true)]
        [Category("QUADANIX Database")]
        public string Password
        {
            get
            {
                string s = (string)ViewState["Password"];
                return (s == null) ? "<password>" : s;
            }
            set
            {
                ViewState["Password"] = value;
            }
        }

        /// <summary>
        /// Read by Deserialize as entries split by '|', each 'alias,colour', where alias names a
        /// column of TableName and colour is a KnownColor name, for example 'Temp,Red|Hum,Blue'.
        /// The aliases go into the SQL text as written and pick the grid columns, and their order
        /// sets the column order.
        /// </summary>
        [Description("Report Design")]
        [Editor(typeof(DataReporterFormEditor), typeof(UITypeEditor))]
        [Category("QUADANIX Settings")]
        public string ColumnSettings
        {
            get
            {
                string s = (string)ViewState["ColumnSettings"];
                return (s == null) ? string.Empty : s;
            }
            set
            {
                ViewState["ColumnSettings"] = value;
            }
        }

       
        [Description("Select Type of Chart")]
        [Editor(typeof(DataReporterListboxEditor1), typeof(UITypeEditor))]
        [Category("QUADANIX Settings")]
        public string ExcelChartType
        {
            get
            {
                string s = (string)ViewState["ExcelChartType"];
                return (s == null) ? "None" : s; 
            }
            set
            {
                ViewState["ExcelChartType"] = value;
            }
        }

         [Description("Select Excel Version")]
         [Editor(typeof(DataReporterListboxEditor2), typeof(UITypeEditor))]
        [Category("QUADANIX Settings")]
        public string ExcelVersion
        {
            get
            {
                string s = (string)ViewState["ExcelVersion"];
                return (s == null) ? "xlExcel9795" : s; 
            }
            set
            {
                ViewState["ExcelVersion"] = value;
            }
         }

        [Description("Title of the Excel report")]
        [Browsable(true)]
        [Category("QUADANIX Settings")]
        public string ExcelTitle
        {
            get
            {
                string s = (string)ViewState["ExcelTitle"];
                return (s == null) ? "REPORT" : s;
            }
            set
            {
                ViewState["ExcelTitle"] = value;
            }
        }
        #endregion

        #region Variables

        /// <summary>
        /// Holds the SQL text of the last command Query built, not a connection string.
        /// </summary>
        protected string _conn_str;
        /// <summary>
        /// One connection and one adapter are reused for all three round trips in Query, each
        /// opened and closed in turn.
        /// </summary>
        protected MySqlConnection _conn = new MySqlConnection();
        protected MySqlDataAdapter _adp = new MySqlDataAdapter();
        /// <summary>
        /// Filled by Query with table "dl" (the report rows) and table "statistical" (minimum,
        /// maximum and average rows); null until a query has run in this request.
        /// </summary>
        protected DataSet _ds;
        /// <summary>
        /// Parallel lists from Deserialize: entry i of each belongs to the same column, which sits
        /// at grid column i + 1 after Query reorders the table.
        /// </summary>
        protected List<string> _MyAlias = new List<string>();
        protected List<string> _MyBGColor = new List<string>();
        /// <summary>
        /// Set by QueryBT_Click to 00:00:01 on the from date and 23:59:59 on the to date; Query
        /// keeps rows whose Datetime lies between them, both ends included.
        /// </summary>
        protected DateTime myFrom;
        protected DateTime myTo;
        /// <summary>
        /// Rebuilt from the KnownColor enum in each DataBound handler, so that colour names can be
        /// matched.
        /// </summary>
        KnownColor[] allColors;
        #endregion

        #region Controls

        /// <summary>
        /// The child controls are created with each control instance; CreateChildControls gives
        /// them IDs and adds them to Controls.
        /// </summary>
        public TextBox FromDateTB = new TextBox();
        public CalendarExtender FromDateCalendar = new CalendarExtender();

        public TextBox ToDateTB = new TextBox();
        public CalendarExtender ToDateCalendar = new CalendarExtender();

        public GridView StatisticalGridView = new GridView();
        public GridView GridView = new GridView();

        public Button QueryBT = new Button();
        public Button ExcelExportBT = new Button();
        /// <summary>
        /// Folder for the report file; the constructor may replace it with the first report folder
        /// it finds.
        /// </summary>
        protected string _Path = "C:\\"; //default path
        protected string _FileName = "Report"; //default name
        #endregion

        #region Main code
        public iDataReporter()
        {
            // Inside an IDE designer process the constructor stops here, so design time neither
            // probes the disk nor wires the buttons; an error reading the process name also stops
            // it here.
            try
            {
                if (System.Diagnostics.Process.GetCurrentProcess().ProcessName == "devenv" ||
                    System.Diagnostics.Process.GetCurrentProcess().ProcessName == "VCSExpress" || 
                    System.Diagnostics.Process.GetCurrentProcess().ProcessName == "vbexpress" || 
                    System.Diagnostics.Process.GetCurrentProcess().ProcessName =="WDExpress")
                    return;
            }
            catch { return; }
            // Tries two install folders in turn and falls back to the drive root. Export hands
            // this folder on and the download reads the file from it, so both see the same value.
            _Path = "C:\\Program Files\\Fabrikam\\QUADANIX\\Reports\\"; 
            if (!Directory.Exists(_Path))
            {
                _Path = "C:\\Program Files (x86)\\Fabrikam\\QUADANIX\\Reports\\";
                if (!Directory.Exists(_Path))
                {
                    _Path = "C:\\"; //default path
                }
            }
            QueryBT.Click += new EventHandler(QueryBT_Click);
            ExcelExportBT.Click += new EventHandler(ExcelExportBT_Click);
            // Download starts disabled; only a query whose Export succeeds turns it on.
            ExcelExportBT.Enabled=false;
        }

        /// <summary>
        /// Clears and refills the alias and colour lists from ColumnSettings, so repeated calls do
        /// not stack entries; 'A,Red|B,Blue' gives aliases [A, B] and colours [Red, Blue].
        /// </summary>
        public void Deserialize()
        {   
            try
            {
                _MyAlias.Clear();
                _MyBGColor.Clear();
                var _TemColSettings = ColumnSettings.Split('|');
                foreach (var _col in _TemColSettings)
                {
                    _MyAlias.Add(_col.Split(',')[0]);
                    // An entry with no comma throws IndexOutOfRangeException here after its alias
                    // was added. This includes the single empty entry that an empty ColumnSettings
                    // splits into. The alias list then ends one longer than the colour list, and
                    // the exception reaches the caller.
                    _MyBGColor.Add(_col.Split(',')[1]);
                }   
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Makes three round trips: it creates the database if it is missing, fills "dl" with every
        /// column of the rows in the date range, then fills "statistical" with minimum, maximum and
        /// average per alias. It then cuts "dl" down to one leading column plus the aliases in
        /// ColumnSettings order. Last, it removes rows holding a BAD marker, so the grid and the
        /// statistics cover the same rows.
        /// </summary>
        public void Query()
        {
            try
            {
                // No database is named yet, because it may not exist until the next command
                // creates it.
                _conn.ConnectionString = "server=" + mySQLServerName + ";user id=" + User +
                    ";password=" + Password + ";";
                _conn_str = "create database if not exists " + DatabaseName;
                _conn.Open();
                _adp.SelectCommand = new MySqlCommand(_conn_str, _conn);
                // The statement returns no rows, so it runs with ExecuteNonQuery rather than
                // through Fill.
                _adp.SelectCommand.ExecuteNonQuery();
                _conn.Close();

                // This connection string names the database, so the table can be queried without a
                // database prefix.
                _conn.ConnectionString = "server=" + mySQLServerName + ";user id=" + User +
                    ";password=" + Password + ";database=" + DatabaseName;
                _conn.Open();
                _ds = new DataSet();
                // Both bounds are written with the invariant culture as yyyy-MM-dd HH:mm:ss, the
                // form MySQL reads as a datetime literal, so the server's culture cannot change
                // the text.
                _conn_str = "SELECT * FROM " + TableName + " WHERE Datetime >= '" +
                myFrom.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "' AND Datetime <= '" + myTo.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
                _adp.SelectCommand = new MySqlCommand(_conn_str, _conn);
                // Fill creates table "dl" in _ds with the table's columns in their stored order;
                // the connection is already open, so Fill leaves it open and the next line closes
                // it.
                _adp.Fill(_ds, "dl");
                _conn.Close();

                 _conn.Open();
                    // Each select starts with a literal label column named Statistics, which
                    // becomes column 0 of the statistics grid, so its alias columns line up with
                    // the colours at index - 1.
                    String minstr = "select 'Minimum' as 'Statistics'";
                    String maxstr = "select 'Maximum' as 'Statistics'";
                    String avgstr = "select 'Average' as 'Statistics'";

                    String strFrom = myFrom.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    String strTo = myTo.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    string strfilter = "from " + TableName + " where DateTime >= '" + strFrom + "' and DateTime <= '" + strTo + "'";     
                   
                    // For aliases A and B the minimum query becomes "select 'Minimum' as
                    // 'Statistics', min(A + 0) as 'A', min(B + 0) as 'B'". The data logger keeps
                    // its values as text, so "+ 0" makes min and max compare them as numbers. The
                    // filter leaves out the rows that the grid drops (a value BAD, Bad or bad).
                    foreach (String al in _MyAlias)
                    {
                        // binary makes the match case-sensitive, so only these three spellings
                        // count. ifnull turns NULL into an empty string, because NULL NOT IN (...)
                        // is NULL and would drop the row, while the grid keeps rows with empty
                        // values.
                        strfilter = strfilter + " and binary ifnull(" + al + ", '') not in ('BAD', 'Bad', 'bad')";
                        minstr = minstr + ", min(" + al + " + 0) as '" + al + "'";
                        maxstr = maxstr + ", max(" + al + " + 0) as '" + al + "'";
                        // avg is rounded to two decimals. With no matching rows, min, max and avg
                        // all yield NULL, and each select still returns its one labelled row.
                        avgstr = avgstr + ", round(avg(" + al + "), 2) as '" + al + "'";
                    }            
                    // union all stacks the three one-row selects into one result with the same
                    // column names.
                    String statstr = "(" + minstr + " " + strfilter + ") union all (" +
                        maxstr + " " + strfilter + ") union all (" + avgstr + " " + strfilter + ")";    
                
                _adp.SelectCommand = new MySqlCommand(statstr, _conn);
                _adp.Fill(_ds, "statistical");
                _conn.Close();


                // Moves each alias column to position index + 1, so the aliases sit at 1..n in
                // ColumnSettings order; for aliases [B, A], B goes to 1 and then A to 2. An alias
                // with no such column makes Columns[al] null and throws into the catch below.
                foreach (var al in _MyAlias)
                {
                    _ds.Tables["dl"].Columns[al].SetOrdinal(_MyAlias.IndexOf(al) + 1);
                }
                // Removes every column after position n, counting down so the remaining indices do
                // not shift; with 2 aliases and 6 columns, indices 5, 4 and 3 go and 3 columns
                // stay.
                for (int i = (_ds.Tables["dl"].Columns.Count - 1); i >= _MyAlias.Count + 1; i--)
                {
                    _ds.Tables["dl"].Columns.RemoveAt(i);
                }
                List<int> badList = new List<int>();
                double tmpValue = 0;

                // Marks a row bad when any column from index 1 on fails to parse as a number and
                // reads exactly BAD, Bad or bad, matching the SQL filter. A numeric value moves on
                // to the next column. Other text, and DBNull, which converts to an empty string
                // and fails to parse, leave the row in place. Column 0 is never checked.
                for (int i = 0; i < _ds.Tables["dl"].Rows.Count; i++)
                {
                    bool isBad = false;
                    for (int j = 1; j < _ds.Tables["dl"].Columns.Count; j++)
                    {
                        try
                        {
                            tmpValue = Convert.ToDouble(Convert.ToString(_ds.Tables["dl"].Rows[i][j])); continue;
                        }
                        catch
                        {
                            if (Convert.ToString(_ds.Tables["dl"].Rows[i][j]) == "BAD" ||
                                Convert.ToString(_ds.Tables["dl"].Rows[i][j]) == "Bad" ||
                                Convert.ToString(_ds.Tables["dl"].Rows[i][j]) == "bad") { isBad = true; break; }
                        }
                    }
                    if (isBad) { badList.Add(i); }
                }
                // Removes from the highest index down, since badList is in ascending order; for
                // bad rows 2 and 5, removing 2 first would shift row 5 to index 4.
                for (int i = badList.Count - 1; i >= 0; i--)
                {
                    _ds.Tables["dl"].Rows.RemoveAt(badList[i]);
                }
            }
            catch (Exception)
            {
                // A failure is told in the page without its details, and passed on so the caller
                // binds and exports nothing.
                this.Context.Response.Write("The report could not be read.");
                throw;
            }
        }

        /// <summary>
        /// Hands the query result and the settings to the exporter, whose Get* steps are called in
        /// this order before Export. Errors are passed on to the caller.
        /// </summary>
        public void Export()
        {
            try
            {
                mySQLExcel myExcel = new mySQLExcel();
                // The report folder chosen in the constructor; the download handler reads from the
                // same folder.
                myExcel.SavePath = _Path;
                // The name Download sends (_FileName + ".xls").
                myExcel.FileName = this._FileName;
                // _ds and _MyBGColor are what Query and Deserialize left, so Export needs a
                // successful query earlier in the same request.
                myExcel.DataSet = _ds;
                myExcel.BGColor = _MyBGColor;
                myExcel.ChartType = ExcelChartType;
                myExcel.Title = ExcelTitle;
                // Must match the table name Query fills.
                myExcel.DataTableName = "dl";
                myExcel.ExcelVer = ExcelVersion;
                myExcel.GetMaxCol();
                myExcel.GetMaxRow();
                myExcel.GetColLabel();
                myExcel.Export();
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region Events

        private void ExcelExportBT_Click(object sender, EventArgs e)
        {
            try
            {
                GC.Collect(); // This will collect the unreference object to the garbage collector for process    
                GC.WaitForPendingFinalizers(); // This will release the process to wait until the process is finished
 
                // A missing file or a read error lands in the general catch below, which sends
                // nothing and lets the page render as usual.
                Byte[] data = File.ReadAllBytes(_Path + _FileName + ".xls"); //file path
                StreamFileToBrowser(_FileName + ".xls", data);
                Byte[] pdfData = File.ReadAllBytes(_Path + _FileName + ".pdf");
                StreamFileToBrowser(_FileName + ".pdf", pdfData);

             }
             // Response.End in StreamFileToBrowser ends the request by this abort; Mono sometimes
             // does not raise it again after a catch that swallows it, and the page was then sent
             // after the file.
             catch (System.Threading.ThreadAbortException)
             { throw; }
             catch (Exception ex)
             { }
        }

        private void QueryBT_Click(object sender, EventArgs e)
        {
            try
            {
                // Dates are split on '/' as day/month/year, the calendar format set in
                // CreateChildControls, so text d/m/y becomes new DateTime(y, m, d, 0, 0, 1). Empty
                // or malformed text throws, and the outer catch drops the whole click, so nothing
                // is bound or exported.
                myFrom = new DateTime(Convert.ToInt32(FromDateTB.Text.Split('/')[2]), Convert.ToInt32(FromDateTB.Text.Split('/')[1]),
        Convert.ToInt32(FromDateTB.Text.Split('/')[0]), 0, 0, 1);
                // The end time 23:59:59 takes in the whole of the to date.
                myTo = new DateTime(Convert.ToInt32(ToDateTB.Text.Split('/')[2]), Convert.ToInt32(ToDateTB.Text.Split('/')[1]),
                Convert.ToInt32(ToDateTB.Text.Split('/')[0]), 23, 59, 59);
                // Order matters: Deserialize fills the lists that Query builds its SQL from, and
                // Query fills the tables that the binds and DataBound handlers read.
                Deserialize();

                Query();
                
                GridView.DataSource = _ds.Tables["dl"];
                

                GridView.RowStyle.HorizontalAlign = HorizontalAlign.Center;
                GridView.RowStyle.VerticalAlign = VerticalAlign.Middle;
                // The handler must be attached before DataBind, which raises DataBound; since the
                // control is built anew for each request, one handler is added per bind.
                GridView.DataBound += new EventHandler(GridView_DataBound);  
                GridView.DataBind();

                {
                    StatisticalGridView.DataSource = _ds.Tables["statistical"];
                    StatisticalGridView.RowStyle.HorizontalAlign = HorizontalAlign.Center;
                    StatisticalGridView.RowStyle.VerticalAlign = VerticalAlign.Middle;

                    StatisticalGridView.DataBound += new EventHandler(StatisticalGridView_DataBound);  
                    StatisticalGridView.DataBind();
                }
                // Download is enabled only once Export has written the file; a failure leaves it off.
                try
                {
                    Export();
                    ExcelExportBT.Enabled = true;
                }
                catch
                { }
            }
            catch
            { }
        }

        /// <summary>
        /// Gives every statistics cell from index 1 on the colour at index - 1 in _MyBGColor;
        /// column 0 holds the Statistics label and keeps its default colour. Find returns
        /// default(KnownColor) when no name matches.
        /// </summary>
        private void StatisticalGridView_DataBound(object sender, EventArgs e)
        {
            Array arr = Enum.GetValues(typeof(KnownColor));
            allColors = new KnownColor[arr.Length];
            Array.Copy(arr, allColors, arr.Length);

          
            for (int c = 0; c < StatisticalGridView.Rows.Count; c++)
            {
                {
                    for (int i = 1; i < StatisticalGridView.Rows[c].Cells.Count; i++)
                    {
                        Color col = Color.FromKnownColor(allColors.ToList().Find(
  delegate(KnownColor _c)
  {
      return _c.ToString() == _MyBGColor[i-1];
  }));
                        StatisticalGridView.Rows[c].Cells[i].BackColor = col;
                    }
                }
            }

            // Copies each declared column width of the main grid to the column at the same index
            // in the statistics grid.
            for (int i = 0; i < GridView.Columns.Count; i++)
                StatisticalGridView.Columns[i].ItemStyle.Width = GridView.Columns[i].ItemStyle.Width;
        }

        /// <summary>
        /// Colours cells the same way as the statistics grid: cell i of each row takes colour i -
        /// 1, which lines up because Query leaves one column before the aliases.
        /// </summary>
        private void GridView_DataBound(object sender, EventArgs e)
        {
            Array arr = Enum.GetValues(typeof(KnownColor));
            allColors = new KnownColor[arr.Length];
            Array.Copy(arr, allColors, arr.Length);

            for (int c = 0; c < GridView.Rows.Count; c++)
            {
                {
                    for (int i = 1; i < GridView.Rows[c].Cells.Count; i++)
                    {
                        Color col = Color.FromKnownColor(allColors.ToList().Find(
  delegate(KnownColor _c)
  {
      return _c.ToString() == _MyBGColor[i - 1];
  }));
                        GridView.Rows[c].Cells[i].BackColor = col;
                    }
                }
            }

            
        }

        #endregion

        #region Rending
        /// <summary>
        /// Asks the page to encrypt its view state, which here carries the database server, user
        /// and password.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (Page != null)
                Page.RegisterRequiresViewStateEncryption();
        }

        protected override void CreateChildControls()
        {    
            // Each child ID gets this control's ID appended, so two reports on one page do not
            // clash. The text box IDs are set before the extenders point at them through
            // TargetControlID.
            FromDateTB.ID = "FromDateTB" + ID;
            Controls.Add(FromDateTB);

            
            ToDateTB.ID = "ToDateTB" + ID;
            Controls.Add(ToDateTB);

            QueryBT.ID = "QueryBT" + ID;
            QueryBT.Text = "Report Query";
            Controls.Add(QueryBT);

            ExcelExportBT.ID = "ExcelExportBT" + ID;
            ExcelExportBT.Text = "Download";
            Controls.Add(ExcelExportBT);

            FromDateCalendar.ID = "FromDateCalendar" + ID;
            // This format matches the day/month/year split in QueryBT_Click.
            FromDateCalendar.Format = "dd/MM/yyyy";
            FromDateCalendar.TargetControlID = FromDateTB.ID;
            Controls.Add(FromDateCalendar);

            ToDateCalendar.ID = "ToDateCalendar" + ID;
            ToDateCalendar.Format = "dd/MM/yyyy";
            ToDateCalendar.TargetControlID = ToDateTB.ID;
            Controls.Add(ToDateCalendar);

            GridView.ID = "GridView" + ID;
            GridView.HeaderStyle.BackColor = Color.LightBlue;
            Controls.Add(GridView);

            StatisticalGridView.ID = "StatisticalGridView" + ID;
            StatisticalGridView.HeaderStyle.BackColor = Color.LightBlue;
            Controls.Add(StatisticalGridView);
            
            base.CreateChildControls();
        }

        /// <summary>
        /// Writes the layout by hand. The first cell of an outer table holds a light-blue table
        /// with a label row, a date-box row and a button row. A following row holds the statistics
        /// grid above the data grid. EnsureChildControls first creates the children if that has not
        /// happened yet.
        /// </summary>
        public override void RenderControl(HtmlTextWriter writer)
        {
            EnsureChildControls();

            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
            writer.RenderBeginTag(HtmlTextWriterTag.Table);

            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);

            writer.AddAttribute(HtmlTextWriterAttribute.Align, "left");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
            writer.AddAttribute(HtmlTextWriterAttribute.Bgcolor, "LightBlue");
            writer.RenderBeginTag(HtmlTextWriterTag.Table);

            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);

            writer.AddAttribute(HtmlTextWriterAttribute.Align, "left");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            writer.Write("From Date (dd/MM/yyyy):");
            writer.RenderEndTag();

            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Align, "right");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            writer.Write("To Date (dd/MM/yyyy):");
            writer.RenderEndTag();
            
            writer.RenderEndTag();


            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);

            writer.AddAttribute(HtmlTextWriterAttribute.Align, "left");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            FromDateTB.RenderControl(writer);
            FromDateCalendar.RenderControl(writer);

            writer.RenderEndTag();

            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();


            writer.AddAttribute(HtmlTextWriterAttribute.Align, "right");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            ToDateTB.RenderControl(writer);
            ToDateCalendar.RenderControl(writer);

            writer.RenderEndTag();
            
            writer.RenderEndTag();      

            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "right");
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);


            // Two empty cells push the buttons into the third column, under the To Date box.
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();

            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
  
            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            writer.RenderBeginTag(HtmlTextWriterTag.Table);
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);

            writer.AddAttribute(HtmlTextWriterAttribute.Align, "right");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            QueryBT.RenderControl(writer);

            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "right");            
            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            ExcelExportBT.RenderControl(writer);

            writer.RenderEndTag();

            writer.RenderEndTag();
            writer.RenderEndTag();

            writer.RenderEndTag();     

            writer.RenderEndTag();

            writer.RenderEndTag();

            writer.RenderEndTag();


            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "left");
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);

            

            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
            writer.AddAttribute(HtmlTextWriterAttribute.Colspan, "3");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            // The statistics render above the rows they summarise.
            StatisticalGridView.RenderControl(writer);

            GridView.RenderControl(writer);

            writer.RenderEndTag();

            writer.RenderEndTag();

            writer.RenderEndTag();

        }
        #endregion

        /// <summary>
        /// Sends _Path + _FileName + ".xls" from disk with an attachment header and ends the
        /// response. Response.End aborts the request thread with ThreadAbortException, which the
        /// download handler passes on.
        /// </summary>
        protected void StreamFileToBrowser(string sFileName, Byte[] fileBytes)
        {
            HttpContext _CurrentContext = HttpContext.Current;
            _CurrentContext.Response.ContentType = "application/vnd.ms-excel";
            _CurrentContext.Response.AppendHeader("Content-Disposition", 
                "attachment; filename=" + _FileName + ".xls");
            _CurrentContext.Response.TransmitFile(_Path + _FileName + ".xls");
            _CurrentContext.Response.End();
        }
    }
}
