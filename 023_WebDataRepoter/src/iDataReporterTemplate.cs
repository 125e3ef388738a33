/*
 * An ASP.NET composite control that lets a user pick a from and a to date, reads the matching rows
 * from a MySQL table, shows them in a grid with a background colour per column, and offers a
 * spreadsheet download. The query button handler parses the two dd/MM/yyyy boxes into myFrom and
 * myTo and sends a range string to the driver tag. It then calls Deserialize before Query, because
 * Query orders and trims the columns by the alias list that Deserialize fills. Query leaves its
 * result in _ds under the table name "dl", which the grid, the cell colouring and Export all read.
 * Export and the download handlers find the file on disk through the shared _Path and fileName
 * fields.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using MySql.Data.MySqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using QUADANIX.ToolExtensions.TagCollection;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using QUADANIX.ToolExtensions.Terminal;
using QUADANIX.iWebTools;
using Excel = Microsoft.Office.Interop.Excel;
using System.IO;
using System.Drawing;
using System.Linq;

namespace WebDataRepoter
{
    [ToolboxData("<{0}:iDataReporterTemplate runat=server></{0}:iDataReporterTemplate>")]
    public class iDataReporterTemplate : CompositeControl, IWebTool, IDisposable
    {
        #region QUADANIX Controls

        /// <summary>
        /// Not shown in the property grid; when it is null, QueryBT_Click skips the tag write and
        /// still runs the query.
        /// </summary>
        [Browsable(false)]
        public IDriverWeb Driver { get; set; }
        /// <summary>
        /// Has an empty body, so a call through the interface changes nothing.
        /// </summary>
        public void Do_Update()
        {
        }

        #endregion

        #region Custom Properties

        [Bindable(true)]
        [DefaultValue("")]
        [Localizable(true)]
        [Category("QUADANIX Settings")]
        [Editor(typeof(SmartTagEditor), typeof(UITypeEditor))]
        public string WebTagName
        {
            get
            {
                // A key never set reads back as null from ViewState, so the property returns an
                // empty string instead.
                String s = (String)ViewState["WebTagName"];
                return ((s == null) ? String.Empty : s);
            }

            set { ViewState["WebTagName"] = value; }
        }

        [Browsable(true)]
        [Category("QUADANIX Settings")]
        public string FileName
        {
            // Sets the base name used by Export and also resets fileName, the name the download
            // handlers look for on disk.
            set { this._FileName = value; this.fileName = value; }
            get { return this._FileName; }
        }

        [Category("QUADANIX Database")]
        [Description("The Name or IP of mySQL Database Server")]
        [Browsable(true)]
        public string mySQLServerName
        {
            get
            {
                String s = (String)ViewState["mySQLServerName"];
                // Each database setting below falls back to a fixed default while unset and
                // persists in ViewState across postbacks.
                return ((s == null) ? "localhost" : s);
            }

            set { ViewState["mySQLServerName"] = value; }
        }

        [Category("QUADANIX Database")]
        [Description("The Name of mySQL Database")]
        [Browsable(true)]
        public string DatabaseName
        {
            get
            {
                String s = (String)ViewState["DatabaseName"];
                // Query creates this database if it does not exist, so a new name works without
                // any setup.
                return ((s == null) ? "QUADANIX" : s);
            }

            set { ViewState["DatabaseName"] = value; }
        }

        [Category("QUADANIX Database")]
        [Description("The Name of DataTable")]
        [Browsable(true)]
        public string TableName
        {
            get
            {
                String s = (String)ViewState["TableName"];
                // Inserted as written into the SELECT text, so it must be a valid table name
                // holding a Datetime column.
                return ((s == null) ? "datalog" : s);
            }

            set { ViewState["TableName"] = value; }
        }

        [Category("QUADANIX Database")]
        [Description("Username for Login Authentication")]
        [Browsable(true)]
        public string User
        {
            get
            {
                String s = (String)ViewState["User"];
                return ((s == null) ? "root" : s);
            }

            set { ViewState["User"] = value; }
        }

        [Category("QUADANIX Database")]
        [Description("Password for Login Authentication")]
        [Browsable(true)]
        public string Password
        {
            get
            {
                String s = (String)ViewState["Password"];
                return ((s == null) ? "YOUR_DB_PASSWORD" : s);
            }

            set { ViewState["Password"] = value; }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // ViewState carries the login settings, so encryption is requested; Page is null when
            // the control is not on a page.
            if (Page != null)
                Page.RegisterRequiresViewStateEncryption();
        }

        [Category("QUADANIX Settings")]
        [Description("Report Design")]
        [Editor(typeof(DataReporterFormEditor), typeof(UITypeEditor))]
        public string ColumnSettings
        {
            get
            {
                // Entries are separated by '|' and each is "alias,colour". For example
                // "Temp,Red|Flow,Yellow" yields aliases Temp and Flow and colours Red and Yellow.
                // A colour must equal a KnownColor name exactly for GridView_DataBound to match
                // it.
                String s = (String)ViewState["ColumnSettings"];
                return ((s == null) ? String.Empty : s);
            }

            set { ViewState["ColumnSettings"] = value; }
        }

        #endregion

        #region Controls

        /// <summary>
        /// Created once per instance; CreateChildControls gives them IDs and adds them to the
        /// control tree.
        /// </summary>
        public TextBox FromDateTB = new TextBox();
        public TextBox FromHour = new TextBox();
        public TextBox ToHour = new TextBox();
        public AjaxControlToolkit.CalendarExtender FromDateCalendar = new AjaxControlToolkit.CalendarExtender();

        public TextBox ToDateTB = new TextBox();
        public AjaxControlToolkit.CalendarExtender ToDateCalendar = new AjaxControlToolkit.CalendarExtender();
        public GridView StatisticalGridView = new GridView();
        public GridView GridView = new GridView();
        public Button QueryBT = new Button();
        public Button ExcelExportBT = new Button();
        public Button ExportPDF = new Button();

        #endregion

        #region MySQL
        /// <summary>
        /// One connection and one adapter serve both steps of Query; the connection string is
        /// replaced before each Open.
        /// </summary>
        protected MySqlConnection _conn = new MySqlConnection();
        protected MySqlDataAdapter _adp = new MySqlDataAdapter();
        protected string _conn_str;
        /// <summary>
        /// Null until Query runs; each query builds a new DataSet.
        /// </summary>
        protected DataSet _ds;

        #endregion
        /// <summary>
        /// Parallel lists filled from the same ColumnSettings entries, so index i of each belongs
        /// to one alias. Grid column col uses colour index col - 1.
        /// </summary>
        protected List<string> _MyAlias = new List<string>();
        protected List<string> _MyBGColor = new List<string>();
        private KnownColor[] allColors;
        /// <summary>
        /// Dates at midnight, set from the text boxes by QueryBT_Click.
        /// </summary>
        protected DateTime myFrom;
        protected DateTime myTo;
        protected string _Path = "C:\\";

        /// <summary>
        /// Held per instance, so each control in each request keeps its own value. The
        /// click handlers use whatever value was assigned last.
        /// </summary>
        protected string fileName = "Report";
        protected string _FileName = "Report";
        /// <summary>
        /// When the hosting process is one of the listed design-time hosts, or its name cannot be
        /// read, the constructor returns early. In that case _Path stays at the root and neither
        /// click handler is attached.
        /// </summary>
        public iDataReporterTemplate()
        {

            try
            {
                if (System.Diagnostics.Process.GetCurrentProcess().ProcessName == "devenv" 
                    || System.Diagnostics.Process.GetCurrentProcess().ProcessName == "VCSExpress" 
                    || System.Diagnostics.Process.GetCurrentProcess().ProcessName == "vbexpress" 
                    || System.Diagnostics.Process.GetCurrentProcess().ProcessName == "WDExpress")
                    return;
            }
            catch { return; }

            // Tries the Reports folder under Program Files, then the one under Program Files
            // (x86), and otherwise uses the drive root. The trailing backslash matters because
            // file names are appended to _Path directly.
            _Path = "C:\\Program Files\\CalreZa\\QUADANIX\\Reports\\";

            if (!Directory.Exists(_Path))
            {
                _Path = "C:\\Program Files (x86)\\CalreZa\\QUADANIX\\Reports\\";
                if(!Directory.Exists(_Path))
                    _Path = "C:\\";
            }

            QueryBT.Click += new EventHandler(QueryBT_Click);
            ExcelExportBT.Click += new EventHandler(ExcelExportBT_Click);
            // Stays disabled until a query has run and QueryBT_Click enables it.
            ExcelExportBT.Enabled = false;
        }

        /// <summary>
        /// Clears both lists first, so repeated calls do not pile up entries. An entry without a
        /// comma throws on index 1. An empty ColumnSettings splits into one empty entry and throws
        /// the same way, so QueryBT_Click stops before querying.
        /// </summary>
        public void Deserialize()
        {
            try
            {
                //Deserializes my alias with corresponding color BG
                _MyAlias.Clear();
                _MyBGColor.Clear();
                foreach (string s in ColumnSettings.Split('|'))
                {
                    _MyAlias.Add(s.Split(',')[0]);
                    _MyBGColor.Add(s.Split(',')[1]);
                }
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        public void Query()
        {
            try
            {
                // The first connection names no database, so CREATE DATABASE IF NOT EXISTS can run
                // even before the database exists. Only after that does the second connection open
                // it.
                _conn.ConnectionString = "server=" + mySQLServerName + ";user id=" + User + ";password=" + Password + ";";
                _conn_str = "create database if not exists " + DatabaseName;
                _conn.Open();
                _adp.SelectCommand = new MySqlCommand(_conn_str, _conn);
                _adp.SelectCommand.ExecuteNonQuery();
                _conn.Close();

                _conn.ConnectionString = "server=" + mySQLServerName + ";user id=" + User + ";password=" + Password + ";database=" +
                                   DatabaseName;
                _conn.Open();
                _ds = new DataSet();
                // Returns the rows in range, newest first, capped at 12 rows.
                _conn_str = "SELECT * FROM " + TableName + " WHERE Datetime >= @fromDate AND Datetime <= @toDate order by datetime desc limit 12";
                _adp.SelectCommand = new MySqlCommand(_conn_str, _conn);
                // For a from day D the lower bound is D at 00:00:01, so a row stamped exactly at
                // midnight on D is left out. The upper bound is the to day at 23:59:59.
                _adp.SelectCommand.Parameters.AddWithValue("@fromDate", myFrom.ToString("yyyy-MM-dd 00:00:01", CultureInfo.InvariantCulture));
                _adp.SelectCommand.Parameters.AddWithValue("@toDate", myTo.ToString("yyyy-MM-dd 23:59:59", CultureInfo.InvariantCulture));
                _adp.Fill(_ds, "dl");
                _conn.Close();

                //Reorders the columns by alias based on the ColumnSettings property
                foreach (string alias in _MyAlias)
                {
                    // An alias missing from the result table gives a null column here. The
                    // exception is passed on from the catch at the end, so the later trimming and
                    // row filtering are skipped and nothing is bound.
                    DataColumn _dc = _ds.Tables["dl"].Columns[alias];
                    // Offsetting by one keeps position 0 for the table's first column, unless that
                    // column is itself an alias. With aliases [Temp, Flow], Temp moves to 1 and
                    // Flow to 2.
                    _dc.SetOrdinal(_MyAlias.IndexOf(alias) + 1);
                }

                //Removes Extra Columns
                for (int i = _ds.Tables["dl"].Columns.Count - 1; i >= _MyAlias.Count + 1; i--)
                {
                    _ds.Tables["dl"].Columns.RemoveAt(i);
                }

                //Remove the row that errors such as "bad" or "Bad" string
                List<int> selectRemoveIndex = new List<int>();
                double a = 0;
                // Column 0 is never checked. A cell that parses as a number passes. A cell that
                // fails to parse marks the row only when its text is exactly BAD, Bad or bad.
                // Other text such as "error", and DBNull, which converts to an empty string, leave
                // the row in place.
                for (int i = 0; i < _ds.Tables["dl"].Rows.Count; i++)
                {
                    bool hasRemoved = false;
                    for (int j = 1; j < _ds.Tables["dl"].Columns.Count; j++)
                    {
                        try
                        {
                            a = Convert.ToDouble(Convert.ToString(_ds.Tables["dl"].Rows[i][j]));
                        }
                        catch
                        {
                            if (Convert.ToString(_ds.Tables["dl"].Rows[i][j]) == "BAD" || Convert.ToString(_ds.Tables["dl"].Rows[i][j]) == "Bad" || Convert.ToString(_ds.Tables["dl"].Rows[i][j]) == "bad")
                            {
                                hasRemoved = true;
                                break;
                            }
                        }
                    }
                    if (hasRemoved)
                    {
                        selectRemoveIndex.Add(i);
                    }
                }

                // Removes rows from the highest marked index down, so earlier indexes stay valid;
                // marks [2, 5] remove row 5 first, then row 2.
                for (int i = selectRemoveIndex.Count - 1; i >= 0; i--)
                {
                    _ds.Tables["dl"].Rows.RemoveAt(selectRemoveIndex[i]);
                }
            }
            catch (Exception)
            {
                // Told in the page without its details, and passed on so the caller binds nothing.
                this.Context.Response.Write("The report could not be read.");
                throw;
            }
        }

        public void Export()
        {
            try
            {
                mySQLExcel excel = new mySQLExcel();
                excel.SavePath = _Path;
                // The format strings carry their own parentheses, so the name has the shape
                // "Report ((from-to))". The hh and tt parts give 12-hour times with the current
                // culture's AM/PM designator.
                var _FromDate = myFrom.ToString("(dd-MM-yy hh-mm-ss tt ").Trim();
                var _ToDate = myTo.ToString(" dd-MM-yy hh-mm-ss tt)").Trim();
                fileName = this._FileName + " (" + _FromDate + "-" + _ToDate + ")";
                excel.FileName = fileName;
                // Hands over the trimmed "dl" table and the colour list, so Query must have run
                // first. Any failure while building or writing the export is swallowed here.
                excel.DataSet = _ds;
                excel.BGColor = this._MyBGColor;
                excel.DataTableName = "dl";
                excel.GetMaxCol();
                excel.GetMaxRow();
                excel.GetColLabel();
                excel.Export();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// _pathFile has no extension; GetExcel appends ".xls". If no such file exists under the
        /// current fileName, the click does nothing.
        /// </summary>
        void ExcelExportBT_Click(object sender, EventArgs e)
        {
            string _pathFile = _Path + fileName;
            if (!File.Exists(_Path + fileName + ".xls"))
            {
                return;
            }
            // Forces a collection and waits for pending finalizers before the file is read for
            // sending.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GetExcel(_pathFile, fileName);
        }

        /// <summary>
        /// Sends the .pdf with the same base name, but only when the .xls file with that name
        /// exists.
        /// </summary>
        void ExportPDF_Click(object sender, EventArgs e)
        {
            string _pathFile = _Path + fileName;

            if (!File.Exists(_Path + fileName + ".xls"))
            {
                return;
            }
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GetPDF(_pathFile, fileName);
        }

        void QueryBT_Click(object sender, EventArgs e)
        {
            try
            {
                // Splitting on '/' gives day, month and year in parts 0, 1 and 2, matching the
                // calendars' dd/MM/yyyy format. Empty text, a missing part or an impossible day
                // throws. The outer catch swallows that, so the page shows no new data.
                myFrom = new DateTime(Convert.ToInt32(FromDateTB.Text.Split('/')[2]),
                                      Convert.ToInt32(FromDateTB.Text.Split('/')[1]),
                                      Convert.ToInt32(FromDateTB.Text.Split('/')[0]));
                myTo = new DateTime(Convert.ToInt32(ToDateTB.Text.Split('/')[2]),
                                    Convert.ToInt32(ToDateTB.Text.Split('/')[1]),
                                    Convert.ToInt32(ToDateTB.Text.Split('/')[0]));

                string FromDate = myFrom.ToString("yyyy-MM-dd 00:00:01", CultureInfo.InvariantCulture);
                string ToDate = myTo.ToString("yyyy-MM-dd 23:59:59", CultureInfo.InvariantCulture);
                // Sends "1@<from>@<to>" using the same bounds Query uses, before the query runs.
                string myString = "1@" + FromDate + "@" + ToDate;
                if (Driver != null)
                    Driver.WriteTag(WebTagName, myString);
                Deserialize();
                Query();

                GridView.DataSource = _ds.Tables["dl"];
                GridView.RowStyle.HorizontalAlign = HorizontalAlign.Center;
                GridView.RowStyle.VerticalAlign = VerticalAlign.Middle;
                // Attached here rather than in the constructor, so colouring runs only after a
                // query has bound data.
                GridView.DataBound += new EventHandler(GridView_DataBound);
                GridView.DataBind();
                try
                {
                    // Resets to the base name without the date range.
                    fileName = this._FileName;
                    // Blocks the request thread for 30 seconds before the download button is
                    // enabled, so a query postback takes at least that long to answer.
                    System.Threading.Thread.Sleep(30000);
                    ExcelExportBT.Enabled = true;
                }
                catch { }
            }
            catch (Exception)
            {
            }
        }

        void GridView_DataBound(object sender, EventArgs e)
        {
            // Copies every KnownColor value into an array so names can be compared with the
            // ColumnSettings colours.
            Array val = Enum.GetValues(typeof(KnownColor));
            allColors = new KnownColor[val.Length];
            Array.Copy(val, allColors, val.Length);

            //Colors the Cell based on _MyBGColor
            for (int row = 0; row < GridView.Rows.Count; row++)
            {
                // Starts at 1 so the first column keeps its default colour. Query trimmed the
                // table to one column per alias after the first, so col - 1 stays inside
                // _MyBGColor. When no name matches, Find returns the enum's default value 0.
                for (int col = 1; col < GridView.Rows[row].Cells.Count; col++)
                {
                    Color _myColor = Color.FromKnownColor(allColors.ToList().Find(_c => _c.ToString() == _MyBGColor[col - 1]));
                    GridView.Rows[row].Cells[col].BackColor = _myColor;
                }
            }
        }

        protected override void CreateChildControls()
        {
            // Appending this control's ID keeps child IDs distinct when the page holds several
            // instances. The text box IDs must be set before the calendars take them as
            // TargetControlID.
            FromDateTB.ID = "FromDateTB" + this.ID;
            Controls.Add(FromDateTB);
            ToDateTB.ID = "ToDateTB" + this.ID;
            Controls.Add(ToDateTB);

            QueryBT.ID = "QueryBT" + this.ID;
            QueryBT.Text = "Report Query";
            Controls.Add(QueryBT);

            ExcelExportBT.ID = "ExcelExportBT" + this.ID;
            ExcelExportBT.Text = "Download";
            Controls.Add(ExcelExportBT);

            FromDateCalendar.ID = "FromDateCalendar" + this.ID;
            // Uses the same dd/MM/yyyy format that QueryBT_Click splits on '/'.
            FromDateCalendar.Format = "dd/MM/yyyy";
            FromDateCalendar.TargetControlID = FromDateTB.ID;
            Controls.Add(FromDateCalendar);

            ToDateCalendar.ID = "ToDateCalendar" + this.ID;
            ToDateCalendar.Format = "dd/MM/yyyy";
            ToDateCalendar.TargetControlID = ToDateTB.ID;
            Controls.Add(ToDateCalendar);

            GridView.ID = "GridView" + this.ID;
            GridView.HeaderStyle.BackColor = Color.LightBlue;
            Controls.Add(GridView);

            base.CreateChildControls();
        }

        public override void RenderControl(HtmlTextWriter writer)
        {
            // Makes sure the children exist even if rendering comes before CreateChildControls.
            // The layout is a full-width table: a row of labels, a row of date boxes with their
            // calendars, a light-blue row holding the two buttons, then a row spanning three cells
            // for the grid.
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
            //between From & To Date Time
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

            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            //between To Date & Excel Filename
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

            // These end tags close the button table, its cell, the button row and the light-blue
            // table, in that order.
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderEndTag();

            // Closes the left-aligned cell opened near the top of the layout.
            writer.RenderEndTag();
            //End of Excel Filename section

            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "left");

            writer.RenderBeginTag(HtmlTextWriterTag.Tr);

            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
            writer.AddAttribute(HtmlTextWriterAttribute.Colspan, "3");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            //DataGridView here
            GridView.RenderControl(writer);
            writer.RenderEndTag();

            writer.RenderEndTag();
            writer.RenderEndTag();
        }

        protected void GetExcel(string pathFile, string sfileName)
        {
            try
            {
                // Sets the content type and an attachment header named sfileName.xls. TransmitFile
                // then streams the file from disk.
                HttpContext context = HttpContext.Current;
                context.Response.ContentType = "application/vnd.ms-excel";
                context.Response.AppendHeader("Content-Disposition", "attachment; filename=" + sfileName + ".xls");
                context.Response.TransmitFile(pathFile + ".xls");
                HttpContext.Current.Response.Flush();
                // Flushes the file, then suppresses later output so the page markup is not
                // appended. CompleteRequest skips the rest of the pipeline without aborting the
                // thread. Any exception is swallowed.
                HttpContext.Current.Response.SuppressContent = true;
                HttpContext.Current.ApplicationInstance.CompleteRequest();
            }
            catch (Exception)
            {
            }
        }

        protected void GetPDF(string pathFile, string sFileName)
        {
            try
            {
                // Same sequence as GetExcel, for a .pdf file.
                HttpContext context = HttpContext.Current;
                context.Response.ContentType = "application/pdf";
                context.Response.AppendHeader("Content-Disposition", "attachment; filename=" + sFileName + ".pdf");
                context.Response.TransmitFile(pathFile + ".pdf");
                HttpContext.Current.Response.Flush();
                HttpContext.Current.Response.SuppressContent = true;
                HttpContext.Current.ApplicationInstance.CompleteRequest();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns false when either path is null or empty, when the workbook comes back null, or
        /// when the export throws. Otherwise it returns true.
        /// </summary>
        public bool ExportWorkbookToPdf(string workbookPath, string outputPath)
        {
            // If either required string is null or empty, stop now and bail out
            if (string.IsNullOrEmpty(workbookPath) || string.IsNullOrEmpty(outputPath))
            {
                return false;
            }

            // Create COM Objects. Create a COM object for everything that is referenced
            Excel.Application excelApplication = new Excel.Application();

            // Turning off screen updates and alerts keeps dialogs from stopping the automated run.
            excelApplication.ScreenUpdating = false;
            excelApplication.DisplayAlerts = false;

            Excel.Workbook excelWorksheet = excelApplication.Workbooks.Open(workbookPath);

            // If the workbook failed to open, stop, clean up, and bail out
            if (excelWorksheet == null)
            {
                excelApplication.Quit();

                excelApplication = null;
                excelWorksheet = null;

                return false;
            }

            bool success = true;

            try
            {
                // Call Excel's native export function
                excelWorksheet.ExportAsFixedFormat(Microsoft.Office.Interop.Excel.XlFixedFormatType.xlTypePDF, outputPath);
            }
            catch (System.Exception)
            {
                // Mark the export as failed for the return value...
                success = false;
            }
            finally
            {
                // Close the workbook, quit the Excel, and clean up regardless of the results...
                excelWorksheet.Close();
                // Setting the variables to null only drops these references; the Close and Quit
                // calls are what end the workbook and the application.
                excelApplication.Quit();

                excelApplication = null;
                excelWorksheet = null;
            }

            return success;
        }
    }
}
