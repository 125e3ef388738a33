/*
 * Lets a user pick a date-time range and a tag, pulls the matching rows from a MySQL table, and
 * draws them as an area chart in an ASP.NET composite control. Deserialize splits the
 * pipe-separated AddTag string into one HistoricalTimeStampList per tag and fills the tag
 * drop-down from the same string. On a Query click, the handler parses both text boxes and runs
 * Query to fill the shared DataSet. It then copies each tag's column into its list through
 * UpdateValue and shapes a DataTable, which PostTrend fills and hands to the chart. Connection
 * settings and the tag string live in ViewState, RenderControl lays the child controls out in
 * nested tables, and the editors at the end serve design-time property editing.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI;
using QUADANIX.iWinTools;
using QUADANIX.ToolExtensions.PropertyEditor;
using QUADANIX.ToolExtensions;
using MySql.Data.MySqlClient;
using AjaxControlToolkit;

using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Resources;
using GoogleChartsNGraphsControls;

namespace QUADANIX.iWebTools
{
    /// <summary>
    /// Composite web control whose lasting state is what ViewState keeps (connection properties and
    /// AddTag); the fields below start fresh with each new instance.
    /// </summary>
    [ToolboxData("<{0}:iHistoricalTrend runat=server></{0}:iHistoricalTrend>")]
    public class iHistoricalTrend : CompositeControl
    {
        /// <summary>
        /// Holds the SELECT text that Query builds, not the connection string; the connection
        /// string is set straight onto _conn.
        /// </summary>
        protected string _conn_str; 
        /// <summary>
        /// Filled by Query with a table named "dl"; UpdateValue reads that one table for every tag.
        /// </summary>
        protected DataSet _ds;
        /// <summary>
        /// Bounds parsed from the two text boxes in QueryBT_Click; Query sends both as inclusive
        /// limits.
        /// </summary>
        protected DateTime myFrom, myTo;
        private List<TimelineEvent> evts;
        
        // (Properties) mySQL Data's Attributes
        [DescriptionAttribute("The Name or IP of mySQL Database Server")]
        [Browsable(true)]
        [CategoryAttribute("QUADANIX Database")]
        public string mySQLServerName
        {
            // Like the other connection properties, the getter casts the ViewState entry and falls
            // back to a fixed default only when the entry is null, so an empty string set
            // explicitly is returned as is.
            get
            {
                String s = (String)ViewState["mySQLServerName"];
                return ((s == null) ? "localhost" : s);
            }
            set { ViewState["mySQLServerName"] = value; }
        }
        [DescriptionAttribute("The Name of mySQL Database")]
        [Browsable(true)]
        [CategoryAttribute("QUADANIX Database")]
        public string DatabaseName
        {
            get
            {
                String s = (String)ViewState["DatabaseName"];
                return ((s == null) ? "QUADANIX" : s);
            }
            set { ViewState["DatabaseName"] = value; }
        }
        [DescriptionAttribute("The Name of DataTable")]
        [Browsable(true)]
        [CategoryAttribute("QUADANIX Database")]
        public string TableName
        {
            get
            {
                String s = (String)ViewState["TableName"];
                return ((s == null) ? "datalog" : s);
            }
            set { ViewState["TableName"] = value; }
        }
        [DescriptionAttribute("Username for Login Authentication")]
        [Browsable(true)]
        [CategoryAttribute("QUADANIX Database")]
        public string User
        {
            get
            {
                String s = (String)ViewState["User"];
                return ((s == null) ? "root" : s);
            }
            set { ViewState["User"] = value; }
        }
        [DescriptionAttribute("Password for Login Authentication")]
        [Browsable(true)]
        [CategoryAttribute("QUADANIX Database")]
        public string Password
        {
            get
            {
                String s = (String)ViewState["Password"];
                return ((s == null) ? "YOUR_PASSWORD" : s);
            }
            set { ViewState["Password"] = value; }
        }

        protected override void OnInit(EventArgs e)
        {
            // View state carries User and Password along with the other settings, so the page is
            // asked to encrypt it; when Page is null the request is skipped.
            base.OnInit(e);
            if (Page != null)
                Page.RegisterRequiresViewStateEncryption();
        }
        /// <summary>
        /// Pipe-separated column names, so "A|B" yields two tags; edited at design time through
        /// HistoricalTrendFormEditor.
        /// </summary>
        [DescriptionAttribute("Add Tags for data querying")]
        [Editor(typeof(HistoricalTrendFormEditor), typeof(UITypeEditor))]
        [CategoryAttribute("QUADANIX Settings")]
        public string AddTag
        {
            get
            {
                String s = (String)ViewState["AddTag"];
                return ((s == null) ? string.Empty : s);
            }
            set { ViewState["AddTag"] = value; }
        }
        // Method: Serialization
        protected List<HistoricalTimeStampList> _TSL = new List<HistoricalTimeStampList>();
        /// <summary>
        /// Rebuilds both _TSL and the drop-down from AddTag, clearing them first so repeated calls
        /// don't pile up duplicates. Split always returns at least one element, so _TSL is never
        /// empty afterwards, which PostTrend relies on when it reads _TSL[0]; an empty AddTag gives
        /// one tag named by the empty string. For example, "A|B" gives items All, A, B with All
        /// shown, while "A" gives just A, selected.
        /// </summary>
        private void Deserialize()
        {
            try
            {
                string[] myAddTag = AddTag.Split('|');
                _TSL.Clear();
                TagList.Items.Clear();
                // Add "All" item to drop list
                if (myAddTag.Length > 1) { TagList.Items.Add("All"); TagList.Text = "All"; }
                foreach (string ss in myAddTag)
                {
                    HistoricalTimeStampList myTSvalues = new HistoricalTimeStampList();
                    TagList.Items.Add(ss);
                    if (myAddTag.Length == 1) { TagList.Text = ss; }
                    // Deserres values
                    myTSvalues.ColumnName = ss;
                    // Every tag gets the same fixed style, overwriting the Blue/Green defaults of
                    // HistoricalTimeStampList.
                    myTSvalues.LineColor = System.Drawing.Color.Red;
                    myTSvalues.FillColor = System.Drawing.Color.Red;
                    myTSvalues.TrendWidth = "3";
                    myTSvalues.TrendType = "Line";
                    _TSL.Add(myTSvalues);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        // Method: Query from Database
        public void Query()
        {
            try
            {
                // The connection string is rebuilt from the ViewState properties on each call, so
                // property changes take effect at the next query.
                _conn.ConnectionString = "server=" + mySQLServerName + ";user id=" + User + ";password=" + Password + ";database=" + DatabaseName;
                _conn.Open();
                // A fresh DataSet per query keeps rows from an earlier range out of table "dl".
                _ds = new DataSet();
                // Selects every column of rows whose Datetime lies between myFrom and myTo
                // inclusive; the bounds go in as parameters, while the table name is joined into
                // the text.
                _conn_str = "SELECT * FROM " + TableName + " WHERE Datetime >= @from AND Datetime <= @to";
                _adp.SelectCommand = new MySqlCommand(_conn_str, _conn);
                // Both bounds are formatted with the invariant culture as yyyy-MM-dd HH:mm:ss, so
                // the sent text does not depend on the server culture.
                _adp.SelectCommand.Parameters.AddWithValue("@from", myFrom.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                _adp.SelectCommand.Parameters.AddWithValue("@to", myTo.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                _adp.Fill(_ds, "dl");
                _conn.Close();
            }
            catch (Exception)
            {
            }
        }
        // UpdateValue from Database
        private void UpdateValue(HistoricalTimeStampList ht)
        {
            // Copies the tag's column from every row of "dl" into its TSList in row order, paired
            // with that row's Datetime. Because each tag reads the same rows in the same order,
            // index i means the same row across all tags, which PostTrend depends on. A missing
            // table or column throws and is swallowed after the Clear, leaving the list empty.
            try
            {
                DataTable _dt = _ds.Tables["dl"];
                ht.TSList.Clear();
                TimeStamp TS;
                foreach (DataRow dr in _dt.Rows)
                {
                    TS = new TimeStamp();
                    TS.Time = Convert.ToDateTime(dr["Datetime"]);
                    // Values stay strings here; conversion to double happens in PostTrend.
                    TS.Value = Convert.ToString(dr[ht.ColumnName]);
                    ht.TSList.Add(TS);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Child controls exist from construction so event handlers can be wired in the
        /// constructor; CreateChildControls adds them to Controls.
        /// </summary>
        public TextBox FromDateTB = new TextBox();
        public CalendarExtender FromDateCalendar = new CalendarExtender();
        public TextBox ToDateTB = new TextBox();
        public CalendarExtender ToDateCalendar = new CalendarExtender();
        public DropDownList TagList = new DropDownList();
        public GVAreaChart HisTrend = new GVAreaChart();
        public Button QueryBT = new Button();
        /// <summary>
        /// Reused by every Query call; only its connection string is reset each time.
        /// </summary>
        protected MySqlConnection _conn = new MySqlConnection();
        protected MySqlDataAdapter _adp = new MySqlDataAdapter();

        protected DataTable dt = null;

        public iHistoricalTrend()
        {
            try
            {
                // When the process name is one of the four listed, the constructor returns before
                // wiring the Click and SelectedIndexChanged handlers, so in those hosts pressing
                // Query does nothing. A failure reading the process name takes the same early
                // exit.
                if (Process.GetCurrentProcess().ProcessName == "devenv" || Process.GetCurrentProcess().ProcessName == "VCSExpress" || Process.GetCurrentProcess().ProcessName == "vbexpress" || Process.GetCurrentProcess().ProcessName == "WDExpress")//USE If You Power Off The Design-Time Execution Of Code That Shouldn't Be Executed While It
                    return;
            }
            catch { return; }
            QueryBT.Click += new EventHandler(QueryBT_Click);
            TagList.SelectedIndexChanged += new EventHandler(TagList_SelectedIndexChanged);
        }
        protected string _sv = "";
        /// <summary>
        /// Starts as "All" on each new instance and changes only when the drop-down raises
        /// SelectedIndexChanged, which ASP.NET raises before the button's Click on the same
        /// postback, so QueryBT_Click sees the new choice.
        /// </summary>
        private string _SelectedItem = "All";
        private void TagList_SelectedIndexChanged(object sender, EventArgs e)
        {
            _SelectedItem = TagList.SelectedItem.Text;
        }
        private void PostTrend()
        {
            // Fills dt, whose columns QueryBT_Click has already created, with one row per entry of
            // the first tag's list, then passes it to the chart. In the "All" case value j+1 lines
            // up with column j+1 because the columns were added in TagList order, which matches
            // _TSL order from Deserialize. Example with tags A and B holding "1.5" and "2" at
            // index i: the row becomes [time text, 1.5, 2.0]. A value that won't convert, or a
            // list shorter than the first, throws inside the per-row try and drops only that row.
            try
            {
               if (_SelectedItem == "All") 
               {
                   // Add all item to dt
                   for (int i = 0; i < _TSL[0].TSList.Count; i++)
                   {
                       // Create value for dt
                       object[] v = new object[_TSL.Count + 1];
                       // Time goes into the string DateTime column in the same day-first pattern
                       // the text boxes use.
                       v[0] = _TSL[0].TSList[i].Time.ToString("dd/MM/yyyy HH:mm:ss");
                       try
                       {
                           for (int j = 0; j < _TSL.Count; j++)
                           {
                               v[j + 1] = Convert.ToDouble(_TSL[j].TSList[i].Value);
                           }
                           dt.Rows.Add(v);
                       }
                       catch { }
                   }    
               }
                else
               {
                   // Add selected item to dt
                   for (int i = 0; i < _TSL[0].TSList.Count; i++)
                   {   // Create value for dt
                       // Single-tag row: the time plus the value from whichever list has the
                       // selected column name.
                       object[] v = new object[2];
                       v[0] = _TSL[0].TSList[i].Time.ToString("dd/MM/yyyy HH:mm:ss");
                       try
                       {
                           for (int j = 0; j < _TSL.Count; j++)
                           {
                               if (_TSL[j].ColumnName == _SelectedItem)
                               v[1] = Convert.ToDouble(_TSL[j].TSList[i].Value); 
                           }
                               dt.Rows.Add(v);
                       }
                       catch { }
                   }    
               }
                HisTrend.ChartData(dt);
             }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        // Event: Query
        public void QueryBT_Click(object sender, EventArgs e)
        {
            // Runs the pipeline in order: parse the range, rebuild tags, query, copy columns,
            // shape the table, fill it. Any exception anywhere is swallowed, so bad input or a
            // failed step leaves the chart without new data.
            try
            {
                string[] tmpFromDate1 = FromDateTB.Text.Split(' ');
                string[] tmpToDate1 = ToDateTB.Text.Split(' ');
                // Each box must read day/month/year, a space, then hour:minute:second; fields are
                // picked by position (year is the third slash field, day the first), trimmed and
                // converted. A missing space or field, or a non-number, throws, and an impossible
                // value such as month 13 makes the DateTime constructor throw.
                myFrom = new DateTime(Convert.ToInt32(tmpFromDate1[0].Split('/')[2].Trim()), Convert.ToInt32(tmpFromDate1[0].Split('/')[1].Trim()), Convert.ToInt32(tmpFromDate1[0].Split('/')[0].Trim()), Convert.ToInt32(tmpFromDate1[1].Split(':')[0].Trim()), Convert.ToInt32(tmpFromDate1[1].Split(':')[1].Trim()), Convert.ToInt32(tmpFromDate1[1].Split(':')[2].Trim()));
                myTo = new DateTime(Convert.ToInt32(tmpToDate1[0].Split('/')[2].Trim()), Convert.ToInt32(tmpToDate1[0].Split('/')[1].Trim()), Convert.ToInt32(tmpToDate1[0].Split('/')[0].Trim()), Convert.ToInt32(tmpToDate1[1].Split(':')[0].Trim()), Convert.ToInt32(tmpToDate1[1].Split(':')[1].Trim()), Convert.ToInt32(tmpToDate1[1].Split(':')[2].Trim()));
                // Deserialize rebuilds TagList here and resets its shown text, but _SelectedItem
                // was already captured by the change event.
                Deserialize();
                Query();
                foreach (HistoricalTimeStampList ht in _TSL)
                {
                    UpdateValue(ht);
                }
                dt = new DataTable("Historical Trend");
                // Layout is a string DateTime column, then one double column per tag or just the
                // selected one, matching the arrays PostTrend builds.
                dt.Columns.Add("DateTime", typeof(string));
                if (_SelectedItem == "All")
                {
                    foreach (ListItem li in TagList.Items)
                    { if (li.Text != "All") dt.Columns.Add(li.Text, typeof(double)); }
                }
                else { dt.Columns.Add(_SelectedItem, typeof(double)); }

                PostTrend();           
            }
            catch { }
        }
        protected override void CreateChildControls()
        {

            // Each child's ID gets this control's ID appended so several instances on one page
            // don't share IDs; a text box ID is set before its calendar's TargetControlID points
            // at it.
            FromDateTB.ID = "FromDateTB" + this.ID;
            this.Controls.Add(FromDateTB);
            ToDateTB.ID = "ToDateTB" + this.ID;
            this.Controls.Add(ToDateTB);
            FromDateCalendar.ID = "FromDateCalendar" + this.ID;
            // Same dd/MM/yyyy HH:mm:ss pattern that QueryBT_Click parses and the labels show.
            FromDateCalendar.Format = "dd/MM/yyyy HH:mm:ss";
            FromDateCalendar.TargetControlID = FromDateTB.ID;
            this.Controls.Add(FromDateCalendar);
            ToDateCalendar.ID = "ToDateCalendar" + this.ID;
            ToDateCalendar.Format = "dd/MM/yyyy HH:mm:ss";
            ToDateCalendar.TargetControlID = ToDateTB.ID;
            this.Controls.Add(ToDateCalendar);
            TagList.ID = "TagList" + this.ID;
            // The closing Deserialize call clears the items, so what remains is what it adds from
            // AddTag.
            TagList.Items.Add("All");
            this.Controls.Add(TagList);
            QueryBT.ID = "QueryBT" + this.ID;
            QueryBT.Text = "Query";
            this.Controls.Add(QueryBT);
            // TrendPlot
            HisTrend.ID = "HisTrend" + this.ID;
            this.Controls.Add(HisTrend);
            base.CreateChildControls();
            // Deserialize Value
            Deserialize();
        }
        [SuppressMessage("Microsoft.Usage", "CA2232:MarkWindowsFormsEntryPointsWithStaThread")]
        public override void RenderControl(HtmlTextWriter writer)
        {
            // Writes the layout directly and renders each child explicitly; EnsureChildControls
            // first guarantees the children exist and are configured. Every RenderBeginTag needs
            // its own RenderEndTag in matching order, so adding a cell means adding both calls.
            EnsureChildControls();

            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
            writer.RenderBeginTag(HtmlTextWriterTag.Table);

            writer.RenderBeginTag(HtmlTextWriterTag.Tr);

            writer.AddAttribute(HtmlTextWriterAttribute.Align, "center");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);           
            
            // Light-blue panel with three rows: labels, the two date inputs each followed by its
            // calendar, and the tag list beside the Query button; the empty middle cell in each
            // row only spaces the left and right cells apart.
            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
            writer.AddAttribute(HtmlTextWriterAttribute.Bgcolor, "LightBlue");
            writer.RenderBeginTag(HtmlTextWriterTag.Table);
            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "left");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.Write("From Date (dd/MM/yyyy HH:mm:ss):");
            writer.RenderEndTag();
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "right");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.Write("To Date (dd/MM/yyyy HH:mm:ss):");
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
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "left");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            TagList.RenderControl(writer);
            writer.RenderEndTag();
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "right");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            QueryBT.RenderControl(writer);
            writer.RenderEndTag();
            writer.RenderEndTag();
            // Closes the panel table, then the cell and row of the outer table that hold it.
            writer.RenderEndTag();

            writer.RenderEndTag();

            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
            // Second outer row: the chart inside its own full-width table.
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);

            writer.AddAttribute(HtmlTextWriterAttribute.Align, "center");
            writer.RenderBeginTag(HtmlTextWriterTag.Td); // START Base

            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
            writer.RenderBeginTag(HtmlTextWriterTag.Table);
            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            HisTrend.RenderControl(writer);
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderEndTag();

            writer.RenderEndTag(); // End Base
            writer.RenderEndTag();
            writer.RenderEndTag();
        }
    }
    /// <summary>
    /// One tag's series: the column it reads, its time/value list, and styling. UpdateValue clears
    /// TSList rather than replacing it, so the same list object persists across queries.
    /// </summary>
    public class HistoricalTimeStampList
    {
        // Fields
        protected string _ColumnName;
        public string ColumnName
        { set { _ColumnName = value; } get { return _ColumnName; } }
        protected List<TimeStamp> _TSList = new List<TimeStamp>();
        public List<TimeStamp> TSList
        { set { _TSList = value; } get { return _TSList; } }
        protected Color _LineColor = Color.Blue;
        public Color LineColor
        { set { _LineColor = value; } get { return _LineColor; } }
        protected string _TrendType;
        public string TrendType
        { set { _TrendType = value; } get { return _TrendType; } }
        protected Color _FillColor = Color.Green;
        public Color FillColor
        { set { _FillColor = value; } get { return _FillColor; } }
        protected string _TrendWidth;
        public string TrendWidth
        { set { _TrendWidth = value; } get { return _TrendWidth; } }
    }
    /// <summary>
    /// A single sample; Value stays text until PostTrend converts it.
    /// </summary>
    public class TimeStamp
    {
        protected DateTime _Time;
        protected string _Value;
        public DateTime Time
        { set { _Time = value; } get { return _Time; } }
        public string Value
        { set { _Value = value; } get { return _Value; } }
    }
    public class HistoricalTrendFormEditor : QUADANIX.ToolExtensions.PropertyEditor.PropertyEditorBase
    {
        // Fields
        private Historical_Trend_Settings myControl;

        // Methods
        protected override System.Windows.Forms.Control GetEditControl(string PropertyName, object CurrentValue)
        {
            // Design-time editor for AddTag: the settings control is seeded with the current
            // string through SerializeString, and GetEditedValue reads it back from there.
            myControl = new Historical_Trend_Settings();
            string tmp = ((String)CurrentValue);
            myControl.SerializeString = tmp;
            return myControl;
        }

        protected override object GetEditedValue(System.Windows.Forms.Control EditControl, string PropertyName, object OldValue)
        {
            // Returning OldValue when no control was made or the dialog was canceled leaves the
            // property unchanged.
            if (myControl == null)
                return OldValue;
            if (myControl.IsCanceled)
                return OldValue;
            return myControl.SerializeString;
        }
    }

    // Represents an editor that enables the user to select Yes or No from a drop-down list.
    public class HistoricalTrendListBoxEditor1 : QUADANIX.ToolExtensions.PropertyEditor.PropertyEditorBase
    {
        // Fields
        private System.Windows.Forms.ListBox myListBox;

        // Methods
        protected override System.Windows.Forms.Control GetEditControl(string PropertyName, object CurrentValue)
        {
            myListBox = new System.Windows.Forms.ListBox();
            myListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            myListBox.Items.Clear();
            myListBox.Items.Add("Yes");
            myListBox.Items.Add("No");
            // FindString returns -1 when the current value matches neither item, which leaves
            // nothing selected.
            myListBox.SelectedIndex = myListBox.FindString((String)CurrentValue);
            myListBox.Height = myListBox.PreferredHeight;
            // A click closes the drop-down, and GetEditedValue then returns the clicked item's
            // text.
            myListBox.Click += new EventHandler(myListBox_Click);
            return myListBox;
        }

        protected override object GetEditedValue(System.Windows.Forms.Control EditControl, string PropertyName, object OldValue)
        {
            return myListBox.Text;
        }

        // Hanlder - click a item
        void myListBox_Click(object sender, EventArgs e)
        {
            base.CloseDropDownWindow();
        }
    }
}
