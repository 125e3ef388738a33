/*
 * Declares an empty class that has only a parameterless constructor.
 */
using System.Windows.Forms;

namespace SmsServerTool
{
    public class ToolSMS
    {
        public ToolSMS()
        {
        }
    }
}
