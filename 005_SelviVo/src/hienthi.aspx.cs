/*
 * Shows the sixteen sensor readings for station "ID2" to users whose session role is Operator or
 * Admin, with buttons leading to the report, settings, Default.aspx and the other station pages.
 * Each load sets the thread's station ID to "ID2" and binds the page's controls to the static
 * iWebTools driver. It then sends any other role back to Default.aspx. Sensor labels are read from
 * the driver only on the first request, not on postbacks.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using QUADANIX;
using QUADANIX.iWebTools;
using AjaxControlToolkit;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Timers;
using MySql.Data.MySqlClient;

namespace SelviVo
{
    public partial class hienthi : System.Web.UI.Page
    {
        /// <summary>
        /// Static, so this one driver instance serves every request and every instance of this page
        /// in the application.
        /// </summary>
        static iDriverWeb Driver = new iDriverWeb();
        /// <summary>
        /// Per-instance list handed to SetDriverForiWebTools together with the page's control tree.
        /// </summary>
        List<System.Web.UI.Control> allControls = new List<Control>();
        static SetDriver SD = new SetDriver();

        protected void Page_Load(object sender, EventArgs e)
        {
            shared.ID = "ID2";
                // allControls belongs to this page instance; it is emptied before this
                // page refills it.
                allControls.Clear();
                SD.SetDriverForiWebTools(this.Page.Controls, allControls, Driver);
                // Convert.ToString turns a missing Role into an empty string, so an unset session
                // is redirected too. Redirect ends the response, so the labels below are not read
                // for it.
                if ((Convert.ToString(Session["Role"]) != "Operator") & (Convert.ToString(Session["Role"]) != "Admin"))
                {
                    Response.Redirect("~/Default.aspx");
                }
                // Postbacks from the buttons keep the text already on the labels rather than
                // reading the driver again.
                if (!(IsPostBack))
                {
                // Label N shows tag "InternalTaskName.sensorN" as text; for example, lb_7 gets
                // sensor7's value.
                lb_1.Text = Driver.GetTagValue("InternalTaskName.sensor1");
                lb_2.Text = Driver.GetTagValue("InternalTaskName.sensor2");
                lb_3.Text = Driver.GetTagValue("InternalTaskName.sensor3");
                lb_4.Text = Driver.GetTagValue("InternalTaskName.sensor4");
                lb_5.Text = Driver.GetTagValue("InternalTaskName.sensor5");
                lb_6.Text = Driver.GetTagValue("InternalTaskName.sensor6");
                lb_7.Text = Driver.GetTagValue("InternalTaskName.sensor7");
                lb_8.Text = Driver.GetTagValue("InternalTaskName.sensor8");
                lb_9.Text = Driver.GetTagValue("InternalTaskName.sensor9");
                lb_10.Text = Driver.GetTagValue("InternalTaskName.sensor10");
                lb_11.Text = Driver.GetTagValue("InternalTaskName.sensor11");
                lb_12.Text = Driver.GetTagValue("InternalTaskName.sensor12");
                lb_13.Text = Driver.GetTagValue("InternalTaskName.sensor13");
                lb_14.Text = Driver.GetTagValue("InternalTaskName.sensor14");
                lb_15.Text = Driver.GetTagValue("InternalTaskName.sensor15");
                lb_16.Text = Driver.GetTagValue("InternalTaskName.sensor16");
                }
            
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/baocao.aspx");
        }

        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            Response.Redirect("~/hienthi2.aspx");
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            // shared.ID is kept per thread; the download that reads it sets it first.
            shared.ID = "ID2";
            Response.Redirect("~/caidat.aspx");
        }

        /// <summary>
        /// Only navigates to Default.aspx; this handler does not touch the session or its Role.
        /// </summary>
        protected void iLogout1_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Default.aspx");
        }

        protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
        {
            Response.Redirect("~/hienthi_ID1.aspx");
        }
    }
    /// <summary>
    /// One value per thread, so one request's station is not another's: each download sets it just
    /// before its export reads it on the same thread.
    /// </summary>
    public static class shared
    {
        /// <summary>
        /// This page writes "ID2" here on every load and again before going to caidat.aspx.
        /// </summary>
        [ThreadStatic]
        public static string ID = "ID1";
    }
}
