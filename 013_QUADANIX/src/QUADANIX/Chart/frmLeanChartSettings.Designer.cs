namespace QUADANIX.Chart
{
    partial class frmLeanChartSettings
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.grbSettings = new System.Windows.Forms.GroupBox();
            this.cbxSelectedName = new System.Windows.Forms.ComboBox();
            this.txtSelectedAlias = new System.Windows.Forms.TextBox();
            this.lblSelectedAlias = new System.Windows.Forms.Label();
            this.cbxFillColor = new System.Windows.Forms.ComboBox();
            this.lblSelectedName = new System.Windows.Forms.Label();
            this.lblFillColor = new System.Windows.Forms.Label();
            this.lstvBarChart = new System.Windows.Forms.ListView();
            this.colSelectedTag = new System.Windows.Forms.ColumnHeader();
            this.colAlias = new System.Windows.Forms.ColumnHeader();
            this.colFillColor = new System.Windows.Forms.ColumnHeader();
            this.btnAddUpdate = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.grbSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // grbSettings
            // 
            this.grbSettings.Controls.Add(this.cbxSelectedName);
            this.grbSettings.Controls.Add(this.txtSelectedAlias);
            this.grbSettings.Controls.Add(this.lblSelectedAlias);
            this.grbSettings.Controls.Add(this.cbxFillColor);
            this.grbSettings.Controls.Add(this.lblSelectedName);
            this.grbSettings.Controls.Add(this.lblFillColor);
            this.grbSettings.Location = new System.Drawing.Point(14, 9);
            this.grbSettings.Name = "grbSettings";
            this.grbSettings.Size = new System.Drawing.Size(283, 149);
            this.grbSettings.TabIndex = 23;
            this.grbSettings.TabStop = false;
            this.grbSettings.Text = "Settings";
            // 
            // cbxSelectedName
            // 
            this.cbxSelectedName.FormattingEnabled = true;
            this.cbxSelectedName.Location = new System.Drawing.Point(79, 28);
            this.cbxSelectedName.Name = "cbxSelectedName";
            this.cbxSelectedName.Size = new System.Drawing.Size(193, 23);
            this.cbxSelectedName.TabIndex = 4;
            // 
            // txtSelectedAlias
            // 
            this.txtSelectedAlias.Location = new System.Drawing.Point(79, 66);
            this.txtSelectedAlias.Multiline = true;
            this.txtSelectedAlias.Name = "txtSelectedAlias";
            this.txtSelectedAlias.Size = new System.Drawing.Size(193, 23);
            this.txtSelectedAlias.TabIndex = 3;
            // 
            // lblSelectedAlias
            // 
            this.lblSelectedAlias.AutoSize = true;
            this.lblSelectedAlias.Location = new System.Drawing.Point(10, 69);
            this.lblSelectedAlias.Name = "lblSelectedAlias";
            this.lblSelectedAlias.Size = new System.Drawing.Size(33, 15);
            this.lblSelectedAlias.TabIndex = 2;
            this.lblSelectedAlias.Text = "Alias";
            // 
            // cbxFillColor
            // 
            this.cbxFillColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxFillColor.FormattingEnabled = true;
            this.cbxFillColor.Location = new System.Drawing.Point(79, 105);
            this.cbxFillColor.Name = "cbxFillColor";
            this.cbxFillColor.Size = new System.Drawing.Size(193, 22);
            this.cbxFillColor.TabIndex = 22;
            // 
            // lblSelectedName
            // 
            this.lblSelectedName.AutoSize = true;
            this.lblSelectedName.Location = new System.Drawing.Point(10, 31);
            this.lblSelectedName.Name = "lblSelectedName";
            this.lblSelectedName.Size = new System.Drawing.Size(41, 15);
            this.lblSelectedName.TabIndex = 0;
            this.lblSelectedName.Text = "Name";
            // 
            // lblFillColor
            // 
            this.lblFillColor.AutoSize = true;
            this.lblFillColor.Location = new System.Drawing.Point(10, 108);
            this.lblFillColor.Name = "lblFillColor";
            this.lblFillColor.Size = new System.Drawing.Size(55, 15);
            this.lblFillColor.TabIndex = 20;
            this.lblFillColor.Text = "Fill Color";
            // 
            // lstvBarChart
            // 
            this.lstvBarChart.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colSelectedTag,
            this.colAlias,
            this.colFillColor});
            this.lstvBarChart.FullRowSelect = true;
            this.lstvBarChart.GridLines = true;
            this.lstvBarChart.HideSelection = false;
            this.lstvBarChart.Location = new System.Drawing.Point(308, 16);
            this.lstvBarChart.MultiSelect = false;
            this.lstvBarChart.Name = "lstvBarChart";
            this.lstvBarChart.Size = new System.Drawing.Size(396, 225);
            this.lstvBarChart.TabIndex = 26;
            this.lstvBarChart.UseCompatibleStateImageBehavior = false;
            this.lstvBarChart.View = System.Windows.Forms.View.Details;
            // 
            // colSelectedTag
            // 
            this.colSelectedTag.Text = "Selected Tag";
            this.colSelectedTag.Width = 160;
            // 
            // colAlias
            // 
            this.colAlias.Text = "Alias";
            this.colAlias.Width = 120;
            // 
            // colFillColor
            // 
            this.colFillColor.Text = "Fill Color";
            this.colFillColor.Width = 110;
            // 
            // btnAddUpdate
            // 
            this.btnAddUpdate.Location = new System.Drawing.Point(14, 178);
            this.btnAddUpdate.Name = "btnAddUpdate";
            this.btnAddUpdate.Size = new System.Drawing.Size(89, 28);
            this.btnAddUpdate.TabIndex = 31;
            this.btnAddUpdate.Text = "Add/Update";
            this.btnAddUpdate.UseVisualStyleBackColor = true;
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(110, 213);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(56, 28);
            this.btnDown.TabIndex = 36;
            this.btnDown.Text = "Down";
            this.btnDown.UseVisualStyleBackColor = true;
            // 
            // btnUp
            // 
            this.btnUp.Location = new System.Drawing.Point(110, 178);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(56, 28);
            this.btnUp.TabIndex = 35;
            this.btnUp.Text = "Up";
            this.btnUp.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(208, 213);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(89, 28);
            this.btnCancel.TabIndex = 34;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(208, 178);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(89, 28);
            this.btnOK.TabIndex = 33;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(14, 213);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(89, 28);
            this.btnRemove.TabIndex = 32;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            // 
            // frmLeanChartSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(720, 258);
            this.Controls.Add(this.btnAddUpdate);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.lstvBarChart);
            this.Controls.Add(this.grbSettings);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLeanChartSettings";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Chart Settings";
            this.grbSettings.ResumeLayout(false);
            this.grbSettings.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
