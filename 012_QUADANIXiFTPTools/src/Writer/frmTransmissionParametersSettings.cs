/*
 * Dialog for editing the list of transmission parameters, each a name, a tag name and a unit,
 * stored as one string. The string holds name&tag&unit entries joined by '|'; the Load handler
 * parses DataSerialization into the list view, the editor fields and buttons change the rows, and
 * OK writes the rows back into DataSerialization in list order. The form hides rather than closes,
 * leaving IsCanceled and DataSerialization readable by the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace QUADANIX.iFTPTools.Writer
{
    public class frmTransmissionParametersSettings : System.Windows.Forms.Form
    {
        #region Properties
        /// <summary>
        /// Set true only by Cancel and false by OK; it starts false, so a form closed any other way
        /// counts as not canceled.
        /// </summary>
        public bool IsCanceled { get; set; }

        public string DataSerialization { get; set; } = "";
        #endregion

        #region Control Designer
        private System.ComponentModel.IContainer components = null;
        public frmTransmissionParametersSettings()
        {
            InitializeComponent();
            Load += FrmTransmissionParametersSettings_Load;
            this.lstvTransmissionParameters.SelectedIndexChanged += LstvTransmissionParameters_SelectedIndexChanged;
            this.btnAddUpdate.Click += BtnAddUpdate_Click;
            this.btnRemove.Click += BtnRemove_Click;
            this.btnUp.Click += BtnUp_Click;
            this.btnDown.Click += BtnDown_Click;
            this.btnOK.Click += BtnOK_Click;
            this.btnCancel.Click += BtnCancel_Click;
            InitToolTip();
        }

        private void InitToolTip()
        {
            ToolTip tooltip = new ToolTip()
            {
                ToolTipTitle = "Help",
                ToolTipIcon = ToolTipIcon.Info,
                IsBalloon = true,
                AutoPopDelay = 10000,
                InitialDelay = 1000
            };
            // WriteFile in TextFileController splits names on '@' and follows each part with a
            // tab, so "A@B" becomes two columns.
            tooltip.SetToolTip(this.txtName, "The `@` character is equivalent to the `tab` character.");
        }
        #endregion

        #region Methods

        private void FrmTransmissionParametersSettings_Load(object sender, EventArgs e)
        {
            this.lstvTransmissionParameters.Items.Clear();
            // An empty string means no rows. Entries without exactly three '&'-separated fields
            // are dropped, e.g. "A&B" or "A&B&C&D".
            if (DataSerialization == "") return;
            string[] dataSerialization = DataSerialization.Split('|');
            int countItems = dataSerialization.Length;
            if (countItems == 0) return;
            for (int i = 0; i < countItems; ++i)
            {
                string[] data = dataSerialization[i].Split('&');
                if (data.Length != 3) continue;
                this.lstvTransmissionParameters.Items.Add(new ListViewItem(data));
            }
        }

        private void LstvTransmissionParameters_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Copies the selected row into the editor fields so it can be changed and saved with
            // Add/Update.
            if (this.lstvTransmissionParameters.SelectedItems.Count > 0)
            {
                this.txtName.Text = this.lstvTransmissionParameters.SelectedItems[0].SubItems[0].Text;
                this.cbxTagName.TagName = this.lstvTransmissionParameters.SelectedItems[0].SubItems[1].Text;
                this.txtUnit.Text = this.lstvTransmissionParameters.SelectedItems[0].SubItems[2].Text;
            }
        }

        private void BtnAddUpdate_Click(object sender, EventArgs e)
        {
            string name = this.txtName.Text.Trim();
            string tag = this.cbxTagName.TagName.Trim();
            string unit = this.txtUnit.Text.Trim();
            // All three fields must be non-empty after trimming; '|' and '&' are refused in name
            // and unit because they are the separators, while the tag name is not checked.
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(tag) || string.IsNullOrEmpty(unit)) return;
            if (name.Contains("|") || name.Contains("&") || unit.Contains("|") || unit.Contains("&")) return;
            // The name is the row key: a row with the same name gets the new tag and unit instead
            // of a duplicate row being added.
            foreach (ListViewItem item in this.lstvTransmissionParameters.Items)
            {
                if (item.SubItems[0].Text == name)
                {
                    item.SubItems[1].Text = tag;
                    item.SubItems[2].Text = unit;
                    return;
                }
            }
            this.lstvTransmissionParameters.Items.Add(new ListViewItem(new string[] { name, tag, unit }));
        }

        private void BtnRemove_Click(object sender, EventArgs e)
        {
            // The list allows a single selection, so at most one row is removed.
            if (this.lstvTransmissionParameters.SelectedItems.Count > 0)
                foreach (ListViewItem item in this.lstvTransmissionParameters.SelectedItems)
                    this.lstvTransmissionParameters.Items.Remove(item);
        }

        private void BtnUp_Click(object sender, EventArgs e)
        {
            if (this.lstvTransmissionParameters.SelectedItems.Count > 0)
            {
                ListViewItem item = this.lstvTransmissionParameters.SelectedItems[0];
                int index = item.Index;
                if (index > 0)
                {
                    // Removing and reinserting the same item swaps it with the row above; the
                    // first row cannot move up.
                    this.lstvTransmissionParameters.Items.RemoveAt(index);
                    this.lstvTransmissionParameters.Items.Insert(index - 1, item);
                }
            }
        }

        private void BtnDown_Click(object sender, EventArgs e)
        {
            if (this.lstvTransmissionParameters.SelectedItems.Count > 0)
            {
                ListViewItem item = this.lstvTransmissionParameters.SelectedItems[0];
                int index = item.Index;
                // The last row cannot move down.
                if (index < this.lstvTransmissionParameters.Items.Count - 1)
                {
                    this.lstvTransmissionParameters.Items.RemoveAt(index);
                    this.lstvTransmissionParameters.Items.Insert(index + 1, item);
                }
            }
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // str is empty before the first row and '|' afterwards, so separators go only between
            // entries, e.g. "A&T1&mg|B&T2&%".
            System.Text.StringBuilder builder = new StringBuilder();
            string str = "";
            foreach (ListViewItem lvItem in this.lstvTransmissionParameters.Items)
            {
                builder.Append(str);
                builder.Append(lvItem.SubItems[0].Text + "&" + lvItem.SubItems[1].Text + "&" + lvItem.SubItems[2].Text);
                str = "|";
            }
            this.DataSerialization = builder.ToString();
            this.IsCanceled = false;
            // Hide keeps the form and its properties alive so the editor can read the result.
            this.Hide();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.IsCanceled = true;
            this.Hide();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Generated Code

        /// <summary>
        /// Lays out the name, tag and unit editors in a group box, a three-column list view with
        /// full-row single selection, and the button row.
        /// </summary>
        private void InitializeComponent()
        {
            this.grbSelectedTag = new System.Windows.Forms.GroupBox();
            this.lblUnit = new System.Windows.Forms.Label();
            this.lblTag = new System.Windows.Forms.Label();
            this.cbxTagName = new QUADANIX.ToolExtensions.TagCollection.SmartTagComboBox();
            this.txtUnit = new System.Windows.Forms.TextBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblSelectedName = new System.Windows.Forms.Label();
            this.lstvTransmissionParameters = new System.Windows.Forms.ListView();
            this.colName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colTag = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colUnit = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAddUpdate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.grbSelectedTag.SuspendLayout();
            this.SuspendLayout();
            // 
            // grbSelectedTag
            // 
            this.grbSelectedTag.Controls.Add(this.lblUnit);
            this.grbSelectedTag.Controls.Add(this.lblTag);
            this.grbSelectedTag.Controls.Add(this.cbxTagName);
            this.grbSelectedTag.Controls.Add(this.txtUnit);
            this.grbSelectedTag.Controls.Add(this.txtName);
            this.grbSelectedTag.Controls.Add(this.lblSelectedName);
            this.grbSelectedTag.Location = new System.Drawing.Point(15, 9);
            this.grbSelectedTag.Name = "grbSelectedTag";
            this.grbSelectedTag.Size = new System.Drawing.Size(608, 73);
            this.grbSelectedTag.TabIndex = 34;
            this.grbSelectedTag.TabStop = false;
            // 
            // lblUnit
            // 
            this.lblUnit.AutoSize = true;
            this.lblUnit.Location = new System.Drawing.Point(452, 16);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(29, 15);
            this.lblUnit.TabIndex = 5;
            this.lblUnit.Text = "Unit";
            // 
            // lblTag
            // 
            this.lblTag.AutoSize = true;
            this.lblTag.Location = new System.Drawing.Point(231, 16);
            this.lblTag.Name = "lblTag";
            this.lblTag.Size = new System.Drawing.Size(28, 15);
            this.lblTag.TabIndex = 4;
            this.lblTag.Text = "Tag";
            // 
            // cbxTagName
            // 
            this.cbxTagName.InRuntime = false;
            this.cbxTagName.Location = new System.Drawing.Point(234, 38);
            this.cbxTagName.Name = "cbxTagName";
            this.cbxTagName.Size = new System.Drawing.Size(215, 25);
            this.cbxTagName.TabIndex = 3;
            this.cbxTagName.TagName = "";
            // 
            // txtUnit
            // 
            this.txtUnit.Location = new System.Drawing.Point(455, 39);
            this.txtUnit.Name = "txtUnit";
            this.txtUnit.Size = new System.Drawing.Size(140, 21);
            this.txtUnit.TabIndex = 2;
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(13, 40);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(215, 21);
            this.txtName.TabIndex = 1;
            // 
            // lblSelectedName
            // 
            this.lblSelectedName.AutoSize = true;
            this.lblSelectedName.Location = new System.Drawing.Point(11, 16);
            this.lblSelectedName.Name = "lblSelectedName";
            this.lblSelectedName.Size = new System.Drawing.Size(41, 15);
            this.lblSelectedName.TabIndex = 0;
            this.lblSelectedName.Text = "Name";
            // 
            // lstvTransmissionParameters
            // 
            this.lstvTransmissionParameters.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colTag,
            this.colUnit});
            this.lstvTransmissionParameters.FullRowSelect = true;
            this.lstvTransmissionParameters.GridLines = true;
            this.lstvTransmissionParameters.HideSelection = false;
            this.lstvTransmissionParameters.Location = new System.Drawing.Point(15, 90);
            this.lstvTransmissionParameters.MultiSelect = false;
            this.lstvTransmissionParameters.Name = "lstvTransmissionParameters";
            this.lstvTransmissionParameters.Size = new System.Drawing.Size(608, 204);
            this.lstvTransmissionParameters.TabIndex = 35;
            this.lstvTransmissionParameters.UseCompatibleStateImageBehavior = false;
            this.lstvTransmissionParameters.View = System.Windows.Forms.View.Details;
            // 
            // colName
            // 
            this.colName.Text = "Name";
            this.colName.Width = 230;
            // 
            // colTag
            // 
            this.colTag.Text = "Tag";
            this.colTag.Width = 220;
            // 
            // colUnit
            // 
            this.colUnit.Text = "Unit";
            this.colUnit.Width = 150;
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(306, 302);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(89, 28);
            this.btnDown.TabIndex = 31;
            this.btnDown.Text = "Down";
            this.btnDown.UseVisualStyleBackColor = true;
            // 
            // btnUp
            // 
            this.btnUp.Location = new System.Drawing.Point(209, 302);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(89, 28);
            this.btnUp.TabIndex = 30;
            this.btnUp.Text = "Up";
            this.btnUp.UseVisualStyleBackColor = true;
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(112, 302);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(89, 28);
            this.btnRemove.TabIndex = 29;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            // 
            // btnAddUpdate
            // 
            this.btnAddUpdate.Location = new System.Drawing.Point(15, 302);
            this.btnAddUpdate.Name = "btnAddUpdate";
            this.btnAddUpdate.Size = new System.Drawing.Size(89, 28);
            this.btnAddUpdate.TabIndex = 28;
            this.btnAddUpdate.Text = "Add/Update";
            this.btnAddUpdate.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(534, 302);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(89, 28);
            this.btnCancel.TabIndex = 33;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(437, 302);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(89, 28);
            this.btnOK.TabIndex = 32;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // frmTransmissionParametersSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(632, 346);
            this.Controls.Add(this.grbSelectedTag);
            this.Controls.Add(this.lstvTransmissionParameters);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAddUpdate);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTransmissionParametersSettings";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Transmission Parameters Settings";
            this.grbSelectedTag.ResumeLayout(false);
            this.grbSelectedTag.PerformLayout();
            this.ResumeLayout(false);
        }
        private System.Windows.Forms.GroupBox grbSelectedTag;
        private System.Windows.Forms.TextBox txtUnit;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblSelectedName;
        private System.Windows.Forms.ListView lstvTransmissionParameters;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colTag;
        private System.Windows.Forms.ColumnHeader colUnit;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnAddUpdate;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private QUADANIX.ToolExtensions.TagCollection.SmartTagComboBox cbxTagName;
        private System.Windows.Forms.Label lblUnit;
        private System.Windows.Forms.Label lblTag;
        #endregion
    }
}
