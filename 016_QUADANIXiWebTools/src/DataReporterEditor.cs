/*
 * Design-time property editors built on PropertyEditorBase. One hosts an
 * iWinTools.Data_Reporter_Settings control to edit a serialized string, and two offer fixed lists
 * of strings. In each editor, GetEditControl builds the control from the current value and keeps
 * it in a field, and GetEditedValue later reads that same field, so on one instance the calls must
 * come in that order. Clicking an item in either list closes the drop-down.
 */
using System;
using System.Windows.Forms;
using QUADANIX.ToolExtensions.PropertyEditor;

namespace QUADANIX.iWebTools
{
    public class DataReporterFormEditor : PropertyEditorBase
    {
        /// <summary>
        /// Set by GetEditControl and read back by GetEditedValue; it is null until the first edit,
        /// which GetEditedValue treats as no change.
        /// </summary>
        private iWinTools.Data_Reporter_Settings myControl;

        protected override Control GetEditControl(string PropertyName, object CurrentValue)
        {
            myControl = new iWinTools.Data_Reporter_Settings();
            // The cast accepts null but throws if the property value is not a string.
            String XMLString1 = (string)CurrentValue;
            myControl.SerializeString = XMLString1;
            return myControl;
        }

        protected override object GetEditedValue(Control EditControl, string PropertyName, object OldValue)
        {
            // If no control was built or the user cancelled, the property keeps its old value;
            // otherwise the result is the control's SerializeString.
            if (myControl == null)
                return OldValue;
            if (myControl.IsCanceled)
                return OldValue;
            else
                return myControl.SerializeString;
        }
    }

    public class DataReporterListboxEditor1 : PropertyEditorBase
    {
        private ListBox myListBox;

        protected override Control GetEditControl(string PropertyName, object CurrentValue)
        {
            myListBox = new ListBox();
            myListBox.BorderStyle = BorderStyle.None;
            myListBox.Items.Clear();
            myListBox.Items.Add("None");
            myListBox.Items.Add("Line");
            myListBox.Items.Add("Column");
            myListBox.Items.Add("Scatter");
            // FindString returns the first item that starts with the current value, ignoring case,
            // or -1 when none does, which leaves no item selected.
            myListBox.SelectedIndex = myListBox.FindString((string)CurrentValue);
            // PreferredHeight sizes the list to show all four items without scrolling.
            myListBox.Height = myListBox.PreferredHeight;

            // A click on an item closes the drop-down, and GetEditedValue then reads the selected
            // text.
            myListBox.Click += myListBox_Click;
            return (myListBox);
        }

        protected override object GetEditedValue(Control EditControl, string PropertyName, object OldValue)
        {
            return (myListBox.Text);
        }

        private void myListBox_Click(object sender, System.EventArgs e)
        {
            CloseDropDownWindow();
        }
    }

    public class DataReporterListboxEditor2 : PropertyEditorBase
    {
        private ListBox myListBox;

        protected override Control GetEditControl(string PropertyName, object CurrentValue)
        {
            myListBox = new ListBox();
            myListBox.BorderStyle = BorderStyle.None;
            myListBox.Items.Clear();
            myListBox.Items.Add("xlExcel9795");
            myListBox.Items.Add("xlExcel8");
            myListBox.Items.Add("xlExcel12");
            myListBox.Items.Add("xlOpenXMLWorkbook");
            myListBox.Items.Add("xlCSV");
            // Prefix matching applies here too: a current value of "xlExcel" selects
            // "xlExcel9795", the first item that begins with it.
            myListBox.SelectedIndex = myListBox.FindString((string)CurrentValue);
            myListBox.Height = myListBox.PreferredHeight;

            myListBox.Click += myListBox_Click;
            return (myListBox);
        }

        protected override object GetEditedValue(Control EditControl, string PropertyName, object OldValue)
        {
            return (myListBox.Text);
        }

        private void myListBox_Click(object sender, System.EventArgs e)
        {
            CloseDropDownWindow();
        }
    }
}
