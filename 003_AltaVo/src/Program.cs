using System;
using System.Drawing;
using System.Windows.Forms;

namespace AltaVo;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        Application.Run(new Form1 { Font = new Font("Segoe UI", 9F) });
    }
}
