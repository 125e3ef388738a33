/*
 * Edits an ordered list of last-energy tag names and converts it to and from one string in which
 * each name is preceded by a pipe, for example tags A and B become "|A|B". Load splits the
 * incoming DataSerialization into list rows, the Add, Remove, Up and Down buttons change the rows,
 * and OK rebuilds the string. OK and Cancel only set IsCanceled and hide the form, so the caller
 * reads both properties from the hidden instance afterwards.
 */
using System;
using System.Windows.Forms;

namespace QUADANIX.iEnergyTools
{
    /// <summary>
    /// Energy calculator settings form.
    /// </summary>
    public partial class frmEnergyCalculatorSettings : Form
    {
        /// <summary>
        /// Cancel or not cancel settings.
        /// </summary>
        public bool IsCanceled { get; set; }

        /// <summary>
        /// Data serialization string.
        /// </summary>
        public string DataSerialization { get; set; } = "";

        /// <summary>
        /// Default constructor
        /// </summary>
        public frmEnergyCalculatorSettings()
        {
            // InitializeComponent must run first because the handlers below attach to controls it
            // creates.
            InitializeComponent();

            Load += FrmAdderSettings_Load;
            btnAdd.Click += BtnAdd_Click;
            btnRemove.Click += BtnRemove_Click;
            btnUp.Click += BtnUp_Click;
            btnDown.Click += BtnDown_Click;
            btnOK.Click += BtnOK_Click;
            btnCancel.Click += BtnCancel_Click;
            InitToolTip();
        }

        /// <summary>
        /// Khởi tạo tool tip.
        /// </summary>
        private void InitToolTip()
        {
            var toolTip = new ToolTip
            {
                ToolTipTitle = @"Help",
                ToolTipIcon = ToolTipIcon.Info,
                IsBalloon = true,
                AutoPopDelay = 10000,
                InitialDelay = 1000,
            };

            toolTip.SetToolTip(smtSelectTagName, "Select the last energy tag name.");
            toolTip.SetToolTip(lstvEnergySettings, "List of last energy tag.");
        }

        /// <summary>
        /// Form load event
        /// </summary>
        private void FrmAdderSettings_Load(object sender, EventArgs e)
        {
            lstvEnergySettings.Items.Clear();
            // An empty string means no tags, so the list stays empty.
            if (DataSerialization == "")
                return;

            // The leading pipe written by OK makes the first split element empty; the empty-name
            // check below drops it, so "|A|B" yields rows A and B.
            var tagCollection = DataSerialization.Split('|');
            var count = tagCollection.Length;
            if (count == 0)
                return;

            for (var i = 0; i < count; i++)
            {
                var tagName = tagCollection[i];
                if (string.IsNullOrEmpty(tagName))
                    continue;

                lstvEnergySettings.Items.Add(tagName);
            }
        }

        /// <summary>
        /// Add tag name to list.
        /// </summary>
        private void BtnAdd_Click(object sender, EventArgs e)
        {
            var tagName = smtSelectTagName.TagName;
            if (string.IsNullOrEmpty(tagName))
                return;

            // Add refuses a name already in the list; the == comparison is ordinal and
            // case-sensitive, so names differing only in case are both accepted.
            foreach (ListViewItem item in lstvEnergySettings.Items)
            {
                if (item.SubItems[0].Text == tagName)
                {
                    MessageBox.Show($@"Tag '{tagName}' has been selected. Please choose another tag", @"QUADANIX",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            lstvEnergySettings.Items.Add(tagName);
        }

        /// <summary>
        /// Remove selected tag name.
        /// </summary>
        private void BtnRemove_Click(object sender, EventArgs e)
        {
            // The designer sets MultiSelect to false, so at most one item is selected here.
            if (lstvEnergySettings.SelectedItems.Count <= 0)
                return;

            foreach (ListViewItem item in lstvEnergySettings.SelectedItems)
                lstvEnergySettings.Items.Remove(item);
        }

        /// <summary>
        /// Up selected tag name index.
        /// </summary>
        private void BtnUp_Click(object sender, EventArgs e)
        {
            if (lstvEnergySettings.SelectedItems.Count <= 0)
                return;

            // Only the first selected item moves; it is removed before being reinserted because a
            // ListViewItem already in a ListView cannot be inserted again.
            var item = lstvEnergySettings.SelectedItems[0];
            var index = item.Index;
            // Index 0 is already the top row, so nothing moves.
            if (index <= 0)
                return;

            lstvEnergySettings.Items.RemoveAt(index);
            lstvEnergySettings.Items.Insert(index - 1, item);
        }

        /// <summary>
        /// Down selected tag name index.
        /// </summary>
        private void BtnDown_Click(object sender, EventArgs e)
        {
            if (lstvEnergySettings.SelectedItems.Count <= 0)
                return;

            var item = lstvEnergySettings.SelectedItems[0];
            var index = item.Index;
            // The last row, at index Count - 1, cannot move lower.
            if (index >= lstvEnergySettings.Items.Count - 1)
                return;

            lstvEnergySettings.Items.RemoveAt(index);
            lstvEnergySettings.Items.Insert(index + 1, item);
        }

        /// <summary>
        /// Form OK button click event.
        /// </summary>
        private void BtnOK_Click(object sender, EventArgs e)
        {
            // Row order becomes name order in the string; the calculators' reset handlers give the
            // first name the newest reset total and shift each earlier value one name further
            // down.
            DataSerialization = string.Empty;
            foreach (ListViewItem item in lstvEnergySettings.Items)
            {
                var pattern = $@"|{item.SubItems[0].Text}";
                DataSerialization += pattern;
            }
            IsCanceled = false;
            // Hide rather than Close keeps the form and its properties available to the editor
            // that reads DataSerialization and IsCanceled afterwards.
            Hide();
        }

        /// <summary>
        /// Form Cancel button click event.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            IsCanceled = true;
            Hide();
        }
    }
}
