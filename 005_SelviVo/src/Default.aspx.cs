/*
 * Handles the login form. On each load it hands the page's shared driver to every iWebTools
 * control on the page. On a Button1 click it checks the database connection and looks up the typed
 * user in the useraccount table. It compares that row's second and third columns with TextBox2 and
 * DropDownList1. A match fills the session and redirects to hienthi_ID1.aspx; otherwise Session
 * "Khoa" is set and an alert is shown. The handler ends with NgatKetnoiMySQL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using MySql.Data.MySqlClient;

namespace SelviVo
{
    public partial class Default : System.Web.UI.Page
    {
        /// <summary>
        /// Static, so one driver instance serves every request of this page class.
        /// </summary>
        private static iDriverWeb Driver = new iDriverWeb();
        private List<Control> allControls = new List<Control>();
        private static SetDriver SD = new SetDriver();
        private MySQL_Method MysqlCMD = new MySQL_Method();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Emptied before the walk so the list holds only the tool controls found on this
            // request's page.
            allControls.Clear();
            SD.SetDriverForiWebTools(Page.Controls, allControls, Driver);
        }

        //*************************************************//
        // Sub : Login
        //*************************************************//
        protected void Button1_Click(object sender, EventArgs e)
        {
            // ketnoi_server may be called twice, here and in the else-if. A result other than
            // "Good" or "Bad" shows no alert and leaves the session untouched.
            if (MysqlCMD.ketnoi_server() == "Good")
            {
                // The trimmed user name is escaped before it is quoted into the where clause. A
                // null table or zero rows both go to the "USER WRONG" branch.
                DataTable UserArray = MysqlCMD.select_all_where("useraccount", "User='" + MySqlHelper.EscapeString(TextBox1.Text.Trim()) + "'");
                if (UserArray != null && UserArray.Rows.Count != 0)
                {
                    // Only the first returned row is checked, and both the password and the
                    // selected role must match it.
                    if ((TextBox2.Text.Trim() == UserArray.Rows[0][1].ToString()) && (DropDownList1.SelectedValue == UserArray.Rows[0][2].ToString()))
                    {
                        Session["User"] = TextBox1.Text.Trim();
                        Session["Pass"] = TextBox2.Text.Trim();
                        Session["Role"] = DropDownList1.SelectedValue;
                        Session["Khoa"] = "Mo";
                        // Passing false and calling CompleteRequest ends the request without
                        // aborting the thread, so the disconnect at the end of the handler still
                        // runs.
                        Response.Redirect("hienthi_ID1.aspx", false);
                        Context.ApplicationInstance.CompleteRequest();
                    }
                    else
                    {
                        // A wrong password or role sets "Khoa" and blanks both text boxes before
                        // the alert.
                        Session["Khoa"] = "Khoa";
                        TextBox1.Text = string.Empty;
                        TextBox2.Text = string.Empty;
                        Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('USER AND PASSWORD DONT RIGHT. AGAIN!');</script>");
                    }
                }
                else
                {
                    Session["Khoa"] = "Khoa";
                    TextBox1.Text = string.Empty;
                    TextBox2.Text = string.Empty;
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('USER WRONG!');</script>");
                }
            }
            else if (MysqlCMD.ketnoi_server() == "Bad")
            {
                Session["Khoa"] = "Khoa";
                Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('DISSCONECT Databases');</script>");
            }
            MysqlCMD.NgatKetnoiMySQL();
        }
    }
}
