/*
 * Serves a settings form that reads and writes four integer limits for a channel picked from
 * DropDownList1, going through a shared iDriverWeb instance. On every request, postbacks included,
 * Page_Load passes the page's control tree and Driver to SD.SetDriverForiWebTools before any click
 * or selection-change handler runs. Picking an odd list index N from 1 to 31 fills TextBox1 to
 * TextBox4 from the tags InternalTask.high_tempN, low_tempN, high_humiN and low_humiN. Button3
 * parses the four boxes back, stores them in the matching static HT, LT, HH and LH fields, writes
 * them to the same tags and then shows a success or failure alert. Button1, Button2 and iLogout1
 * do nothing but redirect to other pages.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EPPlus = OfficeOpenXml;
using System.Data.OleDb;

namespace SelviVo
{
    public partial class caidat_ID1 : System.Web.UI.Page
    {
        /// <summary>
        /// Driver and SD are static, so every user and request in the application domain shares one
        /// instance of each; allControls belongs to the page instance.
        /// </summary>
        private static iDriverWeb Driver = new iDriverWeb();
        /// <summary>
        /// Per-instance list, created anew with each page object, so each request starts with its
        /// own list; Page_Load passes it to SD.SetDriverForiWebTools together with Page.Controls
        /// and Driver.
        /// </summary>
        private List<System.Web.UI.Control> allControls = new List<System.Web.UI.Control>();
        private static SetDriver SD = new SetDriver();

        /// <summary>
        /// Sends the browser to Default.aspx at the application root; Response.Redirect with a
        /// single argument ends the current response, so no statement after it in this handler
        /// would run.
        /// </summary>
        protected void iLogout1_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Default.aspx");
        }

        /// <summary>
        /// Redirects to baocao_ID1.aspx; the tilde is resolved against the application's root path,
        /// not against the folder of the current page.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/baocao_ID1.aspx");
        }

        /// <summary>
        /// Redirects to hienthi_ID1.aspx under the application root, ending this response the same
        /// way the other redirect handlers do.
        /// </summary>
        protected void Button2_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/hienthi_ID1.aspx");
        }

        /// <summary>
        /// The body is empty, so a tick changes nothing by itself; the postback that delivers any
        /// server event still passes through Page_Load and its driver setup first.
        /// </summary>
        protected void Timer1_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs on the first request and on every postback, because IsPostBack is not checked, and
        /// it runs before Button3_Click and DropDownList1_SelectedIndexChanged, so the driver has
        /// been handed this request's controls before they read or write tags.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // allControls belongs to this page instance; it is emptied before this page refills it.
            allControls.Clear();
            // Page.Controls is the root of this request's control tree; the static Driver outlives
            // every page object, so it is handed the new page's controls again on each request.
            SD.SetDriverForiWebTools(Page.Controls, allControls, Driver);
        }

        /// <summary>
        /// HT1 to HT32 hold the last value Button3_Click stored for each list position, and HTn is
        /// set just before its value is written to InternalTask.high_tempn. Being public static,
        /// they are shared by all requests and users in the application domain, and they return to
        /// 0 when that domain restarts.
        /// </summary>
        public static int HT1 = 0;
        public static int HT2 = 0;
        public static int HT3 = 0;
        public static int HT4 = 0;
        public static int HT5 = 0;
        public static int HT6 = 0;
        public static int HT7 = 0;
        public static int HT8 = 0;
        public static int HT9 = 0;
        public static int HT10 = 0;        
        public static int HT11 = 0;
        public static int HT12 = 0;
        public static int HT13 = 0;
        public static int HT14 = 0;
        public static int HT15 = 0;
        public static int HT16 = 0;
        public static int HT17 = 0;
        public static int HT18 = 0;
        public static int HT19 = 0;
        public static int HT20 = 0;        
        public static int HT21 = 0;
        public static int HT22 = 0;
        public static int HT23 = 0;
        public static int HT24 = 0;
        public static int HT25 = 0;
        public static int HT26 = 0;
        public static int HT27 = 0;
        public static int HT28 = 0;        
        public static int HT29 = 0;
        public static int HT30 = 0;        
        public static int HT31 = 0;        
        public static int HT32 = 0;
        /// <summary>
        /// LT1 to LT32 follow the HT pattern: LTn holds the value parsed from TextBox2 and written
        /// to InternalTask.low_tempn for list index n.
        /// </summary>
        public static int LT1 = 0;
        public static int LT2 = 0;
        public static int LT3 = 0;
        public static int LT4 = 0;
        public static int LT5 = 0;
        public static int LT6 = 0;
        public static int LT7 = 0;
        public static int LT8 = 0;
        public static int LT9 = 0;
        public static int LT10 = 0;        
        public static int LT11 = 0;
        public static int LT12 = 0;
        public static int LT13 = 0;
        public static int LT14 = 0;
        public static int LT15 = 0;
        public static int LT16 = 0;
        public static int LT17 = 0;
        public static int LT18 = 0;
        public static int LT19 = 0;
        public static int LT20 = 0;        
        public static int LT21 = 0;
        public static int LT22 = 0;
        public static int LT23 = 0;
        public static int LT24 = 0;
        public static int LT25 = 0;
        public static int LT26 = 0;
        public static int LT27 = 0;
        public static int LT28 = 0;        
        public static int LT29 = 0;
        public static int LT30 = 0;        
        public static int LT31 = 0;        
        public static int LT32 = 0;
        /// <summary>
        /// HHn holds the value parsed from TextBox3 and written to InternalTask.high_humin for list
        /// index n.
        /// </summary>
        public static int HH1 = 0;
        public static int HH2 = 0;
        public static int HH3 = 0;
        public static int HH4 = 0;
        public static int HH5 = 0;
        public static int HH6 = 0;
        public static int HH7 = 0;
        public static int HH8 = 0;
        public static int HH9 = 0;
        public static int HH10 = 0;        
        public static int HH11 = 0;
        public static int HH12 = 0;
        public static int HH13 = 0;
        public static int HH14 = 0;
        public static int HH15 = 0;
        public static int HH16 = 0;
        public static int HH17 = 0;
        public static int HH18 = 0;
        public static int HH19 = 0;
        public static int HH20 = 0;        
        public static int HH21 = 0;
        public static int HH22 = 0;
        public static int HH23 = 0;
        public static int HH24 = 0;
        public static int HH25 = 0;
        public static int HH26 = 0;
        public static int HH27 = 0;
        public static int HH28 = 0;        
        public static int HH29 = 0;
        public static int HH30 = 0;        
        public static int HH31 = 0;        
        public static int HH32 = 0;
        /// <summary>
        /// LHn holds the value parsed from TextBox4 and written to InternalTask.low_humin for list
        /// index n.
        /// </summary>
        public static int LH1 = 0;
        public static int LH2 = 0;
        public static int LH3 = 0;
        public static int LH4 = 0;
        public static int LH5 = 0;
        public static int LH6 = 0;
        public static int LH7 = 0;
        public static int LH8 = 0;
        public static int LH9 = 0;
        public static int LH10 = 0;        
        public static int LH11 = 0;
        public static int LH12 = 0;
        public static int LH13 = 0;
        public static int LH14 = 0;
        public static int LH15 = 0;
        public static int LH16 = 0;
        public static int LH17 = 0;
        public static int LH18 = 0;
        public static int LH19 = 0;
        public static int LH20 = 0;        
        public static int LH21 = 0;
        public static int LH22 = 0;
        public static int LH23 = 0;
        public static int LH24 = 0;
        public static int LH25 = 0;
        public static int LH26 = 0;
        public static int LH27 = 0;
        public static int LH28 = 0;        
        public static int LH29 = 0;
        public static int LH30 = 0;        
        public static int LH31 = 0;        
        public static int LH32 = 0;

        /// <summary>
        /// Saves the four boxes for the chosen channel. Each branch parses a box, stores it in its
        /// field and writes the tag before it moves to the next box, so a failure part way leaves
        /// the earlier tags and fields updated while the later ones keep their old values. Example:
        /// with index 5 and boxes 30, 10, abc, 40, the tags high_temp5 and low_temp5 get 30 and 10
        /// and HT5 and LT5 change. Parsing abc then throws FormatException, and the catch shows the
        /// failure alert.
        /// </summary>
        protected void Button3_Click(object sender, EventArgs e)
        {
            // Only odd indexes from 1 to 31 have a branch. Index 0, any even index, anything above
            // 31 and -1 with nothing selected match none of them, so the click writes nothing and
            // registers no alert.
            if (DropDownList1.SelectedIndex == 1)
            {
                // The bare catch turns any exception, whether from Convert.ToInt16 or from
                // Driver.WriteTag, into the same failure alert; the exception is neither rethrown
                // nor logged.
                try
                {
                    // Trim removes surrounding whitespace, then Convert.ToInt16 accepts an
                    // optional sign and digits within -32768 to 32767. An empty box throws
                    // FormatException and 40000 throws OverflowException; the short result widens
                    // into the int field, so " 25 " becomes 25.
                    caidat_ID1.HT1 = Convert.ToInt16(TextBox1.Text.Trim());
                    // The tag receives the parsed number turned back into text, not the raw box
                    // text, so a box holding +07 is written as 7.
                    Driver.WriteTag("InternalTask.high_temp1", caidat_ID1.HT1.ToString());
                    // TextBox2 is parsed only after high_temp1 has been written, so a bad low
                    // value still leaves the new high value in place.
                    caidat_ID1.LT1 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp1", caidat_ID1.LT1.ToString());
                    caidat_ID1.HH1 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi1", caidat_ID1.HH1.ToString());
                    // This is the last write of the branch; the success alert below is reached
                    // only if this call returns without throwing.
                    caidat_ID1.LH1 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi1", caidat_ID1.LH1.ToString());
                    // The alert is queued under the key Scripts and runs when the returned page
                    // loads in the browser; at most one of the two alerts is registered per click
                    // because success and failure exclude each other.
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");                
                }
                catch
                {
                    // The message does not name the box or tag that failed; any writes made
                    // earlier in this branch stay as they were written.
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>"); 
                }                  
            }

            else if (DropDownList1.SelectedIndex == 3)
            {
                // Same steps as the index 1 branch with the suffix 3: TextBox1 goes to high_temp3,
                // TextBox2 to low_temp3, TextBox3 to high_humi3 and TextBox4 to low_humi3.
                try
                {
                    // The list index alone picks the tag suffix and the field number, and the
                    // item's text or value is never read, so list item N must stay at position N.
                    // Reordering the list would send values to other tags.
                    caidat_ID1.HT3 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp3", caidat_ID1.HT3.ToString());
                    caidat_ID1.LT3 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp3", caidat_ID1.LT3.ToString());
                    caidat_ID1.HH3 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi3", caidat_ID1.HH3.ToString());
                    caidat_ID1.LH3 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi3", caidat_ID1.LH3.ToString());
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");                
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }                     
			}
			
			            else if (DropDownList1.SelectedIndex == 5)
            {
                try
                {
                    // Index 5 uses suffix 5 for the HT, LT, HH and LH fields and for all four tag
                    // names.
                    caidat_ID1.HT5 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp5", caidat_ID1.HT5.ToString());
                    caidat_ID1.LT5 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp5", caidat_ID1.LT5.ToString());
                    caidat_ID1.HH5 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi5", caidat_ID1.HH5.ToString());
                    caidat_ID1.LH5 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi5", caidat_ID1.LH5.ToString());
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");                
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }                     
            }
			            else if (DropDownList1.SelectedIndex == 7)
            {
                try
                {
                    // Index 7 branch; the same parse, store and write order applies, and so does
                    // the partial-update behaviour on failure.
                    caidat_ID1.HT7 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp7", caidat_ID1.HT7.ToString());
                    caidat_ID1.LT7 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp7", caidat_ID1.LT7.ToString());
                    caidat_ID1.HH7 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi7", caidat_ID1.HH7.ToString());
                    caidat_ID1.LH7 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi7", caidat_ID1.LH7.ToString());
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");                
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }                     
            }
			            else if (DropDownList1.SelectedIndex == 9)
            {
                try
                {
                    // Index 9 maps to the fields HT9, LT9, HH9, LH9 and the tags with suffix 9.
                    caidat_ID1.HT9 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp9", caidat_ID1.HT9.ToString());
                    caidat_ID1.LT9 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp9", caidat_ID1.LT9.ToString());
                    caidat_ID1.HH9 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi9", caidat_ID1.HH9.ToString());
                    caidat_ID1.LH9 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi9", caidat_ID1.LH9.ToString());
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");                
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }                     
            }
			            else if (DropDownList1.SelectedIndex == 11)
            {
                try
                {
                    caidat_ID1.HT11 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp11", caidat_ID1.HT11.ToString());
                    caidat_ID1.LT11 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp11", caidat_ID1.LT11.ToString());
                    caidat_ID1.HH11 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi11", caidat_ID1.HH11.ToString());
                    caidat_ID1.LH11 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi11", caidat_ID1.LH11.ToString());
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");                
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }                     
            }
			            else if (DropDownList1.SelectedIndex == 13)
            {
                try
                {
                    // Index 13 branch, following the same per-box parse-then-write sequence.
                    caidat_ID1.HT13 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp13", caidat_ID1.HT13.ToString());
                    caidat_ID1.LT13 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp13", caidat_ID1.LT13.ToString());
                    caidat_ID1.HH13 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi13", caidat_ID1.HH13.ToString());
                    caidat_ID1.LH13 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi13", caidat_ID1.LH13.ToString());
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");                
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }                     
            }
			            else if (DropDownList1.SelectedIndex == 15)
            {
                try
                {
                    caidat_ID1.HT15 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp15", caidat_ID1.HT15.ToString());
                    caidat_ID1.LT15 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp15", caidat_ID1.LT15.ToString());
                    caidat_ID1.HH15 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi15", caidat_ID1.HH15.ToString());
                    caidat_ID1.LH15 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi15", caidat_ID1.LH15.ToString());
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");                
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }                     
			}
            else if (DropDownList1.SelectedIndex == 17)
            {
                try
                {
                    // Index 17 branch; the alerts reuse the Scripts key like every other branch.
                    caidat_ID1.HT17 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp17", caidat_ID1.HT17.ToString());
                    caidat_ID1.LT17 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp17", caidat_ID1.LT17.ToString());
                    caidat_ID1.HH17 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi17", caidat_ID1.HH17.ToString());
                    caidat_ID1.LH17 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi17", caidat_ID1.LH17.ToString());
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");                
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }                     
            }

			            else if (DropDownList1.SelectedIndex == 19)
            {
                try
                {
                    // Index 19 maps to suffix 19 for both the fields and the tags.
                    caidat_ID1.HT19 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp19", caidat_ID1.HT19.ToString());
                    caidat_ID1.LT19 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp19", caidat_ID1.LT19.ToString());
                    caidat_ID1.HH19 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi19", caidat_ID1.HH19.ToString());
                    caidat_ID1.LH19 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi19", caidat_ID1.LH19.ToString());
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");                
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }                     
            }
			            else if (DropDownList1.SelectedIndex == 21)
            {
                try
                {
                    caidat_ID1.HT21 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp21", caidat_ID1.HT21.ToString());
                    caidat_ID1.LT21 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp21", caidat_ID1.LT21.ToString());
                    caidat_ID1.HH21 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi21", caidat_ID1.HH21.ToString());
                    caidat_ID1.LH21 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi21", caidat_ID1.LH21.ToString());
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");                
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }                     
            }

			            else if (DropDownList1.SelectedIndex == 23)
            {
                try
                {
                    caidat_ID1.HT23 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp23", caidat_ID1.HT23.ToString());
                    caidat_ID1.LT23 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp23", caidat_ID1.LT23.ToString());
                    caidat_ID1.HH23 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi23", caidat_ID1.HH23.ToString());
                    caidat_ID1.LH23 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi23", caidat_ID1.LH23.ToString());
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");                
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }                     
            }
			            else if (DropDownList1.SelectedIndex == 25)
            {
                try
                {
                    // Index 25 branch, with the same Int16 range check on every box.
                    caidat_ID1.HT25 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp25", caidat_ID1.HT25.ToString());
                    caidat_ID1.LT25 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp25", caidat_ID1.LT25.ToString());
                    caidat_ID1.HH25 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi25", caidat_ID1.HH25.ToString());
                    caidat_ID1.LH25 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi25", caidat_ID1.LH25.ToString());
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");                
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }                     
            }
			            else if (DropDownList1.SelectedIndex == 27)
            {
                try
                {
                    caidat_ID1.HT27 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp27", caidat_ID1.HT27.ToString());
                    caidat_ID1.LT27 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp27", caidat_ID1.LT27.ToString());
                    caidat_ID1.HH27 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi27", caidat_ID1.HH27.ToString());
                    caidat_ID1.LH27 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi27", caidat_ID1.LH27.ToString());
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");                
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }                     
            }
			            else if (DropDownList1.SelectedIndex == 29)
            {
                try
                {
                    // Index 29 branch, parsing the boxes in order 1 to 4 like the others.
                    caidat_ID1.HT29 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp29", caidat_ID1.HT29.ToString());
                    caidat_ID1.LT29 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp29", caidat_ID1.LT29.ToString());
                    caidat_ID1.HH29 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi29", caidat_ID1.HH29.ToString());
                    caidat_ID1.LH29 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi29", caidat_ID1.LH29.ToString());
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");                
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }                     
            }
			            else if (DropDownList1.SelectedIndex == 31)
            {
                try
                {
                    // Index 31 is the highest branch. HT31, LT31, HH31 and LH31 are the highest
                    // fields it sets, although the field lists run up to 32.
                    caidat_ID1.HT31 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp31", caidat_ID1.HT31.ToString());
                    caidat_ID1.LT31 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp31", caidat_ID1.LT31.ToString());
                    caidat_ID1.HH31 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi31", caidat_ID1.HH31.ToString());
                    caidat_ID1.LH31 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi31", caidat_ID1.LH31.ToString());
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");                
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }                     
            }
        }

        /// <summary>
        /// Loads the current tag values for the chosen channel into the four boxes so they can be
        /// edited and saved with Button3. The ifs are separate rather than chained, but the index
        /// is a single number, so at most one block runs. For indexes with no block, such as 0 or
        /// 2, the boxes keep their previous text. Whatever GetTagValue returns goes into the box as
        /// it is, without the Int16 check that Button3 applies.
        /// </summary>
        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The boxes are filled from the driver's tags, not from the static HT, LT, HH and LH
            // fields.
            if (DropDownList1.SelectedIndex == 1)
            {
                // TextBox1 pairs with high_temp, TextBox2 with low_temp, TextBox3 with high_humi
                // and TextBox4 with low_humi, the same pairing Button3_Click uses when it writes
                // back. Swapping the pairing in one method alone would save values into the wrong
                // tags.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp1");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp1");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi1");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi1");
            }
            // Index 3 reads the suffix 3 tags; there is no block for index 2, so choosing it
            // leaves the boxes unchanged.
            if (DropDownList1.SelectedIndex == 3)
            {
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp3");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp3");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi3");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi3");
            }
			// Index 5 block, reading the four tags with suffix 5.
			if (DropDownList1.SelectedIndex == 5)
            {
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp5");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp5");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi5");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi5");
            }
			if (DropDownList1.SelectedIndex == 7)
            {
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp7");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp7");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi7");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi7");
            }
			if (DropDownList1.SelectedIndex == 9)
            {
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp9");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp9");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi9");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi9");
            }
			if (DropDownList1.SelectedIndex == 11)
            {
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp11");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp11");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi11");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi11");
            }
			// Index 13 block; like every block here, it has no try/catch.
			if (DropDownList1.SelectedIndex == 13)
            {
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp13");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp13");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi13");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi13");
            }
			if (DropDownList1.SelectedIndex == 15)
            {
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp15");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp15");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi15");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi15");
            }
			if (DropDownList1.SelectedIndex == 17)
            {
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp17");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp17");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi17");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi17");
            }
			if (DropDownList1.SelectedIndex == 19)
            {
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp19");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp19");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi19");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi19");
            }
			if (DropDownList1.SelectedIndex == 21)
            {
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp21");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp21");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi21");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi21");
            }
			// Index 23 block, matching the index 23 branch in Button3_Click.
			if (DropDownList1.SelectedIndex == 23)
            {
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp23");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp23");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi23");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi23");
            }
			if (DropDownList1.SelectedIndex == 25)
            {
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp25");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp25");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi25");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi25");
            }
			if (DropDownList1.SelectedIndex == 27)
            {
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp27");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp27");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi27");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi27");
            }
			if (DropDownList1.SelectedIndex == 29)
            {
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp29");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp29");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi29");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi29");
            }
			// Last block, for index 31; any index above it falls through all the checks without
			// touching the boxes.
			if (DropDownList1.SelectedIndex == 31)
            {
                // Reads high_temp31 into TextBox1, which Button3 will parse again as an Int16 on
                // save.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp31");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp31");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi31");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi31");
            }
        }
    }
}
