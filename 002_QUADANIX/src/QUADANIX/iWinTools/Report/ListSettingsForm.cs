using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QUADANIX.ToolExtensions.TagCollection;

namespace QUADANIX.iWinTools
{
    /// <summary>
    /// What the settings dialogs of the designer editors share. SerializeString holds the entries joined by "|",
    /// each of its fields joined by ","; the first field is the entry's key. Add/Update, Remove, Up and Down edit the
    /// list, OK writes SerializeString back, Cancel keeps it. The form hides instead of closing, so the editor can
    /// still read SerializeString and IsCanceled.
    /// </summary>
    public class ListSettingsForm : Form
    {
        #region Properties
        public bool IsCanceled { get; set; }

        public string SerializeString { get; set; } = "";
        #endregion

        #region Controls
        private readonly Control[] inputs;
        private readonly GroupBox grbSelected = new GroupBox();
        private readonly ListView lstvSettings = new ListView();
        private readonly Button btnAddUpdate = new Button();
        private readonly Button btnRemove = new Button();
        private readonly Button btnUp = new Button();
        private readonly Button btnDown = new Button();
        private readonly Button btnOK = new Button();
        private readonly Button btnCancel = new Button();
        #endregion

        #region Control Designer
        /// <summary>One field per input, shown left to right in the group box and as the list's columns.</summary>
        protected ListSettingsForm(string title, string[] fieldNames, Control[] inputs)
        {
            this.inputs = inputs;
            SuspendLayout();
            int width = 608 / inputs.Length;
            grbSelected.Location = new Point(15, 9);
            grbSelected.Size = new Size(608, 73);
            grbSelected.Name = "grbSelected";
            for (int i = 0; i < inputs.Length; i++)
            {
                grbSelected.Controls.Add(new Label { AutoSize = true, Location = new Point(11 + i * width, 16), Text = fieldNames[i] });
                inputs[i].Location = new Point(13 + i * width, 38);
                inputs[i].Size = new Size(width - 16, 25);
                inputs[i].TabIndex = i;
                grbSelected.Controls.Add(inputs[i]);
                lstvSettings.Columns.Add(fieldNames[i], width - 4);
            }
            lstvSettings.FullRowSelect = true;
            lstvSettings.GridLines = true;
            lstvSettings.HideSelection = false;
            lstvSettings.MultiSelect = false;
            lstvSettings.Location = new Point(15, 90);
            lstvSettings.Size = new Size(608, 204);
            lstvSettings.Name = "lstvSettings";
            lstvSettings.View = View.Details;
            Button[] buttons = { btnAddUpdate, btnRemove, btnUp, btnDown, btnOK, btnCancel };
            string[] texts = { "Add/Update", "Remove", "Up", "Down", "OK", "Cancel" };
            int[] lefts = { 15, 112, 209, 306, 437, 534 };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Location = new Point(lefts[i], 302);
                buttons[i].Size = new Size(89, 28);
                buttons[i].Text = texts[i];
                buttons[i].Name = "btn" + texts[i].Replace("/", "");
                buttons[i].UseVisualStyleBackColor = true;
            }
            Controls.Add(grbSelected);
            Controls.Add(lstvSettings);
            Controls.AddRange(buttons);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(632, 346);
            Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = title;
            ResumeLayout(false);

            Load += ListSettingsForm_Load;
            lstvSettings.SelectedIndexChanged += LstvSettings_SelectedIndexChanged;
            btnAddUpdate.Click += BtnAddUpdate_Click;
            btnRemove.Click += BtnRemove_Click;
            btnUp.Click += (sender, e) => Move(-1);
            btnDown.Click += (sender, e) => Move(1);
            btnOK.Click += BtnOK_Click;
            btnCancel.Click += BtnCancel_Click;
        }
        #endregion

        #region Methods
        /// <summary>A tag picker gives its TagName, any other input its Text.</summary>
        private static string GetField(Control input) => input is SmartTagComboBox tag ? tag.TagName : input.Text;

        private static void SetField(Control input, string value)
        {
            if (input is SmartTagComboBox tag) tag.TagName = value;
            else input.Text = value;
        }

        private void ListSettingsForm_Load(object sender, EventArgs e)
        {
            lstvSettings.Items.Clear();
            // Entries without exactly one field per input are dropped, and are lost when OK is pressed.
            foreach (string entry in (SerializeString ?? "").Split('|'))
            {
                string[] fields = entry.Split(',');
                if (fields.Length == inputs.Length && fields[0] != "")
                    lstvSettings.Items.Add(new ListViewItem(fields));
            }
        }

        private void LstvSettings_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstvSettings.SelectedItems.Count <= 0) return;
            for (int i = 0; i < inputs.Length; i++)
                SetField(inputs[i], lstvSettings.SelectedItems[0].SubItems[i].Text);
        }

        /// <summary>An entry whose key is in the list already is updated in place, a new key is appended.</summary>
        private void BtnAddUpdate_Click(object sender, EventArgs e)
        {
            string[] fields = inputs.Select(input => GetField(input).Trim()).ToArray();
            // "|" and "," are the separators of SerializeString, so a field holding one is refused.
            if (fields.Any(f => f == "" || f.Contains("|") || f.Contains(","))) return;
            foreach (ListViewItem item in lstvSettings.Items)
            {
                if (item.SubItems[0].Text == fields[0])
                {
                    for (int i = 1; i < fields.Length; i++) item.SubItems[i].Text = fields[i];
                    return;
                }
            }
            lstvSettings.Items.Add(new ListViewItem(fields));
        }

        private void BtnRemove_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lstvSettings.SelectedItems) lstvSettings.Items.Remove(item);
        }

        private void Move(int step)
        {
            if (lstvSettings.SelectedItems.Count <= 0) return;
            ListViewItem item = lstvSettings.SelectedItems[0];
            int index = item.Index + step;
            if (index < 0 || index >= lstvSettings.Items.Count) return;
            // Removing the item and inserting it again moves it and keeps it selected.
            lstvSettings.Items.Remove(item);
            lstvSettings.Items.Insert(index, item);
        }

        /// <summary>Rebuilds the string in list order, which is the order the controls show the entries in.</summary>
        private void BtnOK_Click(object sender, EventArgs e)
        {
            SerializeString = string.Join("|", lstvSettings.Items.Cast<ListViewItem>()
                .Select(item => string.Join(",", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))));
            IsCanceled = false;
            DialogResult = DialogResult.OK;
            Hide();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            IsCanceled = true;
            DialogResult = DialogResult.Cancel;
            Hide();
        }
        #endregion
    }
}
