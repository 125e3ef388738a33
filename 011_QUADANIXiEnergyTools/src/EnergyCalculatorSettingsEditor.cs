/*
 * Lets a property grid edit the pipe-separated last-energy tag list by showing
 * frmEnergyCalculatorSettings preloaded with the current string, then reading back the form's
 * DataSerialization unless the form reports a cancel.
 */
using System.Windows.Forms;
using QUADANIX.ToolExtensions.PropertyEditor;
using QUADANIX.ToolExtensions.ExtensionMethods;

namespace QUADANIX.iEnergyTools
{
    /// <summary>
    /// LastEnergyTagNameCollection <see cref="System.Drawing.Design.UITypeEditor"/> for using with <see cref="PropertyGrid"/>.
    /// </summary>
    public class EnergyCalculatorSettingsEditor : PropertyEditorBase
    {
        /// <summary>
        /// Settings form object.
        /// </summary>
        private frmEnergyCalculatorSettings control;

        /// <summary>
        /// <see cref="PropertyEditorBase.GetEditControl"/>
        /// </summary>
        protected override Control GetEditControl(string PropertyName, object CurrentValue)
        {
            // The form is kept in a field so GetEditedValue, which runs afterwards, reads the
            // result from this same instance.
            control = new frmEnergyCalculatorSettings
            {
                DataSerialization = (string)CurrentValue
            };

            return control;
        }

        /// <summary>
        /// <see cref="PropertyEditorBase.GetEditedValue"/>
        /// </summary>
        protected override object GetEditedValue(Control EditControl, string PropertyName, object OldValue)
        {
            if (control == null)
                return OldValue;

            // Closing the form without OK or Cancel leaves IsCanceled false and DataSerialization
            // as it was passed in, so the old string comes back unchanged.
            return control.IsCanceled ? OldValue : control.DataSerialization;
        }
    }
}
