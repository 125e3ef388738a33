namespace QUADANIX.iEnergyTools.Parameter.Reporter
{
    partial class iParameterReporter
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.grbPower = new System.Windows.Forms.GroupBox();
            this.ccbxParameterName = new QUADANIX.ToolExtensions.Control.CheckComboBox();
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
            this.dgrvParameterCollection = new System.Windows.Forms.DataGridView();
            this.grbPower.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgrvParameterCollection)).BeginInit();
            this.SuspendLayout();
            // 
            // grbPower
            // 
            this.grbPower.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grbPower.Controls.Add(this.ccbxParameterName);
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
            this.grbPower.TabIndex = 3;
            this.grbPower.TabStop = false;
            // 
            // ccbxParameterName
            // 
            this.ccbxParameterName.CheckOnClick = true;
            this.ccbxParameterName.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.ccbxParameterName.DropDownHeight = 1;
            this.ccbxParameterName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ccbxParameterName.FormattingEnabled = true;
            this.ccbxParameterName.IntegralHeight = false;
            this.ccbxParameterName.Location = new System.Drawing.Point(78, 56);
            this.ccbxParameterName.Name = "ccbxParameterName";
            this.ccbxParameterName.Size = new System.Drawing.Size(268, 22);
            this.ccbxParameterName.TabIndex = 38;
            this.ccbxParameterName.ValueSeparator = ", ";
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
            // dgrvParameterCollection
            // 
            this.dgrvParameterCollection.AllowUserToAddRows = false;
            this.dgrvParameterCollection.AllowUserToDeleteRows = false;
            this.dgrvParameterCollection.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgrvParameterCollection.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgrvParameterCollection.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgrvParameterCollection.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.Bisque;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgrvParameterCollection.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgrvParameterCollection.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgrvParameterCollection.EnableHeadersVisualStyles = false;
            this.dgrvParameterCollection.Location = new System.Drawing.Point(14, 119);
            this.dgrvParameterCollection.MultiSelect = false;
            this.dgrvParameterCollection.Name = "dgrvParameterCollection";
            this.dgrvParameterCollection.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgrvParameterCollection.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgrvParameterCollection.RowHeadersVisible = false;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgrvParameterCollection.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dgrvParameterCollection.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgrvParameterCollection.ShowCellErrors = false;
            this.dgrvParameterCollection.ShowCellToolTips = false;
            this.dgrvParameterCollection.ShowRowErrors = false;
            this.dgrvParameterCollection.Size = new System.Drawing.Size(791, 304);
            this.dgrvParameterCollection.TabIndex = 65;
            // 
            // iParameterReporter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.dgrvParameterCollection);
            this.Controls.Add(this.grbPower);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "iParameterReporter";
            this.Size = new System.Drawing.Size(820, 439);
            this.Load += new System.EventHandler(this.ParameterReporter_Load);
            this.grbPower.ResumeLayout(false);
            this.grbPower.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgrvParameterCollection)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grbPower;
        private QUADANIX.ToolExtensions.Control.CheckComboBox ccbxParameterName;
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
        private System.Windows.Forms.DataGridView dgrvParameterCollection;
    }
}
