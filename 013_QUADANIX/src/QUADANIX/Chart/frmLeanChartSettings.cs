/*
 * Edits an ordered list of chart series, each made of a tag name, an alias and a fill color, and
 * exchanges that list with the caller as one delimited string. The caller sets DataSerialization
 * before the form loads. Load then fills the tag and color pickers and parses that string into
 * list rows. Add/Update, Remove, Up and Down edit the rows, and selecting a row copies its three
 * values back into the input controls. OK rebuilds DataSerialization from the rows in display
 * order, while Cancel leaves it alone; both only hide the form, so the caller reads the properties
 * afterward.
 */
using QUADANIX.ToolExtensions.TagCollection;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QUADANIX.Chart
{
    /// <summary>
    /// Settings form
    /// </summary>
    public partial class frmLeanChartSettings : Form
    {
        private GroupBox grbSettings;
        private ComboBox cbxSelectedName;
        private TextBox txtSelectedAlias;
        private Label lblSelectedAlias;
        private Label lblSelectedName;
        private ListView lstvBarChart;
        private ColumnHeader colSelectedTag;
        private ColumnHeader colAlias;
        private ColumnHeader colFillColor;
        private Button btnAddUpdate;
        private Button btnDown;
        private Button btnUp;
        private Button btnCancel;
        private Button btnOK;
        private Button btnRemove;
        private ComboBox cbxFillColor;
        private Label lblFillColor;

        /// <summary>
        /// OK sets this to false and Cancel sets it to true; the caller checks it after the form
        /// hides to decide whether to use DataSerialization.
        /// </summary>
        public bool IsCanceled { get; set; }
        /// <summary>
        /// Holds the rows as "|name&amp;alias&amp;color" for each row, so two rows give
        /// "|T1&amp;A&amp;Red|T2&amp;B&amp;Blue". Load reads it, so it must be set before the form
        /// is first shown.
        /// </summary>
        public string DataSerialization { get; set; } = "";

        /// <summary>
        /// Constructor of form
        /// </summary>
        public frmLeanChartSettings()
        {
            InitializeComponent();

            this.Load += FrmBarChartSettings_Load;
            this.lstvBarChart.SelectedIndexChanged += LstvBarChart_SelectedIndexChanged;
            this.btnAddUpdate.Click += BtnAddUpdate_Click;
            this.btnRemove.Click += BtnRemove_Click;
            this.btnUp.Click += BtnUp_Click;
            this.btnDown.Click += BtnDown_Click;
            this.btnOK.Click += BtnOK_Click;
            this.btnCancel.Click += BtnCancel_Click;

            InitToolTip();
        }

        /// <summary>
        /// Initialize tool tip
        /// </summary>
        private void InitToolTip()
        {
            ToolTip toolTip = new ToolTip
            {
                ToolTipTitle = "Help",
                ToolTipIcon = ToolTipIcon.Info,
                IsBalloon = true,
                AutoPopDelay = 10000,
                InitialDelay = 1000
            };

            toolTip.SetToolTip(this.cbxSelectedName, "Select the tag name.");
            toolTip.SetToolTip(this.txtSelectedAlias, "Enter the alias of tag.");
            toolTip.SetToolTip(this.cbxFillColor, "Select the fill color of tag's chart");
        }

        /// <summary>
        /// Initialize data
        /// </summary>
        private void FrmBarChartSettings_Load(object sender, EventArgs e)
        {
            // Tag collection
            this.cbxSelectedName.Items.Clear();
            // Supplies the names for the Name picker. A null or empty list leaves the picker
            // blank; otherwise the first name is preselected.
            List<string> tagNames = TagCollectionAccess.Convert();
            if(tagNames != null)
            {
                if (tagNames.Count > 0)
                {
                    this.cbxSelectedName.Items.AddRange(tagNames.ToArray());
                    this.cbxSelectedName.Text = this.cbxSelectedName.Items[0].ToString();
                }
            }

            // Color
            this.cbxFillColor.DrawItem += new DrawItemEventHandler(Color_DrawItem);

            // The public static properties declared on Color itself are its named colors, so their
            // names fill the picker and can be turned back into colors with Color.FromName when
            // drawn.
            var allColorProps = typeof(System.Drawing.Color).GetProperties(System.Reflection.BindingFlags.Static |
                                                                           System.Reflection.BindingFlags.DeclaredOnly |
                                                                           System.Reflection.BindingFlags.Public);
            foreach (var color in allColorProps)
            {
                this.cbxFillColor.Items.Add(color.Name);
                this.cbxFillColor.Text = "Blue";
            }

            // ListView
            for (int i = 1; i <= 5; i++)
                this.lstvBarChart.Items.Clear();

            // Data Serialization
            if (DataSerialization == "")
                return;

            // For "|T1&A&Red", Split gives "" and "T1&A&Red". The empty leading piece splits into
            // one part and is skipped by the count check below, and the second piece becomes a row
            // with three columns.
            string[] items = DataSerialization.Split('|');
            int len = items.Length;
            if (len == 0)
                return;

            for (int i = 0; i < len; i++)
            {
                string[] vars = items[i].Split('&');
                // A piece without exactly three parts is dropped silently instead of stopping the
                // load.
                if (vars.Length != 3)
                {
                    continue;
                }

                this.lstvBarChart.Items.Add(new ListViewItem(vars));
            }
        }

        /// <summary>
        /// Color combobox item
        /// </summary>
        private void Color_DrawItem(object sender, DrawItemEventArgs e)
        {
            try
            {
                System.Drawing.Graphics gObj = e.Graphics;
                System.Drawing.Rectangle gRectangle = e.Bounds;
                // Index is -1 when the box draws with no item, such as an empty edit area; nothing
                // is drawn then.
                if (e.Index >= 0)
                {
                    string colorName = ((ComboBox)sender).Items[e.Index].ToString();
                    System.Drawing.Font font = new System.Drawing.Font("Microsoft Sans Serif", 9, System.Drawing.FontStyle.Regular);
                    System.Drawing.Color c = System.Drawing.Color.FromName(colorName);
                    System.Drawing.Brush b = new System.Drawing.SolidBrush(c);
                    // Draws the color name in black on the left, then a swatch starting 110 pixels
                    // in and inset 5 pixels at top and bottom.
                    gObj.DrawString(colorName, font, System.Drawing.Brushes.Black, gRectangle.X, gRectangle.Top);
                    gObj.FillRectangle(b, gRectangle.X+110, gRectangle.Y+5, gRectangle.Width - 10, gRectangle.Height - 10);
                }
            }
            catch { }
        }

        /// <summary>
        /// Tag list view item changed
        /// </summary>
        private void LstvBarChart_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lstvBarChart.SelectedItems.Count <= 0)
                return;

            // SubItems 0, 1 and 2 hold the name, alias and color, which is the same order the
            // columns and the serialization use.
            this.cbxSelectedName.Text = this.lstvBarChart.SelectedItems[0].SubItems[0].Text;
            this.txtSelectedAlias.Text = this.lstvBarChart.SelectedItems[0].SubItems[1].Text;
            this.cbxFillColor.Text = this.lstvBarChart.SelectedItems[0].SubItems[2].Text;
        }

        private void BtnAddUpdate_Click(object sender, EventArgs e)
        {
            // Empty fields are ignored. Any '|' or '&' is refused, because those characters
            // separate rows and fields in DataSerialization and would split the row differently on
            // the next load.
            string selectedName = this.cbxSelectedName.Text.Trim();
            string selectedAlias = this.txtSelectedAlias.Text.Trim();
            string fillColor = this.cbxFillColor.Text.Trim();

            // Validate
            if (string.IsNullOrEmpty(selectedName) || string.IsNullOrEmpty(selectedAlias) || string.IsNullOrEmpty(fillColor))
                return;

            if (selectedName.Contains("|") || selectedName.Contains("&") ||
                selectedAlias.Contains("|") || selectedAlias.Contains("&") ||
                fillColor.Contains("|") || fillColor.Contains("&"))
                return;

            // Check existing
            foreach (ListViewItem item in this.lstvBarChart.Items)
            {
                // The tag name is the key. An exact, case-sensitive match updates that row in
                // place and keeps its position; with no match a new row is appended at the end.
                if(item.SubItems[0].Text == selectedName)
                {
                    item.SubItems[1].Text = selectedAlias;
                    item.SubItems[2].Text = fillColor;
                    return;
                }
            }

            // Add new
            this.lstvBarChart.Items.Add(new ListViewItem(new string[] { selectedName, selectedAlias, fillColor}));
        }

        private void BtnRemove_Click(object sender, EventArgs e)
        {
            if (this.lstvBarChart.SelectedItems.Count <= 0)
                return;

            // MultiSelect is off, so at most one row is removed.
            foreach (ListViewItem item in this.lstvBarChart.SelectedItems)
                this.lstvBarChart.Items.Remove(item);
        }

        private void BtnUp_Click(object sender, EventArgs e)
        {
            if (this.lstvBarChart.SelectedItems.Count <= 0)
                return;

            var item = this.lstvBarChart.SelectedItems[0];
            int index = item.Index;

            // The move removes the item and reinserts the same item one slot earlier; the first
            // row stays where it is.
            if (index > 0)
            {
                this.lstvBarChart.Items.RemoveAt(index);
                this.lstvBarChart.Items.Insert(index - 1, item);
            }
        }

        private void BtnDown_Click(object sender, EventArgs e)
        {
            if (this.lstvBarChart.SelectedItems.Count <= 0)
                return;

            var item = this.lstvBarChart.SelectedItems[0];
            int index = item.Index;

            // The last row, at index Count - 1, cannot move further down.
            if (index < this.lstvBarChart.Items.Count - 1)
            {
                this.lstvBarChart.Items.RemoveAt(index);
                this.lstvBarChart.Items.Insert(index + 1, item);
            }
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            DataSerialization = "";
            foreach (ListViewItem item in this.lstvBarChart.Items)
            {
                // Each row is prefixed with '|', so the result starts with an empty piece that
                // Load skips. With no rows the result is an empty string, which Load treats as
                // nothing to parse.
                string str = string.Format("|{0}&{1}&{2}", item.SubItems[0].Text,
                                                             item.SubItems[1].Text,
                                                             item.SubItems[2].Text);
                this.DataSerialization += str;
            }

            this.IsCanceled = false;
            // Hide, unlike Close, keeps the form and its properties available to the caller.
            this.Hide();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // DataSerialization is left untouched, so it still holds the caller's value or the
            // last OK result.
            this.IsCanceled = true;
            this.Hide();
        }
    }
}
