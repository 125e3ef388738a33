using System.Windows.Forms;

namespace QUADANIX.iWinTools
{
    // The WinForms HMI controls that 019's Form1 declares. Form1 holds only their fields (its designer code is not
    // in the repository) and uses none of their members, so they are empty here.

    public class iButton : Button
    {
    }

    public class iLabel : Label
    {
    }

    public class iTextBox : TextBox
    {
    }

    public class iAlarmReporter : Control
    {
    }

    public class iAlarmViewer : Control
    {
    }

    public class iDataReporter : Control
    {
    }

    public class iLogin : Control
    {
    }

    public class iAlarmLoggerSettings : Control
    {
    }
}
