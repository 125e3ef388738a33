namespace SimulatorDriverInternalMeMory
{
    using System;
    using System.Windows.Forms;

    static class Program
    {
        /// <summary>
        /// Điểm bắt đầu chính cho ứng dụng.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Visual styles have to be turned on before any form is made, or the controls draw in
            // the classic style.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Simulator());
        }
    }
}
