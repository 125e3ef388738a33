/*
 * A logout button that shows the session's role in its caption and, when clicked, clears that role
 * from session and reloads the current URL.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace QUADANIX.iWebTools
{
    //===========================================================================================
    [ToolboxData("<{0}:iLogout runat=server></{0}:iLogout>")]
    public class iLogout : Button
    {
        //===========================================================================================
        public iLogout()
        {
            try
            {
                this.Click += new EventHandler(iButton_Click);
                if (System.Diagnostics.Process.GetCurrentProcess().ProcessName == "devenv" || System.Diagnostics.Process.GetCurrentProcess().ProcessName == "VCSExpress" || System.Diagnostics.Process.GetCurrentProcess().ProcessName == "vbexpress" || (System.Diagnostics.Process.GetCurrentProcess().ProcessName == "WDExpress"))
                {
                    return;
                }
            }
            catch { }
        }
        
        /// <summary>
        /// The caption is rebuilt on each load from Session["Role"]. With no role stored, the cast
        /// yields null and the caption reads just ": Logout?".
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            Text = (string)this.Page.Session["Role"] + ": Logout?";
            base.OnLoad(e);
        }
        
        private void iButton_Click(object sender, EventArgs e)
        {
            // Clearing the role and then redirecting to the same raw URL starts a fresh request
            // that no longer carries a role in session.
            this.Page.Session["Role"] = null;
            this.Page.Response.Redirect(this.Page.Request.RawUrl.ToString());
        }        
    }
}
