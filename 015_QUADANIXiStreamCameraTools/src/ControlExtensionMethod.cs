using System.Windows.Forms;

namespace QUADANIX.iStreamCameraTools
{
    /// <summary>
    /// Automatically form update 
    /// </summary>
    public static class ControlExtensionMethod
    {
        /// <summary>
        /// Automatically form update 
        /// </summary>
        /// <param name="control">The control to be updated</param>
        /// <param name="action">Action</param>
        public static void CrossThreadSafe(this Control control, System.Action action)
        {
            // InvokeRequired is true when this runs on a thread other than the one that created
            // the control's handle.
            if (control.InvokeRequired)
            {
                // The wrapper calls this method again on the UI thread, where InvokeRequired is
                // false, so the action runs there. Invoke blocks the caller until it finishes.
                System.Action safeAction = delegate { CrossThreadSafe(control, action); };
                control.Invoke(safeAction);
            }
            else
            {
                action.Invoke();
            }
        }
    }
}
