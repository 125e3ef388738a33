/*
 * Each page load passes the page's control tree, an emptied list, and one iDriverWeb shared by all
 * requests through a static field to a static SetDriver.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using SelviVo;

namespace QUADANIX.Examples
{
    public partial class Default : System.Web.UI.Page
    {
        static iDriverWeb Driver = new iDriverWeb();
        List<Control> allControls = new List<Control>();
        static SetDriver SD = new SetDriver();

        protected void Page_Load(object sender, EventArgs e)
        {
            allControls.Clear();
            SD.SetDriverForiWebTools(Page.Controls, allControls, Driver);
        }
    }
}
