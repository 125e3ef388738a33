// Stand-in for QUADANIX.ToolExtensions.ExtensionMethods of the maker's helper library.
using System;
using System.Globalization;

namespace QUADANIX.ToolExtensions.ExtensionMethods
{
    public static class ExtensionMethods
    {
        /// <summary>Runs the action on the control's UI thread; directly when no handle exists yet.</summary>
        public static void SynchronizedInvokeAction(this System.Windows.Forms.Control control, Action action)
        {
            if (control.InvokeRequired && control.IsHandleCreated)
                control.Invoke(action);
            else
                action();
        }

        /// <summary>Parses the text in exactly the given format.</summary>
        public static bool GetDateTime(this string text, out DateTime result, string format)
        {
            return DateTime.TryParseExact(text, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out result);
        }
    }
}
