// Stand-in for QUADANIX.ToolExtensions.Control of the maker's helper library: the check-list combo box and the
// grid column whose cells span several rows, which 011's two reporters use.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace QUADANIX.ToolExtensions.Control
{
    /// <summary>
    /// A combo box whose drop-down is a list of check boxes over its Items; the text shows the checked items joined
    /// by ValueSeparator.
    /// </summary>
    public class CheckComboBox : ComboBox
    {
        private readonly CheckedListBox list = new CheckedListBox { BorderStyle = BorderStyle.None, IntegralHeight = false };
        private readonly Form popup = new Form { FormBorderStyle = FormBorderStyle.None, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual };

        public CheckComboBox()
        {
            list.Dock = DockStyle.Fill;
            list.ItemCheck += List_ItemCheck;
            popup.Controls.Add(list);
            popup.Deactivate += (sender, e) => popup.Hide();
        }

        public bool CheckOnClick
        {
            get { return list.CheckOnClick; }
            set { list.CheckOnClick = value; }
        }

        public string ValueSeparator { get; set; } = ", ";

        /// <summary>The checked items, in the order of Items.</summary>
        public CheckedListBox.CheckedItemCollection CheckedItems
        {
            get
            {
                Synchronize();
                return list.CheckedItems;
            }
        }

        /// <summary>
        /// Closes the plain list as it opens and shows the check list under the box instead, or hides the check list
        /// when it is shown. It hides too when another window is activated.
        /// </summary>
        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            BeginInvoke(new Action(() =>
            {
                DroppedDown = false;
                if (popup.Visible)
                {
                    popup.Hide();
                    return;
                }
                Synchronize();
                int height = Math.Min(Math.Max(Items.Count, 1), MaxDropDownItems) * list.ItemHeight + 4;
                popup.Bounds = new Rectangle(PointToScreen(new Point(0, Height)), new Size(Width, height));
                popup.Show(FindForm());
            }));
        }

        /// <summary>Gives the check list the items of the box, keeping the check of each item still there.</summary>
        private void Synchronize()
        {
            if (list.Items.Cast<object>().SequenceEqual(Items.Cast<object>())) return;
            var checkedItems = list.CheckedItems.Cast<object>().ToList();
            list.Items.Clear();
            foreach (object item in Items)
                list.Items.Add(item, checkedItems.Contains(item));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) popup.Dispose();
            base.Dispose(disposing);
        }

        private void List_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck comes before the check changes, so the new state of that item is taken from the event.
            var checkedItems = list.Items.Cast<object>()
                .Where((item, index) => index == e.Index ? e.NewValue == CheckState.Checked : list.GetItemChecked(index));
            Text = string.Join(ValueSeparator, checkedItems);
        }
    }

    /// <summary>A text box column of spanned cells.</summary>
    public class DataGridViewTextBoxSpannedColumn : DataGridViewColumn
    {
        public DataGridViewTextBoxSpannedColumn() : base(new DataGridViewTextBoxSpannedCell())
        {
        }
    }

    /// <summary>
    /// A text box cell that, with a RowSpan above 1, paints as one cell over itself and the RowSpan - 1 cells below
    /// it in its column, showing its own value.
    /// </summary>
    public class DataGridViewTextBoxSpannedCell : DataGridViewTextBoxCell
    {
        public int RowSpan { get; set; } = 1;

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            DataGridView grid = DataGridView;
            int ownerRow = rowIndex;
            DataGridViewTextBoxSpannedCell owner = this;
            for (int row = rowIndex - 1; grid != null && row >= 0; row--)
            {
                if (grid.Rows[row].Cells[ColumnIndex] is DataGridViewTextBoxSpannedCell cell && row + cell.RowSpan > rowIndex)
                {
                    owner = cell;
                    ownerRow = row;
                    break;
                }
            }

            if (grid == null || (owner == this && RowSpan <= 1))
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText,
                    cellStyle, advancedBorderStyle, paintParts);
                return;
            }

            // Each row of the span paints its part of one cell: the background, the outer borders only, and the
            // owner's text placed in the whole span.
            int top = cellBounds.Top, height = 0, lastRow = Math.Min(ownerRow + owner.RowSpan, grid.RowCount) - 1;
            for (int row = ownerRow; row < rowIndex; row++) top -= grid.Rows[row].Height;
            for (int row = ownerRow; row <= lastRow; row++) height += grid.Rows[row].Height;
            var merged = new Rectangle(cellBounds.Left, top, cellBounds.Width, height);
            bool selected = (cellState & DataGridViewElementStates.Selected) != 0;
            DataGridViewCellStyle style = owner == this ? cellStyle : owner.InheritedStyle;

            using (var brush = new SolidBrush(selected ? cellStyle.SelectionBackColor : cellStyle.BackColor))
                graphics.FillRectangle(brush, cellBounds);
            var border = new DataGridViewAdvancedBorderStyle
            {
                Left = advancedBorderStyle.Left,
                Right = advancedBorderStyle.Right,
                Top = rowIndex == ownerRow ? advancedBorderStyle.Top : DataGridViewAdvancedCellBorderStyle.None,
                Bottom = rowIndex == lastRow ? advancedBorderStyle.Bottom : DataGridViewAdvancedCellBorderStyle.None
            };
            PaintBorder(graphics, clipBounds, cellBounds, cellStyle, border);

            string text = Convert.ToString(owner == this ? formattedValue : owner.FormattedValue);
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis |
                (style.Alignment.ToString().EndsWith("Center") ? TextFormatFlags.HorizontalCenter :
                 style.Alignment.ToString().EndsWith("Right") ? TextFormatFlags.Right : TextFormatFlags.Left);
            GraphicsState state = graphics.Save();
            graphics.SetClip(cellBounds, CombineMode.Intersect);
            TextRenderer.DrawText(graphics, text, style.Font, merged, selected ? style.SelectionForeColor : style.ForeColor, flags);
            graphics.Restore(state);
        }
    }
}
