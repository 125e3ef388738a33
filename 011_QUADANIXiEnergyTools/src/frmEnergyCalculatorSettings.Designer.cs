namespace QUADANIX.iEnergyTools
{
    partial class frmEnergyCalculatorSettings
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
            this.grbSelectedTag = new System.Windows.Forms.GroupBox();
            this.smtSelectTagName = new QUADANIX.ToolExtensions.TagCollection.SmartTagComboBox();
            this.lblTriggerName = new System.Windows.Forms.Label();
            this.lstvEnergySettings = new System.Windows.Forms.ListView();
            this.colSelectedName = new System.Windows.Forms.ColumnHeader();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.grbSelectedTag.SuspendLayout();
            this.SuspendLayout();
            // 
            // grbSelectedTag
            // 
            this.grbSelectedTag.Controls.Add(this.smtSelectTagName);
            this.grbSelectedTag.Controls.Add(this.lblTriggerName);
            this.grbSelectedTag.Location = new System.Drawing.Point(15, 9);
            this.grbSelectedTag.Name = "grbSelectedTag";
            this.grbSelectedTag.Size = new System.Drawing.Size(328, 66);
            this.grbSelectedTag.TabIndex = 26;
            this.grbSelectedTag.TabStop = false;
            this.grbSelectedTag.Text = "Selected Last Energy Tag";
            // 
            // smtSelectTagName
            // 
            this.smtSelectTagName.InRuntime = false;
            this.smtSelectTagName.Location = new System.Drawing.Point(62, 28);
            this.smtSelectTagName.Name = "smtSelectTagName";
            this.smtSelectTagName.Size = new System.Drawing.Size(252, 23);
            this.smtSelectTagName.TabIndex = 5;
            this.smtSelectTagName.TagName = "";
            // 
            // lblTriggerName
            // 
            this.lblTriggerName.AutoSize = true;
            this.lblTriggerName.Location = new System.Drawing.Point(7, 31);
            this.lblTriggerName.Name = "lblTriggerName";
            this.lblTriggerName.Size = new System.Drawing.Size(41, 15);
            this.lblTriggerName.TabIndex = 0;
            this.lblTriggerName.Text = "Name";
            // 
            // lstvEnergySettings
            // 
            this.lstvEnergySettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstvEnergySettings.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colSelectedName});
            this.lstvEnergySettings.FullRowSelect = true;
            this.lstvEnergySettings.GridLines = true;
            this.lstvEnergySettings.HideSelection = false;
            this.lstvEnergySettings.Location = new System.Drawing.Point(15, 85);
            this.lstvEnergySettings.MultiSelect = false;
            this.lstvEnergySettings.Name = "lstvEnergySettings";
            this.lstvEnergySettings.Size = new System.Drawing.Size(328, 220);
            this.lstvEnergySettings.TabIndex = 27;
            this.lstvEnergySettings.UseCompatibleStateImageBehavior = false;
            this.lstvEnergySettings.View = System.Windows.Forms.View.Details;
            // 
            // colSelectedName
            // 
            this.colSelectedName.Text = "Last Energy Tag Name";
            this.colSelectedName.Width = 323;
            // 
            // btnDown
            // 
            this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDown.Location = new System.Drawing.Point(111, 347);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(89, 28);
            this.btnDown.TabIndex = 33;
            this.btnDown.Text = "Down";
            this.btnDown.UseVisualStyleBackColor = true;
            // 
            // btnUp
            // 
            this.btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnUp.Location = new System.Drawing.Point(111, 313);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(89, 28);
            this.btnUp.TabIndex = 32;
            this.btnUp.Text = "Up";
            this.btnUp.UseVisualStyleBackColor = true;
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRemove.Location = new System.Drawing.Point(15, 347);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(89, 28);
            this.btnRemove.TabIndex = 31;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAdd.Location = new System.Drawing.Point(15, 313);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(89, 28);
            this.btnAdd.TabIndex = 30;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(254, 347);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(89, 28);
            this.btnCancel.TabIndex = 29;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(254, 313);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(89, 28);
            this.btnOK.TabIndex = 28;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // frmEnergyCalculatorSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(358, 391);
            this.Controls.Add(this.grbSelectedTag);
            this.Controls.Add(this.lstvEnergySettings);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEnergyCalculatorSettings";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Energy Calculator Settings";
            this.grbSelectedTag.ResumeLayout(false);
            this.grbSelectedTag.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grbSelectedTag;
        private QUADANIX.ToolExtensions.TagCollection.SmartTagComboBox smtSelectTagName;
        private System.Windows.Forms.Label lblTriggerName;
        private System.Windows.Forms.ListView lstvEnergySettings;
        private System.Windows.Forms.ColumnHeader colSelectedName;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
    }
}
