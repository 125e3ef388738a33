using System;
using System.Windows.Forms;
using Demo.Login;

namespace LocalApp
{
    /// <summary>
    /// The program's main window. It logs in first through frmLogin: a cancelled login closes it, which ends the
    /// program; once logged in it opens the trend windows.
    /// </summary>
    public class Login : Form
    {
        public Login()
        {
            Text = "QUADANIX SYSTEM - LocalApp";
            Shown += Login_Shown;
        }

        private void Login_Shown(object sender, EventArgs e)
        {
            using (var login = new frmLogin())
            {
                if (login.ShowDialog(this) != DialogResult.OK)
                {
                    Close();
                    return;
                }
            }
            new RealTimeTrend().Show(this);
            new TrendPhases2().Show(this);
        }
    }
}
