/*
 * Edits the tag-to-column mapping as rows of value, alias and data type. The stored text joins the
 * three fields with '&' and the rows with '|', as in "t1&Temp&Float|t2&Run&Bool". On load the form
 * parses DataSerialization into the list and lets the user add, update, remove and reorder rows.
 * On OK it rebuilds the string in list order and writes a copy to a text file. It only hides
 * itself, so the caller reads IsCanceled and DataSerialization from the same instance afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace iDataLogMQTT
{
    public partial class frmDataLoggerSettings : Form
    {
        /// <summary>
        /// Cancel sets this to true and OK sets it to false; while it is true, the property editor
        /// returns the old value.
        /// </summary>
        public bool IsCanceled { get; set; }
        /// <summary>
        /// Read once when the form loads, so it must be assigned before the form is shown; OK
        /// overwrites it with the rebuilt text.
        /// </summary>
        public string DataSerialization { get; set; } = "";

        public frmDataLoggerSettings()
        {
            this.InitializeComponent();
            this.Load += FrmDataLoggerSettings_Load;
            this.lstvDataLoggerSettings.SelectedIndexChanged += LstvDataLoggerSettings_SelectedIndexChanged;
            btnAddUpdate.Click += BtnAddUpdate_Click;
            btnRemove.Click += BtnRemove_Click;
            btnUp.Click += BtnUp_Click;
            btnDown.Click += BtnDown_Click;
            btnOK.Click += BtnOK_Click;
            btnCancel.Click += BtnCancel_Click;

            InitToolTip();
        }

        private void InitToolTip()
        {
            var toolTip = new ToolTip
            {
                ToolTipTitle = "Help",
                ToolTipIcon = ToolTipIcon.Info,
                IsBalloon = true,
                AutoPopDelay = 10000,
                InitialDelay = 1000
            };

            // Tooltip cho Value
            toolTip.SetToolTip(txtValue, "Nhập giá trị (Value).");

            // Tooltip cho Alias
            toolTip.SetToolTip(txtAlias, "Nhập alias của giá trị.");

            // Tooltip cho Data Type
            toolTip.SetToolTip(cbbDataType, "Nhập kiểu dữ liệu (Data Type).");
        }

        private void FrmDataLoggerSettings_Load(object sender, EventArgs e)
        {
            this.lstvDataLoggerSettings.Items.Clear();
            if (DataSerialization == "") return;

            string[] mappings = DataSerialization.Split('|');
            int length = mappings.Length;
            if (length == 0) return;

            for (int i = 0; i < length; i++)
            {
                string[] parts = mappings[i].Split('&');
                // A row that does not split into exactly three parts, such as an empty entry or
                // "a&b", is skipped rather than shown partly filled.
                if (parts.Length != 3) continue;
                this.lstvDataLoggerSettings.Items.Add(new ListViewItem(parts));
            }
        }

        private void LstvDataLoggerSettings_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Copies the selected row into the edit boxes so Add/Update can change it; with
            // nothing selected, the boxes keep their text.
            if (this.lstvDataLoggerSettings.SelectedItems.Count <= 0) return;
            txtValue.Text = this.lstvDataLoggerSettings.SelectedItems[0].SubItems[0].Text;
            txtAlias.Text = this.lstvDataLoggerSettings.SelectedItems[0].SubItems[1].Text;
            cbbDataType.Text = this.lstvDataLoggerSettings.SelectedItems[0].SubItems[2].Text;
        }

        private void BtnAddUpdate_Click(object sender, EventArgs e)
        {
            string value = txtValue.Text.Trim();
            string alias = txtAlias.Text.Trim();
            string dataType = cbbDataType.Text.Trim();

            // Input is trimmed and silently rejected when any field is empty or holds '|' or '&'.
            // Either character would split the row wrongly when the string is parsed again.
            if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(alias) || string.IsNullOrEmpty(dataType)) return;
            if (value.Contains('|') || value.Contains('&') || dataType.Contains('|') || dataType.Contains('&')) return;
            if (alias.Contains('|') || alias.Contains('&')) return;

            foreach (ListViewItem item in this.lstvDataLoggerSettings.Items)
            {
                // Entries are matched first on alias and value together, then on alias alone, then
                // on value alone; the first matching row decides the outcome, and aliases stay
                // unique because they become column names: a value does not take an alias that a
                // later row holds, whose row then refuses it.
                if (item.SubItems[1].Text == alias && item.SubItems[0].Text == value)
                {
                    item.SubItems[2].Text = dataType;
                    return;
                }
                else if (item.SubItems[1].Text == alias)
                {
                    MessageBox.Show("Alias đã tồn tại!", "QUADANIX", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                else if (item.SubItems[0].Text == value && !this.lstvDataLoggerSettings.Items.Cast<ListViewItem>().Any(other => other.SubItems[1].Text == alias))
                {
                    item.SubItems[1].Text = alias;
                    item.SubItems[2].Text = dataType;
                    return;
                }
            }
            // Reached only when no row matched by alias or value. For rows t1&Temp and t2&Run,
            // entering t3&Press appends a row, while entering t3&Temp stops at the alias warning
            // on the first row.
            this.lstvDataLoggerSettings.Items.Add(new ListViewItem(new string[] { value, alias, dataType }));
        }

        private void BtnRemove_Click(object sender, EventArgs e)
        {
            if (this.lstvDataLoggerSettings.SelectedItems.Count <= 0) return;
            foreach (ListViewItem item in this.lstvDataLoggerSettings.SelectedItems) this.lstvDataLoggerSettings.Items.Remove(item);
        }

        private void BtnUp_Click(object sender, EventArgs e)
        {
            if (this.lstvDataLoggerSettings.SelectedItems.Count <= 0) return;
            // MultiSelect is off, so this is the only selection. Removing the item object and
            // reinserting it one place higher keeps its subitems, and the first row stays put.
            ListViewItem item = this.lstvDataLoggerSettings.SelectedItems[0];
            int index = item.Index;
            if (index > 0)
            {
                this.lstvDataLoggerSettings.Items.RemoveAt(index);
                this.lstvDataLoggerSettings.Items.Insert(index - 1, item);
            }
        }

        private void BtnDown_Click(object sender, EventArgs e)
        {
            if (this.lstvDataLoggerSettings.SelectedItems.Count <= 0) return;
            ListViewItem item = this.lstvDataLoggerSettings.SelectedItems[0];
            int index = item.Index;
            // The last row cannot move down; otherwise the same remove-and-insert as Up moves the
            // item one place lower.
            if (index < this.lstvDataLoggerSettings.Items.Count - 1)
            {
                this.lstvDataLoggerSettings.Items.RemoveAt(index);
                this.lstvDataLoggerSettings.Items.Insert(index + 1, item);
            }
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // Rebuilt from scratch in list order, so the row order sets the order of the stored
            // mappings and of the columns the table is created with.
            DataSerialization = "";
            foreach (ListViewItem item in lstvDataLoggerSettings.Items)
            {
                string serialized = item.SubItems[0].Text + '&' + item.SubItems[1].Text + '&' + item.SubItems[2].Text;
                DataSerialization = string.IsNullOrEmpty(DataSerialization) ? serialized : $"{DataSerialization}|{serialized}";
            }

            // The copy goes to the first of two candidate folders that exists, or else, after a
            // warning, to a file at the drive root; any existing file is deleted and then written
            // whole.
            string path = @"C:\Program Files\CalreZa\QUADANIX\DesignerFiles\DataLogMQTTTagAlias.txt";
            if (!Directory.Exists(Path.GetDirectoryName(path)))
            {
                path = @"C:\Program Files (x86)\ATPro\QUADANIX\DesignerFiles\DataLogMQTTTagAlias.txt";
                if (!Directory.Exists(Path.GetDirectoryName(path)))
                {
                    MessageBox.Show("Không tìm thấy thư mục QUADANIX\\DesignerFiles trên máy tính này", "QUADANIX");
                    path = @"C:\DataLogMQTTTagAlias.txt";
                }
            }
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                File.WriteAllText(path, DataSerialization);
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException || ex is IOException)
            {
                // The copy is not written (no right to the folder); the mapping itself is kept.
                MessageBox.Show(ex.Message, "QUADANIX");
            }

            // The form is hidden instead of closed so the editor can still read the result from
            // this instance.
            IsCanceled = false;
            this.Hide();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // DataSerialization is left as loaded, and the editor keeps the old value because
            // IsCanceled is true.
            IsCanceled = true;
            this.Hide();
        }
    }
}
