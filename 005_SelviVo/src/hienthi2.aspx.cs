/*
 * Code-behind for a display page of sensors 17 to 32. Each load links the page's iWebTools
 * controls to a shared driver. Users whose Session Role is neither Admin nor Operator are sent
 * back to Default.aspx. On the first load, labels lb_17 to lb_32 are filled with the matching tag
 * values. The remaining handlers only redirect to the report, hienthi, settings and login pages.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SelviVo
{
    public partial class hienthi2 : System.Web.UI.Page
    {
        private static iDriverWeb Driver = new iDriverWeb();
        private List<Control> allControls = new List<Control>();
        private static SetDriver SD = new SetDriver();

        protected void Page_Load(object sender, EventArgs e)
        {
            allControls.Clear();
            SD.SetDriverForiWebTools(Page.Controls, allControls, Driver);
            // Role is set by the login page. A missing session value casts to null, fails both
            // comparisons and redirects. The single-argument Redirect ends the response, so the
            // label filling below does not run.
            if ((string)Session["Role"] != "Admin" && (string)Session["Role"] != "Operator")
            {
                Response.Redirect("~/Default.aspx");
            }

            // Tags are read only on the first request. Postbacks keep the label text restored from
            // view state. A failed read shows an empty label, because GetTagValue returns an empty
            // string.
            if (!IsPostBack)
            {
                lb_17.Text = Driver.GetTagValue("InternalTaskName.sensor17");
                lb_18.Text = Driver.GetTagValue("InternalTaskName.sensor18");
                lb_19.Text = Driver.GetTagValue("InternalTaskName.sensor19");
                lb_20.Text = Driver.GetTagValue("InternalTaskName.sensor20");
                lb_21.Text = Driver.GetTagValue("InternalTaskName.sensor21");
                lb_22.Text = Driver.GetTagValue("InternalTaskName.sensor22");
                lb_23.Text = Driver.GetTagValue("InternalTaskName.sensor23");
                lb_24.Text = Driver.GetTagValue("InternalTaskName.sensor24");
                lb_25.Text = Driver.GetTagValue("InternalTaskName.sensor25");
                lb_26.Text = Driver.GetTagValue("InternalTaskName.sensor26");
                lb_27.Text = Driver.GetTagValue("InternalTaskName.sensor27");
                lb_28.Text = Driver.GetTagValue("InternalTaskName.sensor28");
                lb_29.Text = Driver.GetTagValue("InternalTaskName.sensor29");
                lb_30.Text = Driver.GetTagValue("InternalTaskName.sensor30");
                lb_31.Text = Driver.GetTagValue("InternalTaskName.sensor31");
                lb_32.Text = Driver.GetTagValue("InternalTaskName.sensor32");
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/baocao.aspx");
        }

        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            Response.Redirect("~/hienthi.aspx");
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/caidat.aspx");
        }

        protected void iLogout1_Click(object sender, EventArgs e)
        {
            // Only redirects; the session values, including Role, are left as they are.
            Response.Redirect("~/Default.aspx");
        }
    }
}
