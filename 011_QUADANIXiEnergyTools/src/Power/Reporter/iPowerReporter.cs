/*
 * A user control that queries logged energy and price records for a chosen time range and set of
 * group names, then shows them as two grids, two stacked-column charts and two total boxes, and
 * can export the last result to an Excel file. The Query button sends the same range, names and
 * time unit to the connector twice, once for per-device rows and once for per-group rows; the
 * controller turns the device rows into nested time, group and device data. The grids, charts and
 * totals are filled from that data. The last successful result is kept in fields so that Export
 * can use it later. The connector, controller and exporter are created in the Load handler, so
 * querying depends on Load having run outside the designer.
 */
using System;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using QUADANIX.ToolExtensions;
using QUADANIX.ToolExtensions.Control;
using QUADANIX.ToolExtensions.ExtensionMethods;
using System.Windows.Forms.DataVisualization.Charting;
using QUADANIX.iEnergyTools.Core;
using QUADANIX.iEnergyTools.Core.Database;

namespace QUADANIX.iEnergyTools.Power.Reporter
{
    public partial class iPowerReporter : UserControl
    {
        #region Constant
        /// <summary>
        /// Drawn by the two Paint handlers over an empty grid; its character count also feeds their
        /// centring estimate.
        /// </summary>
        private const string RESULT_EMPTY_TEXT = "No records available";
        #endregion

        #region Field

        /// <summary>
        /// Result of the last query that returned both data sets; null after a query that did not,
        /// and Export does nothing while it is null.
        /// </summary>
        private ReportData reportData;

        /// <summary>
        /// Built once in the Load handler from DatabaseLog, so later changes to DatabaseLog do not
        /// reach an existing connector.
        /// </summary>
        private PowerReportConnector connector;
        private PowerReportController controller;
        private PowerExporter exporter;

        /// <summary>
        /// Group table from the last successful query; its type column already holds enum names,
        /// not numbers, when it reaches the exporter.
        /// </summary>
        private DataTable dataTableGroup;

        #endregion

        #region Design

        #region Report Settings

        /// <summary>
        /// Passed to the exporter just before each export, as is Content.
        /// </summary>
        [Category("QUADANIX - Report Settings")]
        [Description("Title of report.")]
        public string Title { get; set; } = "POWER REPORT";
        [Category("QUADANIX - Report Settings")]
        [Description("Content of report.")]
        public string Content { get; set; } = "QUADANIX Lab";
        /// <summary>
        /// Handed unchanged to the exporter on every export.
        /// </summary>
        [Category("QUADANIX - Report Settings")]
        [Description("Path of the Excel template of the report.")]
        public string TemplateFilePath { get; set; } = @"C:\Program Files\CalreZa\QUADANIX\Reports\iEnergyTool_EnergyTemplate.xlsm";
        #endregion

        #region Data Settings
        /// <summary>
        /// Sent as the time unit in both report queries.
        /// </summary>
        [Category("QUADANIX - Database Settings")]
        [Description("Select time unit.")]
        public TimeUnit TimeUnit { get; set; }
        [Category("QUADANIX - Data Settings")]
        [Description("Settings of power database.")]
        public string EnergyUnit { get; set; } = "kWh";
        [Category("QUADANIX - Data Settings")]
        [Description("Settings of power database.")]
        public string PriceUnit { get; set; } = "VND";
        /// <summary>
        /// Used as the precision of the "N" format for the two total boxes, e.g. 3 gives "N3".
        /// </summary>
        [Category("QUADANIX - Data Settings")]
        [Description("Number of decimal places.")]
        public int DecimalPlaces { get; set; } = 3;

        /// <summary>
        /// Copied into the name combo box only in the Load handler.
        /// </summary>
        [Category("QUADANIX - Database Settings")]
        [Description("Value separator.")]
        public string ValueSeparator
        {
            get { return valueSeparator; }
            set
            {
                // Null or empty input is ignored, so the previous separator stays in use.
                if (string.IsNullOrEmpty(value)) { return; }
                valueSeparator = value;
            }
        }
        string valueSeparator = ", ";

        [Category("QUADANIX - Database Settings")]
        [Description("Settings of power database.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DatabaseSettings DatabaseLog { get; set; } = new DatabaseSettings
        {
            ServerName = "localhost",
            UserID = "root",
            Password = "YOUR_PASSWORD",
            DatabaseName = "quadanix",
            TableName = "power_log"
        };

        /// <summary>
        /// Read only in the Load handler to fill the name list; blank and repeated entries are
        /// dropped there.
        /// </summary>
        [Category("QUADANIX - Database Settings")]
        [Description("Enter the group name collection.")]
        public string[] GroupNames { get; set; } = new string[] { };

        /// <summary>
        /// Joins two pickers: the date part comes from the date picker and the time of day from the
        /// time picker, e.g. a time picker showing 08:30 adds 8.5 hours to the chosen date's
        /// midnight.
        /// </summary>
        [Browsable(false)]
        public DateTime FromDateTime
        {
            get { return (dtmFromDate.Value.Date + dtmFromTime.Value.TimeOfDay); }
            set
            {
                // The time picker gets the full value, not only its time, though only its time of
                // day is read back.
                dtmFromDate.Value = value.Date;
                dtmFromTime.Value = value.Date + value.TimeOfDay;
            }
        }
        [Browsable(false)]
        public DateTime ToDateTime
        {
            // Built the same way as FromDateTime from the "To" date and time pickers.
            get { return (dtmToDate.Value.Date + dtmToTime.Value.TimeOfDay); }
            set
            {
                dtmToDate.Value = value.Date;
                dtmToTime.Value = value.Date + value.TimeOfDay;
            }
        }

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Layout must exist before Init wires its events, so the order of these two calls matters.
        /// </summary>
        public iPowerReporter()
        {
            InitializeComponent();
            Init();
        }

        #endregion

        #region Method

        #region Initializer

        /// <summary>
        /// Wires events in code rather than in the layout; with AutoGenerateColumns off, both grids
        /// show only the columns added by the column builders.
        /// </summary>
        private void Init()
        {
            ckbCheckAll.CheckedChanged += CkbCheckAll_CheckedChanged;

            dgrvGroup.Paint += DgrvGroup_Paint;
            dgrvGroup.AutoGenerateColumns = false;

            dgrvPower.Paint += DgrvPower_Paint;
            dgrvPower.AutoGenerateColumns = false;

            btnQuery.Click += (sender, e) => Query();
            btnExport.Click += (sender, e) => Export();
            // Stays disabled until a query returns both data sets.
            btnExport.Enabled = false;
        }

        /// <summary>
        /// Builds the data objects and fills the name list only at run time.
        /// </summary>
        private void PowerReporter_Load(object sender, EventArgs e)
        {
            try
            {
                // When running inside one of these development host processes the method returns
                // early, leaving connector, controller and exporter null.
                if (Process.GetCurrentProcess().ProcessName == "devenv" ||
                    Process.GetCurrentProcess().ProcessName == "VCSExpress" ||
                    Process.GetCurrentProcess().ProcessName == "vbexpress" ||
                    Process.GetCurrentProcess().ProcessName == "WDExpress")
                { return; }
            }
            catch { }

            connector = new PowerReportConnector(DatabaseLog);
            controller = new PowerReportController();
            exporter = new PowerExporter();

            ccbxPowerName.Items.AddRange(GetGroupNames());
            ccbxPowerName.MaxDropDownItems = 10;
            ccbxPowerName.ValueSeparator = valueSeparator;
        }
        #endregion

        #region Event

        /// <summary>
        /// Drops null-free entries that are empty or whitespace, then removes exact duplicates; the
        /// check trims but the kept names do not, so " A" and "A" both remain.
        /// </summary>
        private string[] GetGroupNames()
        {
            return GroupNames.Where(x => !string.IsNullOrEmpty(x.Trim())).Distinct().ToArray();
        }

        /// <summary>
        /// While "check all" is ticked the combo box is disabled because GetPowerNames then takes
        /// every item regardless of what is checked.
        /// </summary>
        private void CkbCheckAll_CheckedChanged(object sender, EventArgs e)
        {
            ccbxPowerName.Enabled = !ckbCheckAll.Checked;
        }

        /// <summary>
        /// Draws the empty-result text only when the grid has no rows.
        /// </summary>
        private void DgrvGroup_Paint(object sender, PaintEventArgs e)
        {
            if (dgrvGroup.Rows.Count != 0) return;

            Graphics g = e.Graphics;
            {
                // Text width is estimated as font size times character count: with a 9-point font
                // and 20 characters that is 180, so on a 743-wide grid x = (743 - 180) / 2 =
                // 281.5; y centres within the height left after the header row.
                g.DrawString(RESULT_EMPTY_TEXT, dgrvGroup.Font, Brushes.Black, new PointF((dgrvGroup.Width - (dgrvGroup.Font.Size * RESULT_EMPTY_TEXT.Trim().Length)) / 2, (dgrvGroup.Height - dgrvGroup.ColumnHeadersHeight) / 2));
            }
        }

        /// <summary>
        /// Same empty-result drawing as the group grid, for the device grid.
        /// </summary>
        private void DgrvPower_Paint(object sender, PaintEventArgs e)
        {
            if (dgrvPower.Rows.Count != 0) return;

            Graphics g = e.Graphics;
            {
                g.DrawString(RESULT_EMPTY_TEXT, dgrvPower.Font, Brushes.Black, new PointF((dgrvPower.Width - (dgrvPower.Font.Size * RESULT_EMPTY_TEXT.Trim().Length)) / 2, (dgrvPower.Height - dgrvPower.ColumnHeadersHeight) / 2));
            }
        }

        #endregion

        #region Query
        /// <summary>
        /// Columns and chart series are rebuilt from the selected names before the results are
        /// checked, so old content is replaced even when the query yields nothing.
        /// </summary>
        private void Query()
        {
            string[] powerNames = GetPowerNames();

            DataTable dataTablePower = connector.GetPowerReport(new PowerReportParam()
            {
                FromDateTime = FromDateTime,
                ToDateTime = ToDateTime,
                GroupNames = powerNames,
                TimeUnit = TimeUnit
            });
            DataTable dataTableGroup = connector.GetGroupReport(new PowerReportParam()
            {
                FromDateTime = FromDateTime,
                ToDateTime = ToDateTime,
                GroupNames = powerNames,
                TimeUnit = TimeUnit
            });

            // Only the device table is shaped into nested time, group and device data; the group
            // table goes to its grid as rows.
            ReportData reportData = controller.GetReportData(dataTablePower);
            AddColumnPowerGridView();
            AddColumnPowerGridView(powerNames);
            // Must run before UpdateChart, which looks up series by group name and by "(Total)".
            AddSeriesChart(powerNames);

            if (CheckReportData(reportData, dataTableGroup))
            {
                UpdateTotal(reportData);
                UpdatePowerGridView(reportData);
                UpdateChart(reportData);
                UpdateGroupGridView(dataTableGroup);

                // Both results are stored only together here, and cleared together in the other
                // branch, so Export never sees one without the other.
                this.dataTableGroup = dataTableGroup;

                this.reportData = reportData;
                btnExport.Enabled = true;
            }
            else
            {
                this.reportData = null;
                this.dataTableGroup = null;
                btnExport.Enabled = false;
            }
        }

        /// <summary>
        /// With "check all" ticked every item is used, otherwise only checked items; blanks are
        /// dropped and exact duplicates removed.
        /// </summary>
        private string[] GetPowerNames()
        {
            var powerNames = ckbCheckAll.Checked ? ccbxPowerName.Items.Cast<string>() : ccbxPowerName.CheckedItems.Cast<string>();

            return powerNames.Where(x => !string.IsNullOrEmpty(x.Trim())).Distinct().ToArray();
        }

        /// <summary>
        /// Both results must be non-null; an empty table still counts as data.
        /// </summary>
        private bool CheckReportData(ReportData reportData, DataTable dataTableGroup)
        {
            if (reportData == null || dataTableGroup == null) return false;
            return true;
        }

        private void UpdateTotal(ReportData reportData)
        {
            // "N" formatting adds group separators, e.g. 1234.5 with DecimalPlaces 3 gives
            // "1,234.500" in a culture using those separators, then the unit is appended in
            // brackets.
            string totalEnergy = reportData.TotalEnergy.ToString($"N{DecimalPlaces}");
            string totalPrice = reportData.TotalPrice.ToString($"N{DecimalPlaces}");

            txtEnergy.Text = totalEnergy + " (" + EnergyUnit + ")";
            txtPrice.Text = totalPrice + " (" + PriceUnit + ")";
        }

        #endregion

        #region GridView

        /// <summary>
        /// Despite its name this overload fills the group grid: four fixed columns, then one column
        /// per selected name in selection order.
        /// </summary>
        private void AddColumnPowerGridView(string[] powerNames)
        {
            dgrvGroup.Columns.Clear();

            DataGridViewCellStyle notSortableStyle = new DataGridViewCellStyle { BackColor = Color.LightCyan };

            // The spanned column type lets cells be merged over rows; the light cyan style marks
            // the two time columns.
            dgrvGroup.Columns.Add(new DataGridViewTextBoxSpannedColumn { HeaderText = "Start Time", Width = 140, SortMode = DataGridViewColumnSortMode.NotSortable, DefaultCellStyle = notSortableStyle });
            dgrvGroup.Columns.Add(new DataGridViewTextBoxSpannedColumn { HeaderText = "End Time", Width = 140, SortMode = DataGridViewColumnSortMode.NotSortable, DefaultCellStyle = notSortableStyle });
            dgrvGroup.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Type", Width = 120, SortMode = DataGridViewColumnSortMode.NotSortable });
            dgrvGroup.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Total", Width = 120, SortMode = DataGridViewColumnSortMode.NotSortable });

            for (int i = 0; i < powerNames.Length; i++)
                dgrvGroup.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = powerNames[i], Width = 120, SortMode = DataGridViewColumnSortMode.NotSortable });
        }

        /// <summary>
        /// Replaces the numeric type in the third column with its PowerDataType name before adding
        /// rows to the grid.
        /// </summary>
        private void UpdateGroupGridView(DataTable dataTableGroup)
        {
            foreach (DataRow x in dataTableGroup.Rows)
            {
                // Rows with fewer than three values keep their content unchanged but are still
                // added below.
                if (x.ItemArray.Length < 3) continue;

                int logType;

                // A DBNull or non-numeric value fails to parse and leaves logType at 0;
                // Enum.GetName returns null when no member has that value.
                int.TryParse(x[2] == null ? string.Empty : x[2].ToString(), out logType);

                // This writes into the table itself, so the stored table and the exporter receive
                // the names as well.
                x[2] = Enum.GetName(typeof(PowerDataType), logType);
            }

            // Rows are added by position, so the table's column order must match the columns built
            // for this grid.
            foreach (DataRow x in dataTableGroup.Rows)
                dgrvGroup.Rows.Add(x.ItemArray);
        }

        /// <summary>
        /// The first five columns are spanned so time and group cells can be merged across their
        /// device rows; the last three stay per device.
        /// </summary>
        private void AddColumnPowerGridView()
        {
            dgrvPower.Columns.Clear();

            DataGridViewCellStyle notSortableStyle = new DataGridViewCellStyle { BackColor = Color.LightCyan };

            dgrvPower.Columns.Add(new DataGridViewTextBoxSpannedColumn { HeaderText = "Start Time", Width = 140, SortMode = DataGridViewColumnSortMode.NotSortable, DefaultCellStyle = notSortableStyle });
            dgrvPower.Columns.Add(new DataGridViewTextBoxSpannedColumn { HeaderText = "End Time", Width = 140, SortMode = DataGridViewColumnSortMode.NotSortable, DefaultCellStyle = notSortableStyle });
            dgrvPower.Columns.Add(new DataGridViewTextBoxSpannedColumn { HeaderText = "Group Name", Width = 120, SortMode = DataGridViewColumnSortMode.NotSortable });
            dgrvPower.Columns.Add(new DataGridViewTextBoxSpannedColumn { HeaderText = "Group Energy", Width = 120, SortMode = DataGridViewColumnSortMode.NotSortable });
            dgrvPower.Columns.Add(new DataGridViewTextBoxSpannedColumn { HeaderText = "Group Price", Width = 120, SortMode = DataGridViewColumnSortMode.NotSortable });
            dgrvPower.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Device Name", Width = 120, SortMode = DataGridViewColumnSortMode.NotSortable });
            dgrvPower.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Device Energy", Width = 120, SortMode = DataGridViewColumnSortMode.NotSortable });
            dgrvPower.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Device Price", Width = 120, SortMode = DataGridViewColumnSortMode.NotSortable });
        }

        /// <summary>
        /// Adds one row per device and then merges the time and group cells over the rows that
        /// belong to them. timeRowSpan and groupRowSpan hold the index of the first row of the
        /// current time block and group block.
        /// </summary>
        private void UpdatePowerGridView(ReportData reportData)
        {
            int timeRowSpan = 0;
            int groupRowSpan = 0;

            foreach (var time in reportData.TimeDataCollection)
            {
                int timeRowIndex = 0;

                foreach (var group in time.GroupDataCollection)
                {
                    int groupRowIndex = 0;

                    foreach (var power in group.PowerDataCollection)
                    {
                        int rowIndex = dgrvPower.Rows.Add(new object[]
                        {
                            time.StartTime, time.EndTime, group.GroupName, group.TotalEnergy, group.TotalPrice
                            ,power.DeviceName, power.Energy, power.Price
                        });

                        // Each assignment gives the number of rows since the block started; only
                        // the value after the last device is used. Example: group A with 2 devices
                        // fills rows 0-1 giving 2, group B with 3 devices fills rows 2-4 giving 4
                        // - 2 + 1 = 3, and the time block gives 4 - 0 + 1 = 5.
                        groupRowIndex = rowIndex - groupRowSpan + 1;
                        timeRowIndex = rowIndex - timeRowSpan + 1;
                    }

                    // Merges the three group cells starting at the group's first row, then moves
                    // the start to the next group, e.g. 0 to 2 to 5 in the example above.
                    RowSpandGroupOfPowerGridView(groupRowSpan, groupRowIndex);
                    groupRowSpan += groupRowIndex;
                }
                // Time spans are counted from the first row of the time block, so they cover every
                // group inside it.
                RowSpanTimeOfPowerGridView(timeRowSpan, timeRowIndex);
                timeRowSpan += timeRowIndex;
            }
        }

        /// <summary>
        /// Sets the row span of the start and end time cells at the given row; cells of another
        /// type are left alone.
        /// </summary>
        private void RowSpanTimeOfPowerGridView(int index, int rowSpand)
        {
            DataGridViewTextBoxSpannedCell cell1 = dgrvPower[0, index] as DataGridViewTextBoxSpannedCell;
            if (cell1 != null) cell1.RowSpan = rowSpand;

            DataGridViewTextBoxSpannedCell cell2 = dgrvPower[1, index] as DataGridViewTextBoxSpannedCell;
            if (cell2 != null) cell2.RowSpan = rowSpand;
        }

        /// <summary>
        /// Sets the row span of the group name, energy and price cells at the given row.
        /// </summary>
        private void RowSpandGroupOfPowerGridView(int index, int rowSpand)
        {
            DataGridViewTextBoxSpannedCell cell1 = dgrvPower[2, index] as DataGridViewTextBoxSpannedCell;
            if (cell1 != null) cell1.RowSpan = rowSpand;

            DataGridViewTextBoxSpannedCell cell2 = dgrvPower[3, index] as DataGridViewTextBoxSpannedCell;
            if (cell2 != null) cell2.RowSpan = rowSpand;

            DataGridViewTextBoxSpannedCell cell3 = dgrvPower[4, index] as DataGridViewTextBoxSpannedCell;
            if (cell3 != null) cell3.RowSpan = rowSpand;
        }

        #endregion

        #region Update
        /// <summary>
        /// Rebuilds both charts with one stacked-column series per selected name and a red
        /// "(Total)" line; names must be unique because series are later found by name.
        /// </summary>
        public void AddSeriesChart(string[] powerNames)
        {
            chartEnergy.Series.Clear();
            chartPrice.Series.Clear();

            for (int i = 0; i < powerNames.Length; i++)
            {
                chartEnergy.Series.Add(new Series
                {
                    Name = powerNames[i],
                    ChartType = SeriesChartType.StackedColumn,
                    XValueType = ChartValueType.DateTime,
                    YValueType = ChartValueType.Double
                });
                chartPrice.Series.Add(new Series
                {
                    Name = powerNames[i],
                    ChartType = SeriesChartType.StackedColumn,
                    XValueType = ChartValueType.DateTime,
                    YValueType = ChartValueType.Double
                });
            }

            chartEnergy.Series.Add(new Series
            {
                Name = "(Total)",
                ChartType = SeriesChartType.Line,
                Color = Color.Red,
                BorderWidth = 3,
                XValueType = ChartValueType.DateTime,
                YValueType = ChartValueType.Double
            });
            chartPrice.Series.Add(new Series
            {
                Name = "(Total)",
                ChartType = SeriesChartType.Line,
                Color = Color.Red,
                BorderWidth = 3,
                XValueType = ChartValueType.DateTime,
                YValueType = ChartValueType.Double
            });
        }

        /// <summary>
        /// Adds one point per group and one total point per time entry to each chart, then rescales
        /// the axes.
        /// </summary>
        private void UpdateChart(ReportData reportData)
        {
            foreach (var timeData in reportData.TimeDataCollection)
            {
                DateTime dateTime;

                // The start time must parse in this format; entries that fail are left out of both
                // charts but still appear in the grids.
                if (!timeData.StartTime.GetDateTime(out dateTime, "yyyy-MM-dd HH:mm:ss")) { continue; }

                // X values are stored as OLE Automation dates to match the series' DateTime X
                // type.
                double dateTimeToOADate = dateTime.ToOADate();

                foreach (var groupData in timeData.GroupDataCollection)
                {
                    string groupName = groupData.GroupName;

                    double energy = groupData.TotalEnergy;
                    double price = groupData.TotalPrice;

                    // The series is found by the group name from the data, so that name must match
                    // a series created by AddSeriesChart.
                    int energyIndex = chartEnergy.Series[groupName].Points.AddXY(dateTimeToOADate, energy);
                    chartEnergy.Series[groupName].Points[energyIndex].ToolTip =
                        string.Format("Name: {0}\nTime: {1}\nValue: {2} {3}", groupName, timeData.StartTime, energy, EnergyUnit);

                    int priceIndex = chartPrice.Series[groupName].Points.AddXY(dateTimeToOADate, price);
                    chartPrice.Series[groupName].Points[priceIndex].ToolTip =
                        string.Format("Name: {0}\nTime: {1}\nValue: {2} {3}", groupName, timeData.StartTime, price, PriceUnit);
                }

                // Total
                double totalEnergy = timeData.TotalEnergy;
                // The total line takes the time entry's own totals rather than summing the group
                // points.
                double totalPrice = timeData.TotalPrice;

                // Total points get a lime circle marker so each time step stands out on the red
                // line.
                int energyTotalIndex = chartEnergy.Series["(Total)"].Points.AddXY(dateTimeToOADate, totalEnergy);
                DataPoint energyTotalDataPoint = chartEnergy.Series["(Total)"].Points[energyTotalIndex];
                energyTotalDataPoint.ToolTip = string.Format("Total\nTime: {0}\nValue: {1} {2}", timeData.StartTime, totalEnergy, EnergyUnit);
                energyTotalDataPoint.MarkerColor = Color.Lime;
                energyTotalDataPoint.MarkerSize = 5;
                energyTotalDataPoint.MarkerStyle = MarkerStyle.Circle;

                int priceTotalIndex = chartPrice.Series["(Total)"].Points.AddXY(dateTimeToOADate, totalPrice);
                DataPoint priceTotalDataPoint = chartPrice.Series["(Total)"].Points[priceTotalIndex];
                priceTotalDataPoint.ToolTip = string.Format("Total\nTime: {0}\nValue: {1} {2}", timeData.StartTime, totalPrice, PriceUnit);
                priceTotalDataPoint.MarkerColor = Color.Lime;
                priceTotalDataPoint.MarkerSize = 5;
                priceTotalDataPoint.MarkerStyle = MarkerStyle.Circle;
            }

            // Axes are recalculated after all points are added, and the chart repainted.
            chartEnergy.ChartAreas[0].RecalculateAxesScale();
            chartEnergy.Invalidate();

            chartPrice.ChartAreas[0].RecalculateAxesScale();
            chartPrice.Invalidate();
        }

        #endregion

        #region Export

        /// <summary>
        /// Writes the stored result to a file chosen by the user and opens it when writing
        /// succeeds.
        /// </summary>
        private void Export()
        {
            // No stored result means no successful query yet, or the last one returned nothing.
            if (reportData == null) return;

            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                InitialDirectory = @"C:\",
                Title = "QUADANIX - Power Report",
                DefaultExt = "xlsm",
                Filter = "Excel Files|*.xls;*.xlsx;*.xlsm",
                FilterIndex = 2,
            };

            DialogResult dialogResult = saveFileDialog.ShowDialog();

            // Cancelling the dialog leaves the exporter untouched.
            if (dialogResult != DialogResult.OK) return;

            // Settings are copied at export time, so changes made after the query still apply,
            // including the current picker range.
            exporter.Title = Title;
            exporter.Content = Content;
            exporter.FromDateTime = FromDateTime;
            exporter.ToDateTime = ToDateTime;
            exporter.FilePath = saveFileDialog.FileName;
            // The template is read from the install path unless TemplateFilePath names another.
            exporter.TemplateFilePath = TemplateFilePath;
            exporter.EnergyUnit = EnergyUnit;
            exporter.PriceUnit = PriceUnit;

            // Both stored results are passed; the group table already has type names in place of
            // numbers.
            bool result = exporter.Export(reportData, dataTableGroup);

            if (result)
            {
                // Opens the saved file with whatever program the shell associates with it.
                Process.Start(saveFileDialog.FileName);
            }
            else
            {
                MessageBox.Show("Export Failed. Please try again.", "QUADANIX", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #endregion
    }
}
