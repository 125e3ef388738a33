/*
 * Code-behind for the page a successful login lands on. Each load sets shared.ID to "ID1" and
 * links the iWebTools controls to a shared driver. Users without the Admin or Operator role are
 * returned to Default.aspx. On the first load, the odd-numbered labels lb_1 to lb_31 are filled
 * with the matching sensor tags. The buttons redirect to the report and channel-name pages for
 * ID1, to hienthi.aspx, or back to login.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SelviVo
{
    public partial class hienthi_ID1 : System.Web.UI.Page
    {
        private static iDriverWeb Driver = new iDriverWeb();
        private List<Control> allControls = new List<Control>();
        private static SetDriver SD = new SetDriver();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Set first on every request, so it is already "ID1" even for a user about to be
            // redirected by the role check.
            shared.ID = "ID1";
            allControls.Clear();
            SD.SetDriverForiWebTools(Page.Controls, allControls, Driver);
            // A user with no role in the session, or any other role, is sent to login before any
            // tag is read.
            if ((string)Session["Role"] != "Admin" && (string)Session["Role"] != "Operator")
            {
                Response.Redirect("~/Default.aspx");
            }

            // Only odd-numbered sensors, 1 through 31, are shown here; each label number matches
            // its sensor number.
            if (!IsPostBack)
            {
                lb_1.Text = Driver.GetTagValue("InternalTaskName.sensor1");
                lb_3.Text = Driver.GetTagValue("InternalTaskName.sensor3");
                lb_5.Text = Driver.GetTagValue("InternalTaskName.sensor5");
                lb_7.Text = Driver.GetTagValue("InternalTaskName.sensor7");
                lb_9.Text = Driver.GetTagValue("InternalTaskName.sensor9");
                lb_11.Text = Driver.GetTagValue("InternalTaskName.sensor11");
                lb_13.Text = Driver.GetTagValue("InternalTaskName.sensor13");
                lb_15.Text = Driver.GetTagValue("InternalTaskName.sensor15");
                lb_17.Text = Driver.GetTagValue("InternalTaskName.sensor17");
                lb_19.Text = Driver.GetTagValue("InternalTaskName.sensor19");
                lb_21.Text = Driver.GetTagValue("InternalTaskName.sensor21");
                lb_23.Text = Driver.GetTagValue("InternalTaskName.sensor23");
                lb_25.Text = Driver.GetTagValue("InternalTaskName.sensor25");
                lb_27.Text = Driver.GetTagValue("InternalTaskName.sensor27");
                lb_29.Text = Driver.GetTagValue("InternalTaskName.sensor29");
                lb_31.Text = Driver.GetTagValue("InternalTaskName.sensor31");
            }
        }

        /// <summary>
        /// Only redirects; the session is not cleared.
        /// </summary>
        protected void iLogout1_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Default.aspx");
        }

        protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
        {
            Response.Redirect("~/hienthi.aspx");
        }

        //*************************************************//
        // Sub : REPORT
        //*************************************************//
        protected void Button3_Click1(object sender, EventArgs e)
        {
            // Goes to the report page for ID1.
            Response.Redirect("~/baocao_ID1.aspx");
        }

        //*************************************************//
        // Sub : SET NAME CHANNEL
        //*************************************************//
        protected void Button4_Click(object sender, EventArgs e)
        {
            // Goes to the ID1 page for setting channel names.
            Response.Redirect("~/caidat_ID1.aspx");
        }
    }
}
