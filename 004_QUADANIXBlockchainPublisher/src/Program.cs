using System;
using System.Windows.Forms;

namespace QUADANIX.BlockchainPublisher
{
    static class Program
    {
        /// <summary>
        /// Điểm vào chính của ứng dụng
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Visual styles must be enabled before any form is created, so it precedes the Run
            // call.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
