/*
 * Edits a string property through an Alarm_Logger_Settings control, which GetEditControl creates
 * and fills and GetEditedValue reads back, so the two must run in that order.
 */
using System.Drawing.Design;
using System.Windows.Forms;


namespace SmsServerTool
{
    public class AlarmLoggerFormEditor : ATPropertyEditor.PropertyEditorBase
    {
        private QUADANIX.iWinTools.Alarm_Logger_Settings myControl;
        protected override Control GetEditControl(string PropertyName, object CurrentValue)
        {
            myControl = new QUADANIX.iWinTools.Alarm_Logger_Settings();
            string value = (string)CurrentValue;
            myControl.SerializeString = value;
            return myControl;
        }

        protected override object GetEditedValue(Control EditControl, string PropertyName, object OldValue)
        {
            // If no control has been created yet, or the edit was canceled, the old value stays
            // unchanged.
            if (myControl == null) return OldValue;
            if (myControl.IsCanceled) return OldValue;
            return (object)myControl.SerializeString;
        }
    }
}
