/*
 * Code-behind for a settings page that, on each load, passes its control tree and a cleared list
 * to the static SetDriver and iDriverWeb, then sends any session whose Role is not "Admin" to
 * Default.aspx. Its handlers redirect to view.aspx, report.aspx or Default.aspx.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
///// New namespace  ============================================

using QUADANIX.iWebTools;
using QUADANIX;

namespace SelviVo
{
    public partial class settings2 : System.Web.UI.Page
    {
        //= Set Driver below =========================================
        static iDriverWeb Driver = new iDriverWeb();
        List<Control> allControls = new List<Control>();
        static SetDriver SD = new SetDriver();
        //=============================================================

        protected void Page_Load(object sender, EventArgs e)
        {
			//-- set driver
			allControls.Clear();
			
			SD.SetDriverForiWebTools(Page.Controls, allControls, Driver);

         // A missing Role reads as null and fails the test, and the comparison is case-sensitive,
         // so "admin" is redirected too; driver setup above has already run.
         if ((string)Session["Role"] != "Admin") { Response.Redirect("~/Default.aspx"); }
        }

    protected void iLogout2_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/Default.aspx");
    }

    protected void Button2_Click1(object sender, EventArgs e)
    {
        Response.Redirect("~/view.aspx");
    }

    protected void Button2_Click2(object sender, EventArgs e)
    {
        Response.Redirect("~/report.aspx");
    }

    protected void Button2_Click21(object sender, EventArgs e)
    {
        Response.Redirect("~/Default.aspx");
    }
}
}
