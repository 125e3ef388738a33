/*
 * Queries logged parameter statistics for a date/time range and a set of parameter names, shows
 * them in a grid and exports the last result to an Excel template. Load builds the database
 * connector and exporter and fills the name picker from ParameterNames. Query collects the chosen
 * names and the four date/time pickers and fetches a table. It replaces the table's third column
 * with enum names, rebuilds the grid columns, copies the rows in, and then merges the start and
 * end cells over groups of three rows. A successful query stores the table and enables Export,
 * while an empty or missing result clears the grid and disables Export. While the grid has no
 * rows, its Paint handler draws a placeholder message.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QUADANIX.iEnergyTools.Core;
using QUADANIX.iEnergyTools.Core.Database;
using QUADANIX.ToolExtensions.Control;

namespace QUADANIX.iEnergyTools.Parameter.Reporter
{
    /// <summary>
    /// i: QUADANIX - Parameter Reporter
    /// </summary>
    public partial class iParameterReporter : UserControl
    {
        /// <summary>
        /// Drawn roughly centered over the grid by the Paint handler whenever the grid has no rows.
        /// </summary>
        private const string RESULT_EMPTY_TEXT = "No records available";

        /// <summary>
        /// Holds the result of the last successful query, which is the table Export writes. It is
        /// reset to null when a query returns nothing.
        /// </summary>
        private System.Data.DataTable dataTable;
        private ParameterReportConnector connector;
        private ParameterExporter exporter;

        /// <summary>
        /// Select time unit.
        /// </summary>
        [System.ComponentModel.Category("QUADANIX - Report Settings")]
        [System.ComponentModel.Description("Select time unit.")]
        public TimeUnit TimeUnit { get; set; }

        /// <summary>
        /// Value separator.
        /// </summary>
        [System.ComponentModel.Category("QUADANIX - Report Settings")]
        [System.ComponentModel.Description("Value separator.")]
        public string ValueSeparator
        {
            get { return valueSeparator; }
            set
            {
                // Null or empty values are ignored, so the previous separator is kept.
                if (string.IsNullOrEmpty(value))
                    return;
                valueSeparator = value;
            }
        }
        /// <summary>
        /// Copied to the name picker only in Load, so changes made after the control has loaded do
        /// not reach the picker.
        /// </summary>
        private string valueSeparator = ", ";

        /// <summary>
        /// Settings of database.
        /// </summary>
        [System.ComponentModel.Category("QUADANIX - Database Settings")]
        [System.ComponentModel.Description("Settings of power database.")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public DatabaseSettings DatabaseLog { get; set; } = new DatabaseSettings()
        {
            ServerName = "localhost",
            UserID = "root",
            Password = "YOUR_PASSWORD",
            DatabaseName = "quadanix",
            TableName = "parameter_log"
        };

        /// <summary>
        /// Title of report.
        /// </summary>
        [System.ComponentModel.Category("QUADANIX - Report Settings")]
        [System.ComponentModel.Description("Title of report.")]
        public string Title { get; set; } = "PARAMETER REPORT";

        /// <summary>
        /// Content of report.
        /// </summary>
        [System.ComponentModel.Category("QUADANIX - Report Settings")]
        [System.ComponentModel.Description("Content of report.")]
        public string Content { get; set; } = "QUADANIX Lab";

        /// <summary>
        /// Path of the Excel template of the report.
        /// </summary>
        [System.ComponentModel.Category("QUADANIX - Report Settings")]
        [System.ComponentModel.Description("Path of the Excel template of the report.")]
        public string TemplateFilePath { get; set; } = @"C:\Program Files\CalreZa\QUADANIX\Reports\iEnergyTool_ParameterTemplate.xlsm";

        /// <summary>
        /// Enter the parameter name collection.
        /// </summary>
        [System.ComponentModel.Category("QUADANIX - Report Settings")]
        [System.ComponentModel.Description("Enter the parameter name collection.")]
        public string[] ParameterNames { get; set; } = new string[] { };

        /// <summary>
        /// Convert to DateTime type from dtmFromDate.Value and dtmFromTime.Value.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public DateTime FromDateTime
        {
            // The date comes from the date picker and the time of day from the time picker. For
            // example, a time picker showing 14:30 adds 14 h 30 min to midnight of the chosen day.
            get { return dtmFromDate.Value.Date + dtmFromTime.Value.TimeOfDay; }
            set
            {
                dtmFromDate.Value = value.Date;
                // Giving the time picker the full value is enough, because the getter reads only
                // the time of day from it.
                dtmFromTime.Value = value.Date + value.TimeOfDay;
            }
        }

        /// <summary>
        /// Convert to DateTime type from dtmToDate.Value and dtmToTime.Value.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public DateTime ToDateTime
        {
            get { return dtmToDate.Value.Date + dtmToTime.Value.TimeOfDay; }
            set
            {
                dtmToDate.Value = value.Date;
                dtmToTime.Value = value.Date + value.TimeOfDay;
            }
        }

        /// <summary>
        /// Initializes a new instance of the System.Windows.Forms.UserControl class.
        /// </summary>
        public iParameterReporter()
        {
            InitializeComponent();
            // Init attaches handlers to controls, so it must run after InitializeComponent has
            // created them.
            Init();
        }

        private void Init()
        {
            ckbCheckAll.CheckedChanged += CkbCheckAll_CheckedChanged;
            dgrvParameterCollection.Paint += DgrvQualityCollection_Paint;
            // Columns are built by hand in AddColumnDataGridView and rows are copied in, so
            // automatic column generation is switched off.
            dgrvParameterCollection.AutoGenerateColumns = false;
            btnQuery.Click += (sender, e) => Query();
            btnExport.Click += (sender ,e) => Export();
            // Export stays disabled until a query returns at least one row.
            btnExport.Enabled = false;
        }

        private void Export()
        {
            // Without a stored query result there is nothing to export.
            if (dataTable == null)
                return;
            SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                InitialDirectory = @"C:\",
                Title = "QUADANIX - Parameter Report",
                DefaultExt = "xlsm",
                Filter = "Excel Files|*.xls;*.xlsx;*.xlsm",
                FilterIndex = 2,
            };

            DialogResult r = saveFileDialog.ShowDialog();
            if (r != DialogResult.OK)
                return;
            // The exporter's properties are set just before each export. Edits to Title, Content,
            // TemplateFilePath or the date/time pickers made after the query therefore take
            // effect.
            exporter.Title = Title;
            exporter.Content = Content;
            exporter.FromDateTime = FromDateTime;
            exporter.ToDateTime = ToDateTime;
            exporter.FilePath = saveFileDialog.FileName;
            exporter.TemplateFilePath = TemplateFilePath;
            // The exporter fills the template with the last query result; on success the
            // saved file is opened with its associated program.
            bool ok = exporter.Export(dataTable);
            if (ok)
            {
                System.Diagnostics.Process.Start(saveFileDialog.FileName);
            }
            else
            {
                MessageBox.Show("Export Failed. Please try again.", "QUADANIX", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Creates the connector and exporter and fills the name list; Query and Export both use
        /// the objects created here.
        /// </summary>
        private void ParameterReporter_Load(object sender, EventArgs e)
        {
            try
            {
                // When the control is hosted by one of these design-time processes, setup stops
                // before any database object is created. A failure while reading the process name
                // is swallowed and setup continues.
                if (System.Diagnostics.Process.GetCurrentProcess().ProcessName == "devenv" ||
                    System.Diagnostics.Process.GetCurrentProcess().ProcessName == "VCSExpress" ||
                    System.Diagnostics.Process.GetCurrentProcess().ProcessName == "vbexpress" ||
                    System.Diagnostics.Process.GetCurrentProcess().ProcessName == "WDExpress")
                {
                    return;
                }
            }
            catch
            { }
            connector = new ParameterReportConnector(DatabaseLog);
            exporter = new ParameterExporter();
            ccbxParameterName.Items.AddRange(GetParameterNames());
            ccbxParameterName.MaxDropDownItems = 10;
            ccbxParameterName.ValueSeparator = valueSeparator;
        }

        private string[] GetParameterNames()
        {
            // Drops entries that are empty or only whitespace, then removes exact duplicates. "A"
            // and " A" both survive because Distinct compares the untrimmed strings, and a null
            // entry makes Trim throw.
            return ParameterNames.Where(x => !string.IsNullOrEmpty(x.Trim())).Distinct().ToArray();
        }

        private void CkbCheckAll_CheckedChanged(object sender, EventArgs e)
        {
            // The picker is disabled while "check all" is ticked, because GetQualityNames then
            // uses every item regardless of which are checked.
            ccbxParameterName.Enabled = !ckbCheckAll.Checked;
        }

        private void DgrvQualityCollection_Paint(object sender, PaintEventArgs e)
        {
            // Only an empty grid gets the placeholder; a grid with rows keeps its normal painting.
            if (dgrvParameterCollection.Rows.Count != 0)
                return;

            Graphics g = e.Graphics;
            {
                // The x position estimates the text width as font size times character count. For
                // example, a 791-pixel grid with a 9-point font and 20 characters gives (791 −
                // 180) / 2 = 305.5. The y position centers the text in the height left below the
                // header row.
                g.DrawString(RESULT_EMPTY_TEXT,
                    dgrvParameterCollection.Font,
                    System.Drawing.Brushes.Black,
                    new System.Drawing.PointF((dgrvParameterCollection.Width - dgrvParameterCollection.Font.Size * RESULT_EMPTY_TEXT.Trim().Length) / 2f,
                    (dgrvParameterCollection.Height - dgrvParameterCollection.ColumnHeadersHeight) / 2));
            }
        }

        /// <summary>
        /// One name array drives both the report request and the grid headers, so the headers after
        /// the first three follow the order of the names sent to the report.
        /// </summary>
        private void Query()
        {
            string[] qualityNames = GetQualityNames();
            System.Data.DataTable dt = GetDataTable(qualityNames);
            if (CheckDataTable(dt))
            {
                dataTable = dt;
                btnExport.Enabled = true;
                AddColumnDataGridView(qualityNames);
                UpdateDataGridView(dt);
                FormatDataGridView();
            }
            else
            {
                // CheckDataTable has already cleared the grid's columns and data source, so the
                // empty-grid placeholder appears.
                dataTable = null;
                btnExport.Enabled = false;
            }
        }

        private string[] GetQualityNames()
        {
            // With "check all" ticked every listed item is used; otherwise only the checked items
            // are used.
            var qualityNameCollection = ckbCheckAll.Checked ? ccbxParameterName.Items.Cast<string>() : ccbxParameterName.CheckedItems.Cast<string>();
            return qualityNameCollection.Where(x => !string.IsNullOrEmpty(x.Trim())).Distinct().ToArray();
        }

        /// <summary>
        /// Fetches the report for the current range, names and TimeUnit, then rewrites the third
        /// value of each row from a number to a ParameterDataType name.
        /// </summary>
        private System.Data.DataTable GetDataTable(string[] qualityNames)
        {
            System.Data.DataTable dt = connector.GetReport(new ParameterReportParam()
            {
                FromDateTime = FromDateTime,
                ToDateTime = ToDateTime,
                ParameterNames = qualityNames,
                TimeUnit = TimeUnit,
            });

            // A null result passes straight through, and CheckDataTable then treats it as empty.
            if (dt == null)
                return null;

            foreach (System.Data.DataRow row in dt.Rows)
            {
                // Rows with fewer than three values have no type value and are left unchanged.
                if (row.ItemArray.Length < 3)
                    continue;
                int index;
                // A null cell or a value that does not parse as an integer leaves index at 0, so
                // the row is labelled with the name for 0.
                int.TryParse(row[2] == null ? string.Empty : row[2].ToString(), out index);
                row[2] = Enum.GetName(typeof(ParameterDataType), index);
            }

            return dt;
        }

        private bool CheckDataTable(System.Data.DataTable dataTable)
        {
            // A null table or one with no rows clears the grid and reports failure to Query.
            if (dataTable == null || dataTable?.Rows.Count == 0)
            {
                dgrvParameterCollection.Columns.Clear();
                dgrvParameterCollection.DataSource = null;
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Rebuilds the columns from scratch as Start Time, End Time, Type and then one column per
        /// name. Rows are later added by position, so this order has to match the order of the
        /// table's values.
        /// </summary>
        private void AddColumnDataGridView(string[] qualityNames)
        {
            dgrvParameterCollection.Columns.Clear();

            DataGridViewCellStyle firstColumnCellStyle = new DataGridViewCellStyle()
            {
                BackColor = System.Drawing.Color.LightCyan
            };

            // Spanned columns let FormatDataGridView merge a cell across several rows; both time
            // columns share the light cyan style.
            dgrvParameterCollection.Columns.Add(new DataGridViewTextBoxSpannedColumn()
            {
                HeaderText = "Start Time",
                Width = 140,
                SortMode = DataGridViewColumnSortMode.NotSortable,
                DefaultCellStyle = firstColumnCellStyle,
            });

            dgrvParameterCollection.Columns.Add(new DataGridViewTextBoxSpannedColumn()
            {
                HeaderText = "End Time",
                Width = 140,
                SortMode = DataGridViewColumnSortMode.NotSortable,
                DefaultCellStyle = firstColumnCellStyle,
            });

            dgrvParameterCollection.Columns.Add(new DataGridViewTextBoxColumn()
            {
                HeaderText = "Type",
                Width = 100,
                SortMode = DataGridViewColumnSortMode.NotSortable,
            });

            for (int i = 0; i < qualityNames.Length; i++)
                dgrvParameterCollection.Columns.Add(new DataGridViewTextBoxColumn()
                {
                    HeaderText = qualityNames[i],
                    Width = 100,
                    SortMode = DataGridViewColumnSortMode.NotSortable,
                });
        }

        private void UpdateDataGridView(System.Data.DataTable dataTable)
        {

            // Each row's values are copied in order, so value n lands in grid column n.
            foreach (System.Data.DataRow dataRow in dataTable.Rows)
                dgrvParameterCollection.Rows.Add(dataRow.ItemArray);
        }

        /// <summary>
        /// Treats the rows as groups of three, starting at row 0. The first row of each group gets
        /// start and end cells spanning three rows, and the row just before it gets a one-pixel
        /// divider. With 6 rows, i runs from 0 to 4, so groups start at rows 0 and 3 and row 2 gets
        /// the divider.
        /// </summary>
        private void FormatDataGridView()
        {
            int rowCount = dgrvParameterCollection.RowCount;
            // The loop stops before the last row, so a group that would begin on the final row
            // gets no span.
            for (int i = 0; i < rowCount - 1; i += 1)
            {
                if (i % 3 != 0)
                    continue;

                // Row 0 has no row above it, so only later group starts add a divider.
                if (i > 0)
                    dgrvParameterCollection.Rows[i - 1].DividerHeight = 1;
                // The type check leaves the cell untouched when it is not a spanned cell.
                if (dgrvParameterCollection[0, i] is DataGridViewTextBoxSpannedCell)
                    ((DataGridViewTextBoxSpannedCell)dgrvParameterCollection[0, i]).RowSpan = 3;
                if (dgrvParameterCollection[1, i] is DataGridViewTextBoxSpannedCell)
                    ((DataGridViewTextBoxSpannedCell)dgrvParameterCollection[1, i]).RowSpan = 3;
            }
        }
    }
}
