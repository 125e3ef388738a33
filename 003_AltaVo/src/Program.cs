using System;
using System.Drawing;
using System.Windows.Forms;

namespace AltaVo;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        // Form1's designer code scales from Segoe UI 9 (AutoScaleDimensions 8 x 20), the default font of the newer
        // WinForms it was designed in; on .NET Framework the form gets that font here.
        Application.Run(new Form1 { Font = new Font("Segoe UI", 9F) });
    }
}
