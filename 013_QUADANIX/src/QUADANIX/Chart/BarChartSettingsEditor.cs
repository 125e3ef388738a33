/*
 * Lets the chart's serialized settings string be edited in the settings form. The form built for
 * the edit is kept so the edited value can be read back from it afterwards.
 */
using System.Windows.Forms;
using QUADANIX.ToolExtensions.PropertyEditor;

namespace QUADANIX.Chart
{
    /// <summary>
    /// Edits the Collection property of the chart with the settings dialog.
    /// </summary>
    public class BarChartSettingsEditor : PropertyEditorBase
    {
        /// <summary>
        /// Holds the form from the latest GetEditControl, which GetEditedValue reads instead of its
        /// EditControl argument.
        /// </summary>
        frmLeanChartSettings control;

        protected override Control GetEditControl(string PropertyName, object CurrentValue)
        {
            // CurrentValue must be a string or null; any other type throws InvalidCastException
            // here.
            control = new frmLeanChartSettings()
            {
                DataSerialization = (string)CurrentValue,
            };
            return control;
        }

        protected override object GetEditedValue(Control EditControl, string PropertyName, object OldValue)
        {
            // With no form yet built, the value stays unchanged.
            if (control == null) return OldValue;
            // A cancelled edit keeps the old value; otherwise the form's string replaces it.
            return control.IsCanceled ? OldValue : control.DataSerialization;
        }
    }
}
