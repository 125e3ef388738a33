namespace QUADANIX.iEnergyTools.Power.Reporter
{
    partial class iPowerReporter
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            this.grbPower = new System.Windows.Forms.GroupBox();
            this.ccbxPowerName = new QUADANIX.ToolExtensions.Control.CheckComboBox();
            this.lblName = new System.Windows.Forms.Label();
            this.lblTo = new System.Windows.Forms.Label();
            this.lblFrom = new System.Windows.Forms.Label();
            this.ckbCheckAll = new System.Windows.Forms.CheckBox();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnQuery = new System.Windows.Forms.Button();
            this.dtmToTime = new System.Windows.Forms.DateTimePicker();
            this.dtmToDate = new System.Windows.Forms.DateTimePicker();
            this.dtmFromTime = new System.Windows.Forms.DateTimePicker();
            this.dtmFromDate = new System.Windows.Forms.DateTimePicker();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPowerDatatable = new System.Windows.Forms.TabPage();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.dgrvGroup = new System.Windows.Forms.DataGridView();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.dgrvPower = new System.Windows.Forms.DataGridView();
            this.tabPowerChart = new System.Windows.Forms.TabPage();
            this.tabChart = new System.Windows.Forms.TabControl();
            this.tabEnergyChart = new System.Windows.Forms.TabPage();
            this.chartEnergy = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabPriceChart = new System.Windows.Forms.TabPage();
            this.chartPrice = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.grbPrice = new System.Windows.Forms.GroupBox();
            this.txtPrice = new System.Windows.Forms.TextBox();
            this.lblPrice = new System.Windows.Forms.Label();
            this.txtEnergy = new System.Windows.Forms.TextBox();
            this.lblEnergy = new System.Windows.Forms.Label();
            this.grbPower.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPowerDatatable.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgrvGroup)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgrvPower)).BeginInit();
            this.tabPowerChart.SuspendLayout();
            this.tabChart.SuspendLayout();
            this.tabEnergyChart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartEnergy)).BeginInit();
            this.tabPriceChart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartPrice)).BeginInit();
            this.grbPrice.SuspendLayout();
            this.SuspendLayout();
            // 
            // grbPower
            // 
            this.grbPower.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grbPower.Controls.Add(this.ccbxPowerName);
            this.grbPower.Controls.Add(this.lblName);
            this.grbPower.Controls.Add(this.lblTo);
            this.grbPower.Controls.Add(this.lblFrom);
            this.grbPower.Controls.Add(this.ckbCheckAll);
            this.grbPower.Controls.Add(this.btnExport);
            this.grbPower.Controls.Add(this.btnQuery);
            this.grbPower.Controls.Add(this.dtmToTime);
            this.grbPower.Controls.Add(this.dtmToDate);
            this.grbPower.Controls.Add(this.dtmFromTime);
            this.grbPower.Controls.Add(this.dtmFromDate);
            this.grbPower.Location = new System.Drawing.Point(14, 7);
            this.grbPower.Name = "grbPower";
            this.grbPower.Size = new System.Drawing.Size(791, 97);
            this.grbPower.TabIndex = 4;
            this.grbPower.TabStop = false;
            // 
            // ccbxPowerName
            // 
            this.ccbxPowerName.CheckOnClick = true;
            this.ccbxPowerName.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.ccbxPowerName.DropDownHeight = 1;
            this.ccbxPowerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ccbxPowerName.FormattingEnabled = true;
            this.ccbxPowerName.IntegralHeight = false;
            this.ccbxPowerName.Location = new System.Drawing.Point(78, 56);
            this.ccbxPowerName.Name = "ccbxPowerName";
            this.ccbxPowerName.Size = new System.Drawing.Size(268, 22);
            this.ccbxPowerName.TabIndex = 38;
            this.ccbxPowerName.ValueSeparator = ", ";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(14, 59);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(44, 15);
            this.lblName.TabIndex = 37;
            this.lblName.Text = "Name:";
            // 
            // lblTo
            // 
            this.lblTo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(462, 27);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(24, 15);
            this.lblTo.TabIndex = 36;
            this.lblTo.Text = "To:";
            // 
            // lblFrom
            // 
            this.lblFrom.AutoSize = true;
            this.lblFrom.Location = new System.Drawing.Point(14, 27);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(39, 15);
            this.lblFrom.TabIndex = 35;
            this.lblFrom.Text = "From:";
            // 
            // ckbCheckAll
            // 
            this.ckbCheckAll.AutoSize = true;
            this.ckbCheckAll.Location = new System.Drawing.Point(355, 60);
            this.ckbCheckAll.Name = "ckbCheckAll";
            this.ckbCheckAll.Size = new System.Drawing.Size(15, 14);
            this.ckbCheckAll.TabIndex = 34;
            this.ckbCheckAll.UseVisualStyleBackColor = true;
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExport.Location = new System.Drawing.Point(644, 53);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(130, 26);
            this.btnExport.TabIndex = 33;
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = true;
            // 
            // btnQuery
            // 
            this.btnQuery.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnQuery.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnQuery.Location = new System.Drawing.Point(506, 53);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(130, 26);
            this.btnQuery.TabIndex = 32;
            this.btnQuery.Text = "Query";
            this.btnQuery.UseVisualStyleBackColor = true;
            // 
            // dtmToTime
            // 
            this.dtmToTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dtmToTime.CustomFormat = "HH:mm:00";
            this.dtmToTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtmToTime.Location = new System.Drawing.Point(644, 24);
            this.dtmToTime.Name = "dtmToTime";
            this.dtmToTime.ShowUpDown = true;
            this.dtmToTime.Size = new System.Drawing.Size(130, 21);
            this.dtmToTime.TabIndex = 13;
            // 
            // dtmToDate
            // 
            this.dtmToDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dtmToDate.CustomFormat = "yyyy-MM-dd";
            this.dtmToDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtmToDate.Location = new System.Drawing.Point(506, 24);
            this.dtmToDate.Name = "dtmToDate";
            this.dtmToDate.Size = new System.Drawing.Size(130, 21);
            this.dtmToDate.TabIndex = 12;
            // 
            // dtmFromTime
            // 
            this.dtmFromTime.CustomFormat = "HH:mm:00";
            this.dtmFromTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtmFromTime.Location = new System.Drawing.Point(216, 24);
            this.dtmFromTime.Name = "dtmFromTime";
            this.dtmFromTime.ShowUpDown = true;
            this.dtmFromTime.Size = new System.Drawing.Size(130, 21);
            this.dtmFromTime.TabIndex = 10;
            // 
            // dtmFromDate
            // 
            this.dtmFromDate.CustomFormat = "yyyy-MM-dd";
            this.dtmFromDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtmFromDate.Location = new System.Drawing.Point(78, 24);
            this.dtmFromDate.Name = "dtmFromDate";
            this.dtmFromDate.Size = new System.Drawing.Size(130, 21);
            this.dtmFromDate.TabIndex = 9;
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabPowerDatatable);
            this.tabControl.Controls.Add(this.tabPowerChart);
            this.tabControl.Location = new System.Drawing.Point(14, 183);
            this.tabControl.Multiline = true;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(791, 343);
            this.tabControl.TabIndex = 5;
            // 
            // tabPowerDatatable
            // 
            this.tabPowerDatatable.Controls.Add(this.tabControl1);
            this.tabPowerDatatable.Location = new System.Drawing.Point(4, 24);
            this.tabPowerDatatable.Name = "tabPowerDatatable";
            this.tabPowerDatatable.Padding = new System.Windows.Forms.Padding(3);
            this.tabPowerDatatable.Size = new System.Drawing.Size(783, 315);
            this.tabPowerDatatable.TabIndex = 0;
            this.tabPowerDatatable.Text = "Datatable";
            this.tabPowerDatatable.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Alignment = System.Windows.Forms.TabAlignment.Left;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(3, 3);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(777, 309);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dgrvGroup);
            this.tabPage1.Location = new System.Drawing.Point(24, 4);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(749, 301);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Group";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // dgrvGroup
            // 
            this.dgrvGroup.AllowUserToAddRows = false;
            this.dgrvGroup.AllowUserToDeleteRows = false;
            this.dgrvGroup.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgrvGroup.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgrvGroup.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.Bisque;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgrvGroup.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgrvGroup.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgrvGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgrvGroup.EnableHeadersVisualStyles = false;
            this.dgrvGroup.Location = new System.Drawing.Point(3, 3);
            this.dgrvGroup.MultiSelect = false;
            this.dgrvGroup.Name = "dgrvGroup";
            this.dgrvGroup.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgrvGroup.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgrvGroup.RowHeadersVisible = false;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgrvGroup.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dgrvGroup.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgrvGroup.ShowCellErrors = false;
            this.dgrvGroup.ShowCellToolTips = false;
            this.dgrvGroup.ShowRowErrors = false;
            this.dgrvGroup.Size = new System.Drawing.Size(743, 295);
            this.dgrvGroup.TabIndex = 69;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dgrvPower);
            this.tabPage2.Location = new System.Drawing.Point(24, 4);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(749, 301);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Device";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // dgrvPower
            // 
            this.dgrvPower.AllowUserToAddRows = false;
            this.dgrvPower.AllowUserToDeleteRows = false;
            this.dgrvPower.AllowUserToResizeRows = false;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgrvPower.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dgrvPower.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.Bisque;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgrvPower.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.dgrvPower.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgrvPower.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgrvPower.EnableHeadersVisualStyles = false;
            this.dgrvPower.Location = new System.Drawing.Point(3, 3);
            this.dgrvPower.MultiSelect = false;
            this.dgrvPower.Name = "dgrvPower";
            this.dgrvPower.ReadOnly = true;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgrvPower.RowHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.dgrvPower.RowHeadersVisible = false;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgrvPower.RowsDefaultCellStyle = dataGridViewCellStyle8;
            this.dgrvPower.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgrvPower.ShowCellErrors = false;
            this.dgrvPower.ShowCellToolTips = false;
            this.dgrvPower.ShowRowErrors = false;
            this.dgrvPower.Size = new System.Drawing.Size(743, 295);
            this.dgrvPower.TabIndex = 69;
            // 
            // tabPowerChart
            // 
            this.tabPowerChart.Controls.Add(this.tabChart);
            this.tabPowerChart.Location = new System.Drawing.Point(4, 24);
            this.tabPowerChart.Name = "tabPowerChart";
            this.tabPowerChart.Padding = new System.Windows.Forms.Padding(3);
            this.tabPowerChart.Size = new System.Drawing.Size(783, 315);
            this.tabPowerChart.TabIndex = 1;
            this.tabPowerChart.Text = "Chart";
            this.tabPowerChart.UseVisualStyleBackColor = true;
            // 
            // tabChart
            // 
            this.tabChart.Alignment = System.Windows.Forms.TabAlignment.Left;
            this.tabChart.Controls.Add(this.tabEnergyChart);
            this.tabChart.Controls.Add(this.tabPriceChart);
            this.tabChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabChart.Location = new System.Drawing.Point(3, 3);
            this.tabChart.Multiline = true;
            this.tabChart.Name = "tabChart";
            this.tabChart.SelectedIndex = 0;
            this.tabChart.Size = new System.Drawing.Size(777, 309);
            this.tabChart.TabIndex = 0;
            // 
            // tabEnergyChart
            // 
            this.tabEnergyChart.Controls.Add(this.chartEnergy);
            this.tabEnergyChart.Location = new System.Drawing.Point(24, 4);
            this.tabEnergyChart.Name = "tabEnergyChart";
            this.tabEnergyChart.Padding = new System.Windows.Forms.Padding(3);
            this.tabEnergyChart.Size = new System.Drawing.Size(749, 301);
            this.tabEnergyChart.TabIndex = 0;
            this.tabEnergyChart.Text = "Energy";
            this.tabEnergyChart.UseVisualStyleBackColor = true;
            // 
            // chartEnergy
            // 
            chartArea1.AxisX.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
            chartArea1.AxisX.Title = "Time";
            chartArea1.AxisY.IsLabelAutoFit = false;
            chartArea1.AxisY.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            chartArea1.AxisY.MajorGrid.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto;
            chartArea1.AxisY.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            chartArea1.BackColor = System.Drawing.Color.White;
            chartArea1.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartArea1.Name = "ChartArea";
            this.chartEnergy.ChartAreas.Add(chartArea1);
            this.chartEnergy.Dock = System.Windows.Forms.DockStyle.Fill;
            legend1.Alignment = System.Drawing.StringAlignment.Far;
            legend1.BackColor = System.Drawing.Color.OldLace;
            legend1.BorderColor = System.Drawing.Color.Teal;
            legend1.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Top;
            legend1.Name = "Energy";
            legend1.TitleAlignment = System.Drawing.StringAlignment.Near;
            this.chartEnergy.Legends.Add(legend1);
            this.chartEnergy.Location = new System.Drawing.Point(3, 3);
            this.chartEnergy.Margin = new System.Windows.Forms.Padding(0);
            this.chartEnergy.Name = "chartEnergy";
            this.chartEnergy.Size = new System.Drawing.Size(743, 295);
            this.chartEnergy.TabIndex = 68;
            this.chartEnergy.Text = "chartEnergy";
            // 
            // tabPriceChart
            // 
            this.tabPriceChart.Controls.Add(this.chartPrice);
            this.tabPriceChart.Location = new System.Drawing.Point(24, 4);
            this.tabPriceChart.Name = "tabPriceChart";
            this.tabPriceChart.Padding = new System.Windows.Forms.Padding(3);
            this.tabPriceChart.Size = new System.Drawing.Size(749, 301);
            this.tabPriceChart.TabIndex = 1;
            this.tabPriceChart.Text = "Price";
            this.tabPriceChart.UseVisualStyleBackColor = true;
            // 
            // chartPrice
            // 
            chartArea2.AxisX.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
            chartArea2.AxisX.Title = "Time";
            chartArea2.AxisY.IsLabelAutoFit = false;
            chartArea2.AxisY.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            chartArea2.AxisY.MajorGrid.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto;
            chartArea2.AxisY.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            chartArea2.BackColor = System.Drawing.Color.White;
            chartArea2.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartArea2.Name = "ChartArea";
            this.chartPrice.ChartAreas.Add(chartArea2);
            this.chartPrice.Dock = System.Windows.Forms.DockStyle.Fill;
            legend2.Alignment = System.Drawing.StringAlignment.Far;
            legend2.BackColor = System.Drawing.Color.OldLace;
            legend2.BorderColor = System.Drawing.Color.Teal;
            legend2.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Top;
            legend2.Name = "Price";
            legend2.TitleAlignment = System.Drawing.StringAlignment.Near;
            this.chartPrice.Legends.Add(legend2);
            this.chartPrice.Location = new System.Drawing.Point(3, 3);
            this.chartPrice.Margin = new System.Windows.Forms.Padding(0);
            this.chartPrice.Name = "chartPrice";
            this.chartPrice.Size = new System.Drawing.Size(743, 295);
            this.chartPrice.TabIndex = 69;
            this.chartPrice.Text = "chart1";
            // 
            // grbPrice
            // 
            this.grbPrice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grbPrice.Controls.Add(this.txtPrice);
            this.grbPrice.Controls.Add(this.lblPrice);
            this.grbPrice.Controls.Add(this.txtEnergy);
            this.grbPrice.Controls.Add(this.lblEnergy);
            this.grbPrice.Location = new System.Drawing.Point(14, 107);
            this.grbPrice.Name = "grbPrice";
            this.grbPrice.Size = new System.Drawing.Size(791, 65);
            this.grbPrice.TabIndex = 6;
            this.grbPrice.TabStop = false;
            // 
            // txtPrice
            // 
            this.txtPrice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPrice.BackColor = System.Drawing.Color.Bisque;
            this.txtPrice.Location = new System.Drawing.Point(506, 24);
            this.txtPrice.Multiline = true;
            this.txtPrice.Name = "txtPrice";
            this.txtPrice.ReadOnly = true;
            this.txtPrice.Size = new System.Drawing.Size(268, 23);
            this.txtPrice.TabIndex = 43;
            this.txtPrice.Text = "000.00";
            this.txtPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblPrice
            // 
            this.lblPrice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPrice.AutoSize = true;
            this.lblPrice.Location = new System.Drawing.Point(448, 27);
            this.lblPrice.Name = "lblPrice";
            this.lblPrice.Size = new System.Drawing.Size(38, 15);
            this.lblPrice.TabIndex = 42;
            this.lblPrice.Text = "Price:";
            // 
            // txtEnergy
            // 
            this.txtEnergy.BackColor = System.Drawing.Color.Bisque;
            this.txtEnergy.Location = new System.Drawing.Point(78, 24);
            this.txtEnergy.Multiline = true;
            this.txtEnergy.Name = "txtEnergy";
            this.txtEnergy.ReadOnly = true;
            this.txtEnergy.Size = new System.Drawing.Size(268, 23);
            this.txtEnergy.TabIndex = 41;
            this.txtEnergy.Text = "000.00";
            this.txtEnergy.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblEnergy
            // 
            this.lblEnergy.AutoSize = true;
            this.lblEnergy.Location = new System.Drawing.Point(14, 27);
            this.lblEnergy.Name = "lblEnergy";
            this.lblEnergy.Size = new System.Drawing.Size(48, 15);
            this.lblEnergy.TabIndex = 40;
            this.lblEnergy.Text = "Energy:";
            // 
            // iPowerReporter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.grbPrice);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.grbPower);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "iPowerReporter";
            this.Size = new System.Drawing.Size(820, 539);
            this.Load += new System.EventHandler(this.PowerReporter_Load);
            this.grbPower.ResumeLayout(false);
            this.grbPower.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabPowerDatatable.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgrvGroup)).EndInit();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgrvPower)).EndInit();
            this.tabPowerChart.ResumeLayout(false);
            this.tabChart.ResumeLayout(false);
            this.tabEnergyChart.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartEnergy)).EndInit();
            this.tabPriceChart.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartPrice)).EndInit();
            this.grbPrice.ResumeLayout(false);
            this.grbPrice.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grbPower;
        private QUADANIX.ToolExtensions.Control.CheckComboBox ccbxPowerName;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.Label lblFrom;
        private System.Windows.Forms.CheckBox ckbCheckAll;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnQuery;
        private System.Windows.Forms.DateTimePicker dtmToTime;
        private System.Windows.Forms.DateTimePicker dtmToDate;
        private System.Windows.Forms.DateTimePicker dtmFromTime;
        private System.Windows.Forms.DateTimePicker dtmFromDate;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPowerDatatable;
        private System.Windows.Forms.TabPage tabPowerChart;
        private System.Windows.Forms.GroupBox grbPrice;
        private System.Windows.Forms.TextBox txtPrice;
        private System.Windows.Forms.Label lblPrice;
        private System.Windows.Forms.TextBox txtEnergy;
        private System.Windows.Forms.Label lblEnergy;
        private System.Windows.Forms.TabControl tabChart;
        private System.Windows.Forms.TabPage tabPriceChart;
        private System.Windows.Forms.TabPage tabEnergyChart;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartEnergy;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartPrice;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.DataGridView dgrvGroup;
        private System.Windows.Forms.DataGridView dgrvPower;
    }
}
