// Stand-in for the graphics library iGraphicTools (the graphic control of an HMI screen). 019's Form1 only declares
// fields of this type and uses none of its members: an empty control.
using System.Windows.Forms;

namespace iGraphicTools
{
    public class iGraphic : Control
    {
    }
}
