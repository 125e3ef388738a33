/*
 * Renders an ASP.NET composite control that lets a user pick a date range and a tag, loads
 * matching alarm rows from a MySQL table into a grid, and offers the same rows as an Excel file
 * download. Connection and report settings live in view state with defaults, and the tag choices
 * come from the pipe-separated AddTag string. A Report Query click parses the dates, runs Query to
 * fill the DataSet, binds the grid, copies the rows into AlarmReportTag objects with UpdateValue,
 * and writes the report through Export under a unique file name kept in view state. A later
 * Download click reads that name back and streams the file from the reports folder chosen in the
 * constructor. A design-time editor class edits AddTag.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using QUADANIX.iWinTools;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;
using System.Diagnostics;
using AjaxControlToolkit;
using System.Drawing;
using System.Drawing.Design;

namespace QUADANIX.iWebTools
{
    /// <summary>
    /// The per-request query state lives in plain fields: the dates, the chosen tag, the DataSet,
    /// the row list and the file name. The user settings live in view state. Between postbacks,
    /// only the settings and the saved report name survive.
    /// </summary>
    [ToolboxData("<{0}:iAlarmReporter runat=server></{0}:iAlarmReporter>")]
    public class iAlarmReporter : CompositeControl
    {
        /// <summary>
        /// Holds the SQL text of the statement being built in Query, not a connection string.
        /// </summary>
        protected string _conn_str;
        /// <summary>
        /// Filled by Query with one table named alarm. UpdateValue and the grid binding both read
        /// that table, so Query must run first in the same request.
        /// </summary>
        protected DataSet _ds;
        /// <summary>
        /// Set by QueryBT_Click from the two text boxes. Query uses them as the inclusive bounds of
        /// its time filter.
        /// </summary>
        protected DateTime myFrom, myTo;
        #region attributes
        /// <summary>
        /// Each settings property keeps its value in view state and returns a default when none was
        /// stored. This one falls back to localhost.
        /// </summary>
        [Description("The Name or IP of mySQL Database Server")]
        [Browsable(true)]
        [Category("QUADANIX Database")]
        public string mySQLServerName
        {
            get
            {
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
                return (s == null) ? "alarmlog" : s;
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
        /// <summary>
        /// Falls back to an empty string, which Query then puts into the connection string as an
        /// empty password.
        /// </summary>
        [Description("Password for Login Authentication")]
        [Browsable(true)]
        [Category("QUADANIX Database")]
        public string Password
        {
            get
            {
                string s = (string)ViewState["Password"];
                return (s == null) ? string.Empty : s;
            }

            set
            {
                ViewState["Password"] = value;
            }
        }

        /// <summary>
        /// Registering makes the page encrypt its view state, which here carries the database user
        /// and password. The Page check skips the call when the control has no hosting page.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (Page != null)
                Page.RegisterRequiresViewStateEncryption();
        }
        /// <summary>
        /// Holds tag names separated by '|'. Deserialize turns the string into drop-down items, and
        /// the design-time editor below produces it.
        /// </summary>
        [Description("Add Tags for querying")]
        [Editor(typeof(AlarmReporterFormEditor), typeof(UITypeEditor))]
        [Category("QUADANIX Settings")]
        public string AddTag
        {
            get
            {
                string s = (string)ViewState["AddTag"];
                return (s == null) ? string.Empty : s;
            }

            set
            {
                ViewState["AddTag"] = value;
            }
        }
        /// <summary>
        /// Passed unchanged to the exporter as its ExcelVer setting.
        /// </summary>
        [Description("Select Excel Version")]
        [Editor(typeof(DataReporterListboxEditor2), typeof(UITypeEditor))]
        [Category("QUADANIX Settings")]
        public string ExcelVersion
        {
            get
            {
                string s = (string)ViewState["ExcelVersion"];
                return (s == null) ? "xlExcel12" : s;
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
                return (s == null) ? "ALARM REPORT" : s;
            }

            set
            {
                ViewState["ExcelTitle"] = value;
            }
        }
        #endregion
        #region Web components
        /// <summary>
        /// The child controls exist from construction, so the constructor can attach the button
        /// handlers before CreateChildControls adds the controls to the tree.
        /// </summary>
        public TextBox FromDateTB = new TextBox();
        public CalendarExtender FromDateCalendar = new CalendarExtender();
        public TextBox ToDateTB = new TextBox();
        public CalendarExtender ToDateCalendar = new CalendarExtender();
        public GridView GridView = new GridView();
        public Button QueryBT = new Button();
        public Button ExcelExportBT = new Button();
        public DropDownList TagList = new DropDownList();
        #endregion
        /// <summary>
        /// Tag chosen for the current query. The value All turns off the tag filter in Query.
        /// </summary>
        protected string _Tag_Name = "All";
        /// <summary>
        /// This list belongs to the control of one request. UpdateValue refills it and Export reads
        /// it.
        /// </summary>
        protected List<AlarmReportTag> _TS = new List<AlarmReportTag>();
        /// <summary>
        /// Static, so one value is shared by every instance in the application. Each constructor
        /// that gets past the designer check overwrites it with the report folder it finds.
        /// </summary>
        protected static string _Path = "C:\\";
        /// <summary>
        /// One connection and one adapter are reused for every statement in Query. The connection
        /// string is reset before each Open.
        /// </summary>
        protected MySqlConnection _conn = new MySqlConnection();
        protected MySqlDataAdapter _adp = new MySqlDataAdapter();
        /// <summary>
        /// Base name of the report file. A new control instance starts from this value on every
        /// request, which is why QueryBT_Click saves the suffixed name in view state.
        /// </summary>
        protected string _FileName = "AlarmReport";
        #region Server Controls
        /// <summary>
        /// If the hosting process is one of the listed design environments, or reading the process
        /// name throws, the constructor returns early. In that case no report folder is picked and
        /// neither button handler is attached.
        /// </summary>
        public iAlarmReporter()
        {
            #region Exception Handling
            try
            {
                // Check if on design/component mode
                if (Process.GetCurrentProcess().ProcessName == "devenv" ||
                    Process.GetCurrentProcess().ProcessName == "VCSExpress" ||
                    Process.GetCurrentProcess().ProcessName == "vbexpress" ||
                    Process.GetCurrentProcess().ProcessName == "WDExpress")
                {
                    return;
                }
            }
            catch { return; }
            #endregion
            #region Check Destination Path
            // Picks the first existing folder of the two install locations and falls back to the C
            // drive root. Export hands this path to the exporter, and the download reads the file
            // from it.
            _Path = "C:\\Program Files\\CalreZa\\QUADANIX\\Reports\\";
            if (!System.IO.Directory.Exists(_Path))
            {
                _Path = "C:\\Program Files (x86)\\CalreZa\\QUADANIX\\Reports\\";
                if (!System.IO.Directory.Exists(_Path))
                {
                    _Path = "C:\\";
                }
            }
            #endregion
            QueryBT.Click += new System.EventHandler(this.QueryBT_Click);
            ExcelExportBT.Click += new System.EventHandler(this.ExcelExportBT_Click);
            // Download stays disabled until QueryBT_Click finds rows and the export returns
            // without throwing.
            ExcelExportBT.Enabled = false;
        }
        #endregion
        #region Functions

        #region Deserilaize Setting
        /// <summary>
        /// Deserilaize Setting
        /// </summary>
        public void Deserialize()
        {
            try
            {
                // An empty AddTag splits into one empty string, so the list then holds a blank
                // item followed by All. For example, "A|B" gives the items A, B, All, and
                // duplicate names are kept as they are. Clearing first stops repeated calls from
                // stacking items.
                string[] DeviceList = AddTag.Split('|');
                TagList.Items.Clear();
                foreach (string First in DeviceList)
                {
                    TagList.Items.Add(First);
                }
                TagList.Items.Add("All");
            }
            catch (Exception ex)
            { throw ex; }
        }
        #endregion

        #region Query
        public void Query()
        {
            try
            {
                // The first connection names no database, so the database can be created before
                // any connection selects it.
                _conn.ConnectionString = "server=" + mySQLServerName + ";user id=" + User + ";password=" + Password + ";";
                _conn_str = "create database if not exists " + DatabaseName;
                _conn.Open();
                _adp.SelectCommand = new MySqlCommand(_conn_str, _conn);
                _adp.SelectCommand.ExecuteNonQuery();
                _conn.Close();

                // Reconnects with the database now known to exist. It then creates the
                // eight-column alarm table if it is missing, so a fresh install returns an empty
                // result rather than an error.
                _conn.ConnectionString = "server=" + mySQLServerName + ";user id=" + User + ";password=" + Password + ";database=" + DatabaseName;
                _conn.Open();

                _conn_str = "create table if not exists " + TableName + " (DateTime Datetime NOT NULL, TagName VARCHAR(100) NOT NULl, TagAlias VARCHAR(100) NOT NULl, Value VARCHAR(45) NOT NULl, HighLevel VARCHAR(45) NOT NULl, LowLevel VARCHAR(45) NOT NULl, Status VARCHAR(200) NOT NULl, Acknowledged VARCHAR(45) NOT NULl )";
                _adp.SelectCommand = new MySqlCommand(_conn_str, _conn);
                _adp.SelectCommand.ExecuteNonQuery();

                _ds = new DataSet();
                // All is the catch-all item that Deserialize adds. Any other value adds a TagName
                // filter and its parameter.
                if (_Tag_Name != "All")
                {
                    _conn_str = "SELECT * FROM " + TableName + " WHERE Datetime >= @From AND Datetime <= @To AND TagName = @TagName";
                }
                else
                    _conn_str = "SELECT * FROM " + TableName + " WHERE Datetime >= @From AND Datetime <= @To";

                _adp.SelectCommand = new MySqlCommand(_conn_str, _conn);
                // Both bounds are sent as text in year-month-day form with invariant digits. The
                // WHERE clause compares inclusively at both ends.
                _adp.SelectCommand.Parameters.AddWithValue("@From", myFrom.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                _adp.SelectCommand.Parameters.AddWithValue("@To", myTo.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                if (_Tag_Name != "All")
                    _adp.SelectCommand.Parameters.AddWithValue("@TagName", _Tag_Name);
                // The table name alarm is the one UpdateValue and QueryBT_Click look up.
                _adp.Fill(_ds, "alarm");

                _conn.Close();
            }
            catch (Exception ex)
            { throw ex; }
        }
        #endregion

        #region UpdateValue
        /// <summary>
        /// Must follow Query in the same request. It rebuilds _TS from scratch with one
        /// AlarmReportTag per row, in result order, so Export sees exactly the rows bound to the
        /// grid.
        /// </summary>
        public void UpdateValue()
        {
            try
            {
                AlarmReportTag Tag;
                DataTable tmpdt = _ds.Tables["alarm"];
                _TS.Clear();
                foreach (DataRow row in tmpdt.Rows)
                {
                    Tag = new AlarmReportTag();
                    // Every column is NOT NULL in the created table. If a DBNull did arrive,
                    // Convert.ToString would give an empty string, while Convert.ToDateTime would
                    // throw and end the copy.
                    Tag.Time = Convert.ToDateTime(row["Datetime"]);
                    Tag.TagName = Convert.ToString(row["TagName"]);
                    Tag.TagAlias = Convert.ToString(row["TagAlias"]);
                    Tag.Value = Convert.ToString(row["Value"]);
                    Tag.HighValue = Convert.ToString(row["HighLevel"]);
                    Tag.LowValue = Convert.ToString(row["LowLevel"]);
                    Tag.Status = Convert.ToString(row["Status"]);
                    Tag.Ack = Convert.ToString(row["Acknowledged"]);
                    _TS.Add(Tag);
                }
            }
            catch (Exception ex)
            { throw ex; }
        }
        #endregion

        #region Export
        /// <summary>
        /// Export
        /// </summary>
        public void Export() //export option
        {
            try
            {
                // With no rows, nothing is written and the Download button stays disabled in
                // QueryBT_Click.
                if (_TS.Count > 0)
                {
                    ExcelDatalogger ED = new ExcelDatalogger();
                    ED.SetPath = _Path;
                    ED.ReportName = _FileName;
                    ED.ExcelVer = ExcelVersion;
                    // Column range H is the eighth spreadsheet column, matching the eight headers
                    // and array columns. The row range equals the row count: for example, 3 rows
                    // give a row range of 3 and a 3 by 8 array.
                    ED.SetColRange = "H";
                    ED.SetRowRange = Convert.ToUInt32(_TS.Count().ToString());
                    ED.Title = ExcelTitle;
                    string[] Header = { "DATETIME", "TAG NAME", "TAG ALIAS", "VALUE", "HIGH LEVEL", "LOW LEVEL", "STATUS", "ACKNOWLEDGED" };
                    object[,] arr = new object[Convert.ToInt32(_TS.Count().ToString()), 8];
                    if (_TS.Count > 0)
                    {
                        for (int i = 0; i < _TS.Count; i++)
                        {
                            // The timestamp becomes text in day/month/year - hours:minutes:seconds
                            // form. Because no culture is given, each '/' is replaced by the
                            // current culture's date separator.
                            arr[i, 0] = _TS[i].Time.ToString("dd/MM/yyyy - HH:mm:ss");
                            arr[i, 1] = _TS[i].TagName;
                            arr[i, 2] = _TS[i].TagAlias;
                            arr[i, 3] = _TS[i].Value;
                            arr[i, 4] = _TS[i].HighValue;
                            arr[i, 5] = _TS[i].LowValue;
                            arr[i, 6] = _TS[i].Status;
                            arr[i, 7] = _TS[i].Ack;
                        }
                    }
                    // The header and the row array go to the exporter together. The Download
                    // handler later expects the result at _Path + _FileName + ".xls".
                    ED.DataExport(Header, arr);
                }
                else { } //File can be empty
            }
            catch (Exception ex)
            { throw ex; }
        }
        #endregion
        /// <summary>
        /// Runs on a postback after a query. A new instance has reset _FileName to its base value,
        /// so the saved name is restored from view state; if none was saved, the base name stays.
        /// </summary>
        private void ExcelExportBT_Click(object sender, EventArgs e)
        {
            try
            {
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
                _FileName = (string)ViewState["ReportFile"] ?? _FileName;
                // ReadAllBytes throws when the file is absent, which stops the download before any
                // response header is changed.
                byte[] fileBytes = System.IO.File.ReadAllBytes(@_Path + _FileName + ".xls");
                StreamFileToBrowser(_FileName + ".xls", fileBytes);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region Event Save
        /// <summary>
        /// Expects both text boxes in dd/MM/yyyy form, as the calendar extenders write them.
        /// Splitting on '/' gives day, month and year at indexes 0, 1 and 2. The start becomes one
        /// second past midnight of its day, and the end becomes 23:59:59 of its day.
        /// </summary>
        private void QueryBT_Click(object sender, EventArgs e)
        {
            // Any exception from parsing, querying or binding is caught by the outer catch, so the
            // page renders without new results or a message.
            try
            {
                #region Get Current Date
                myFrom = new DateTime(
                  Convert.ToInt32(FromDateTB.Text.Split('/')[2]),
                  Convert.ToInt32(FromDateTB.Text.Split('/')[1]),
                  Convert.ToInt32(FromDateTB.Text.Split('/')[0]), 0, 0, 1);
                myTo = new DateTime(
                  Convert.ToInt32(ToDateTB.Text.Split('/')[2]),
                  Convert.ToInt32(ToDateTB.Text.Split('/')[1]),
                  Convert.ToInt32(ToDateTB.Text.Split('/')[0]), 23, 59, 59);
                #endregion
                // The selection is read before Deserialize clears the list, then written back so
                // the chosen tag stays selected in the rebuilt list.
                _Tag_Name = TagList.Text;
                #region Creating GridView Structure
                Deserialize();
                TagList.Text = _Tag_Name;
                Query();
                // The grid binds the DataTable directly, so its columns come from the query
                // result, not from AlarmReportTag.
                GridView.DataSource = _ds.Tables["alarm"];
                #endregion
                #region Set Alignment
                GridView.RowStyle.HorizontalAlign = HorizontalAlign.Center;
                GridView.RowStyle.VerticalAlign = VerticalAlign.Middle;
                GridView.DataBind();
                #endregion
                UpdateValue();
                // An export failure is caught here, so the grid still shows the rows. The Download
                // button is enabled only if Export returns without throwing and wrote a file.
                try
                {
                    // Appends an underscore and the GUID as 32 hex digits without dashes, giving
                    // each query its own file name. In a fresh instance this happens once, so the
                    // name carries a single suffix.
                    _FileName = _FileName + "_" + Guid.NewGuid().ToString("N");
                    Export();
                    ExcelExportBT.Enabled = _TS.Count > 0;
                    // Saving the name lets the Download postback, which is served by a new control
                    // instance, find this query's file.
                    ViewState["ReportFile"] = _FileName;
                }
                catch { }
            }
            catch { }
        }
        #endregion

        #region RenderControl
        /// <summary>
        /// Each child ID gets the control's own ID appended, so several reporters on one page keep
        /// distinct IDs. Each calendar extender targets its text box by that ID and writes the
        /// dd/MM/yyyy format that QueryBT_Click parses.
        /// </summary>
        protected override void CreateChildControls()
        {
            #region Querry Button
            FromDateTB.ID = "FromDateTB" + this.ID;
            this.Controls.Add(FromDateTB);
            ToDateTB.ID = "ToDateTB" + this.ID;
            this.Controls.Add(ToDateTB);


            QueryBT.ID = "QueryBT" + this.ID;
            QueryBT.Text = "Report Query";
            this.Controls.Add(QueryBT);

            ExcelExportBT.ID = "ExcelExportBT" + this.ID;
            ExcelExportBT.Text = "Download";
            this.Controls.Add(ExcelExportBT);

            FromDateCalendar.ID = "FromDateCalendar" + this.ID;
            FromDateCalendar.Format = "dd/MM/yyyy";
            FromDateCalendar.TargetControlID = FromDateTB.ID;
            this.Controls.Add(FromDateCalendar);

            ToDateCalendar.ID = "ToDateCalendar" + this.ID;
            ToDateCalendar.Format = "dd/MM/yyyy";
            ToDateCalendar.TargetControlID = ToDateTB.ID;
            this.Controls.Add(ToDateCalendar);
            #endregion
            #region Tag List
            TagList.ID = "TagList" + this.ID;
            // This item is cleared at once by the Deserialize call at the end of this method.
            TagList.Items.Add("All");
            this.Controls.Add(TagList);
            #endregion
            #region GridView
            GridView.ID = "GridView" + this.ID;
            GridView.HeaderStyle.BackColor = Color.LightBlue;
            this.Controls.Add(GridView);
            #endregion
            base.CreateChildControls();

            // Rebuilds the tag list from AddTag each time the child controls are built.
            Deserialize();
        }
        /// <summary>
        /// Ensures the children exist, then writes an outer full-width table. Its first row holds a
        /// light blue inner table of three rows: labels, date boxes with calendars, and the tag
        /// list with the two buttons. Each inner row has an empty middle cell as a spacer. The
        /// outer second row holds the grid in a cell spanning three columns.
        /// </summary>
        public override void RenderControl(HtmlTextWriter writer)
        {
            #region HTML UI
            this.EnsureChildControls();

            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
            writer.RenderBeginTag(HtmlTextWriterTag.Table);
            {
                #region Date Time

                writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Align, "left");
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
                        writer.AddAttribute(HtmlTextWriterAttribute.Bgcolor, "LightBlue");
                        writer.RenderBeginTag(HtmlTextWriterTag.Table);
                        {
                            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
                            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                            {
                                writer.AddAttribute(HtmlTextWriterAttribute.Align, "left");
                                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                                {
                                    writer.Write("From Date (dd/MM/yyyy):");
                                }
                                writer.RenderEndTag();
                                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                                {
                                }
                                writer.RenderEndTag();
                                writer.AddAttribute(HtmlTextWriterAttribute.Align, "right");
                                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                                {
                                    writer.Write("To Date (dd/MM/yyyy):");
                                }
                                writer.RenderEndTag();
                            }
                            writer.RenderEndTag();
                            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
                            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                            {
                                writer.AddAttribute(HtmlTextWriterAttribute.Align, "left");
                                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                                {
                                    FromDateTB.RenderControl(writer);
                                    FromDateCalendar.RenderControl(writer);
                                }
                                writer.RenderEndTag();
                                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                                {
                                }
                                writer.RenderEndTag();
                                writer.AddAttribute(HtmlTextWriterAttribute.Align, "right");
                                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                                {
                                    ToDateTB.RenderControl(writer);
                                    ToDateCalendar.RenderControl(writer);
                                }
                                writer.RenderEndTag();
                            }
                            writer.RenderEndTag();
                            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
                            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                            {
                                writer.AddAttribute(HtmlTextWriterAttribute.Align, "left");
                                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                                {
                                    TagList.RenderControl(writer);
                                }
                                writer.RenderEndTag();
                                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                                {
                                }
                                writer.RenderEndTag();
                                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                                {
                                    writer.AddAttribute(HtmlTextWriterAttribute.Align, "right");
                                    writer.RenderBeginTag(HtmlTextWriterTag.Table);
                                    {
                                        writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                                        {
                                            writer.AddAttribute(HtmlTextWriterAttribute.Align, "right");
                                            writer.RenderBeginTag(HtmlTextWriterTag.Td);
                                            {
                                                QueryBT.RenderControl(writer);
                                            }
                                            writer.RenderEndTag();
                                            writer.AddAttribute(HtmlTextWriterAttribute.Align, "right");
                                            writer.RenderBeginTag(HtmlTextWriterTag.Td);
                                            {
                                                ExcelExportBT.RenderControl(writer);
                                            }
                                            writer.RenderEndTag();
                                        }
                                        writer.RenderEndTag();
                                    }
                                    writer.RenderEndTag();
                                }
                                writer.RenderEndTag();
                            }
                            writer.RenderEndTag();
                        }
                        writer.RenderEndTag();
                    }
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();

                #endregion

                #region For GridView
                writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
                writer.AddAttribute(HtmlTextWriterAttribute.Align, "left");
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
                    writer.AddAttribute(HtmlTextWriterAttribute.Colspan, "3");
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    {
                        GridView.RenderControl(writer);
                    }
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
                #endregion
            }
            writer.RenderEndTag();
            #endregion
        }
        #endregion

        #endregion
        /// <summary>
        /// Sets an Excel content type and an attachment header, then sends the file by path with
        /// TransmitFile. The file name and path both come from the _FileName and _Path fields.
        /// Response.End stops the rest of the page, so nothing is rendered after the file.
        /// </summary>
        protected void StreamFileToBrowser(string sFileName, byte[] fileBytes)
        {
            HttpContext context = HttpContext.Current;
            context.Response.ContentType = "application/vnd.ms-excel";
            context.Response.AppendHeader("Content-Disposition", "attachment; filename=" + _FileName + ".xls");
            context.Response.TransmitFile(_Path + _FileName + ".xls");
            context.Response.End();
        }
    }

    /// <summary>
    /// One row of the alarm table as read by UpdateValue. HighValue, LowValue and Ack carry the
    /// HighLevel, LowLevel and Acknowledged columns, and every field except Time is text.
    /// </summary>
    public class AlarmReportTag
    {
        public DateTime Time;
        public string TagName;
        public string TagAlias;
        public string Value;
        public string HighValue;
        public string LowValue;
        public string Status;
        public string Ack;
        public AlarmReportTag()
        {
        }
    }

    /// <summary>
    /// Design-time editor for AddTag. It hosts a settings control and moves the serialized tag
    /// string into and out of it.
    /// </summary>
    public class AlarmReporterFormEditor : QUADANIX.ToolExtensions.PropertyEditor.PropertyEditorBase
    {

        /// <summary>
        /// Kept between the two calls so GetEditedValue can read the control that GetEditControl
        /// created.
        /// </summary>
        private Alarm_Reporter_Settings myControl;

        /// <summary>
        /// Loads the property's current string into a new settings control. A null current value
        /// stays null after the cast.
        /// </summary>
        protected override System.Windows.Forms.Control GetEditControl(string PropertyName, object CurrentValue)
        {
            myControl = new Alarm_Reporter_Settings(); //place the UserControl name of your editor for editing
            string s = (string)CurrentValue;
            myControl.SerializeString = s; // Place your Serialization string property from UserControl here
            return myControl;
        }

        /// <summary>
        /// Keeps the old value when no control was created or the edit was canceled. Otherwise it
        /// returns the control's new string.
        /// </summary>
        protected override object GetEditedValue(System.Windows.Forms.Control EditControl, string PropertyName, object OldValue)
        {
            // All editor will always return string after editing 
            if (myControl == null) return OldValue;
            if (myControl.IsCanceled) return OldValue;

            return myControl.SerializeString;
        }
    }
}
