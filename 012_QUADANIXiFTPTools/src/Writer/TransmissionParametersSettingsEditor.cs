/*
 * Lets the property grid edit the serialized parameter string through
 * frmTransmissionParametersSettings, returning the form's result unless it was canceled.
 */
using System.Windows.Forms;
using QUADANIX.ToolExtensions.PropertyEditor;

namespace QUADANIX.iFTPTools.Writer
{
    public class TransmissionParametersSettingsEditor : PropertyEditorBase
    {
        #region Properties
        frmTransmissionParametersSettings control;

        protected override Control GetEditControl(string PropertyName, object CurrentValue)
        {
            control = new frmTransmissionParametersSettings()
            {
                DataSerialization = (string)CurrentValue,
            };
            return control;
        }

        protected override object GetEditedValue(Control EditControl, string PropertyName, object OldValue)
        {
            // Falls back to the old value if no form was made; closing the form without OK or
            // Cancel leaves DataSerialization as loaded, so the value comes back unchanged.
            if (control == null) return OldValue;
            return control.IsCanceled ? OldValue : control.DataSerialization;
        }
        #endregion

    }
}
