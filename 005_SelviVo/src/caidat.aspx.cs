/*
 * Lets a user read and change four numeric limits for each of 32 numbered slots, each limit held
 * as a tag in a shared iDriverWeb instance. On every request Page_Load first passes the page's
 * control tree to SetDriver together with that driver. After that, a change of DropDownList1
 * copies the chosen slot's four tag values into TextBox1–TextBox4. Button3 parses those boxes as
 * 16-bit integers and writes them back to the same tag names, keeping a copy in the static
 * HT/LT/HH/LH fields. The box-to-tag mapping is fixed: TextBox1 to high_temp, TextBox2 to
 * low_temp, TextBox3 to high_humi and TextBox4 to low_humi, each with the selected index appended.
 */
using QUADANIX.iWebTools;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace SelviVo
{
    public partial class caidat : System.Web.UI.Page
    {
        /// <summary>
        /// Static, so one driver object is created when the class is first used and is then shared
        /// by every page instance and every request in the application; all reads and writes below
        /// go through it.
        /// </summary>
        private static iDriverWeb Driver = new iDriverWeb();

        /// <summary>
        /// One list per page instance, so each request fills its own. Page_Load empties it before
        /// passing it on.
        /// </summary>
        private List<Control> allControls = new List<Control>();

        /// <summary>
        /// Also static and shared; Page_Load uses it on every request to hand this page's controls
        /// and the shared Driver over together.
        /// </summary>
        private static SetDriver SD = new SetDriver();
        
        /// <summary>
        /// Handler for the iLogout1 control; the only step it takes itself is to send the browser
        /// to the start page.
        /// </summary>
        protected void iLogout1_Click(object sender, EventArgs e)
        {
            // Response.Redirect with one argument ends the current response, so nothing after this
            // call runs for the request.
            Response.Redirect("~/Default.aspx");
        }

        /// <summary>
        /// Last high_temp value written per slot, fields 1 to 32 matching DropDownList1 indexes 1
        /// to 32. Being static, a value set by one user's submit is the value every later request
        /// sees, and all start at 0 whenever the type is loaded again. Only Button3_Click assigns
        /// them.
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
        /// Last low_temp value per slot, set from TextBox2 in Button3_Click; same static sharing
        /// and 0 start as the HT fields.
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
        /// Last high_humi value per slot, set from TextBox3; index n of DropDownList1 always lands
        /// in field n.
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
        /// Last low_humi value per slot, set from TextBox4 as the fourth and final write of each
        /// submit, so a failure in any earlier box leaves it unchanged.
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
        /// Moves the browser to another page; no tag is read or written on the way.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/baocao.aspx");
        }

        /// <summary>
        /// Same pattern as Button1, with a different target page and no other side effect.
        /// </summary>
        protected void Button2_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/hienthi.aspx");
        }

        /// <summary>
        /// Has no body, so a tick only drives the normal page cycle: Page_Load runs again and
        /// nothing else changes.
        /// </summary>
        protected void Timer1_Tick(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// ASP.NET raises Load before the postback change and click events, so this setup is done
        /// before DropDownList1_SelectedIndexChanged or Button3_Click touch Driver.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The list belongs to this page instance; it is emptied before it is passed below.
            allControls.Clear();
            // Runs on first loads and postbacks alike; the control tree and the shared static
            // Driver are both handed over each time.
            SD.SetDriverForiWebTools(this.Page.Controls, allControls, Driver);
        }
        /// <summary>
        /// Parses the four boxes for the slot picked in DropDownList1 and writes them, in order, to
        /// that slot's tags and static fields. When one postback carries both a new selection and
        /// this click, ASP.NET raises the change event first, so the boxes are refilled from the
        /// tags before this handler reads them.
        /// </summary>
        protected void Button3_Click(object sender, EventArgs e)
        {
            // Only indexes 1 to 32 match a branch; index 0 or any higher index falls through all
            // 32 tests, so nothing is parsed or written and no alert is shown.
            if (DropDownList1.SelectedIndex == 1)
            {

                // One catch covers all eight steps, so a bad number in any box and an exception
                // thrown by WriteTag both end in the same failure alert.
                try
                {
                    // Convert.ToInt16 accepts surrounding whitespace and a leading sign but throws
                    // on empty text, letters or decimals, and on values outside -32768 to 32767,
                    // before the result is widened into the int field.
                    HT1 = Convert.ToInt16(TextBox1.Text.Trim());
                    // The tag receives the re-formatted number, not the raw text: a box holding
                    // "045" is written as "45".
                    Driver.WriteTag("InternalTask.high_temp1", HT1.ToString());
                    // Parsing and writing alternate box by box, so this box is read only after
                    // high_temp1 has already been sent.
                    LT1 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp1", LT1.ToString());
                    // Reached only if both temperature writes succeeded; an exception here leaves
                    // the new temperature values in place and the humidity tags as they were.
                    HH1 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi1", HH1.ToString());
                    // Last pair of the sequence; only when this write returns does control reach
                    // the success alert.
                    LH1 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi1", LH1.ToString());
                    // Registered as the final statement of the try, so the success message appears
                    // only after all four tags were written.
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    // Earlier assignments and WriteTag calls are not undone here: with boxes "30",
                    // "x", "70", "40" the tag high_temp1 and HT1 already hold 30 while the other
                    // three keep their old values.
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
            
            else if (DropDownList1.SelectedIndex == 2)
            {

                // Slot 2 trace: boxes "30", "18", "80", "40" give HT2=30, LT2=18, HH2=80, LH2=40
                // and tags high_temp2, low_temp2, high_humi2, low_humi2 with those same strings.
                try
                {
                    HT2 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp2", HT2.ToString());
                    LT2 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp2", LT2.ToString());
                    HH2 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi2", HH2.ToString());
                    LH2 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi2", LH2.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
            
            else if (DropDownList1.SelectedIndex == 3)
            {

                // Slot 3 trace: a box holding " 35 " is trimmed to "35", parsed to 35 and written
                // as "35".
                try
                {
                    HT3 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp3", HT3.ToString());
                    LT3 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp3", LT3.ToString());
                    HH3 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi3", HH3.ToString());
                    LH3 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi3", LH3.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
            else if (DropDownList1.SelectedIndex == 4)
            {

                // Slot 4 trace: "007" parses to 7, so HT4 is 7 and high_temp4 receives "7",
                // without leading zeros.
                try
                {
                    HT4 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp4", HT4.ToString());
                    LT4 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp4", LT4.ToString());
                    HH4 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi4", HH4.ToString());
                    LH4 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi4", LH4.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
            else if (DropDownList1.SelectedIndex == 5)
            {

                // Slot 5 trace: "+12" parses to 12 and "-5" to -5; the four values are written
                // independently and nothing compares a high value with its low partner.
                try
                {
                    HT5 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp5", HT5.ToString());
                    LT5 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp5", LT5.ToString());
                    HH5 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi5", HH5.ToString());
                    LH5 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi5", LH5.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
            else if (DropDownList1.SelectedIndex == 6)
            {

                // Slot 6 trace: "25.5" in TextBox1 makes the first ToInt16 throw FormatException,
                // so no slot-6 field or tag is touched and only the failure alert is shown.
                try
                {
                    HT6 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp6", HT6.ToString());
                    LT6 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp6", LT6.ToString());
                    HH6 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi6", HH6.ToString());
                    LH6 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi6", LH6.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }

            else if (DropDownList1.SelectedIndex == 7)
            {

                // Slot 7 trace: "32767" is the largest value that passes; "40000" throws
                // OverflowException at its box and stops the sequence there.
                try
                {
                    HT7 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp7", HT7.ToString());
                    LT7 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp7", LT7.ToString());
                    HH7 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi7", HH7.ToString());
                    LH7 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi7", LH7.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }

            else if (DropDownList1.SelectedIndex == 8)
            {

                // Slot 8 trace: boxes "30", "20", "x", "40" write HT8, LT8 and their two tags,
                // then fail at TextBox3, so HH8, LH8 and the humidity tags keep their previous
                // values.
                try
                {
                    HT8 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp8", HT8.ToString());
                    LT8 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp8", LT8.ToString());
                    HH8 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi8", HH8.ToString());
                    LH8 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi8", LH8.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
            else if (DropDownList1.SelectedIndex == 9)
            {

                // Slot 9 trace: an empty TextBox1 trims to "" and ToInt16 throws FormatException,
                // so empty input is rejected rather than treated as 0.
                try
                {
                    HT9 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp9", HT9.ToString());
                    LT9 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp9", LT9.ToString());
                    HH9 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi9", HH9.ToString());
                    LH9 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi9", LH9.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
            else if (DropDownList1.SelectedIndex == 10)
            {

                // Tag names are full literals, so slot 10 writes "InternalTask.high_temp10" and
                // never shares a name with slot 1.
                try
                {
                    HT10 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp10", HT10.ToString());
                    LT10 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp10", LT10.ToString());
                    HH10 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi10", HH10.ToString());
                    LH10 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi10", LH10.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
            else if (DropDownList1.SelectedIndex == 11)
            {

                // Each field is assigned before its WriteTag call: if writing high_temp11 throws,
                // HT11 already holds the new number while the tag may not.
                try
                {
                    HT11 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp11", HT11.ToString());
                    LT11 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp11", LT11.ToString());
                    HH11 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi11", HH11.ToString());
                    LH11 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi11", LH11.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
            else if (DropDownList1.SelectedIndex == 12)
            {

                // HT12 to LH12 are static, so a submit for slot 12 from any session replaces the
                // values seen by all later requests.
                try
                {
                    HT12 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp12", HT12.ToString());
                    LT12 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp12", LT12.ToString());
                    HH12 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi12", HH12.ToString());
                    LH12 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi12", LH12.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
            else if (DropDownList1.SelectedIndex == 13)
            {

                // Although HT13 and the other fields are int, values pass through Int16 first, so
                // slot 13 is limited to -32768 to 32767 like every other slot.
                try
                {
                    HT13 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp13", HT13.ToString());
                    LT13 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp13", LT13.ToString());
                    HH13 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi13", HH13.ToString());
                    LH13 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi13", LH13.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
            else if (DropDownList1.SelectedIndex == 14)
            {

                // Slot 14 trace: "-3" parses to -3 and int.ToString writes "-3", sign included.
                try
                {
                    HT14 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp14", HT14.ToString());
                    LT14 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp14", LT14.ToString());
                    HH14 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi14", HH14.ToString());
                    LH14 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi14", LH14.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
            else if (DropDownList1.SelectedIndex == 15)
            {

                // Slot 15 follows the same four-step sequence; the alert key "Scripts" is the same
                // in both paths, and only one of the two calls runs per submit.
                try
                {
                    HT15 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp15", HT15.ToString());
                    LT15 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp15", LT15.ToString());
                    HH15 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi15", HH15.ToString());
                    LH15 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi15", LH15.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
            else if (DropDownList1.SelectedIndex == 16)
            {

                // Slot 16 reads whatever is in the boxes when this click is handled, whether or
                // not they were filled from the slot-16 tags beforehand.
                try
                {
                    HT16 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp16", HT16.ToString());
                    LT16 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp16", LT16.ToString());
                    HH16 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi16", HH16.ToString());
                    LH16 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi16", LH16.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
            else if (DropDownList1.SelectedIndex == 17)
            {

                // Slot 17 trace: boxes "22", "16", "75", "55" end as HT17=22, LT17=16, HH17=75,
                // LH17=55 and the matching four tags.
                try
                {
                    HT17 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp17", HT17.ToString());
                    LT17 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp17", LT17.ToString());
                    HH17 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi17", HH17.ToString());
                    LH17 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi17", LH17.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
            else if (DropDownList1.SelectedIndex == 18)
            {

                // Slot 18 trace: "1e3" has an exponent, which integer parsing rejects, so it fails
                // with FormatException at its box.
                try
                {
                    HT18 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp18", HT18.ToString());
                    LT18 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp18", LT18.ToString());
                    HH18 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi18", HH18.ToString());
                    LH18 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi18", LH18.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
            else if (DropDownList1.SelectedIndex == 19)
            {

                // Slot 19 trace: a box left as "abc" at TextBox4 still lets the first three writes
                // through before the failure alert.
                try
                {
                    HT19 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp19", HT19.ToString());
                    LT19 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp19", LT19.ToString());
                    HH19 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi19", HH19.ToString());
                    LH19 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi19", LH19.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
            else if (DropDownList1.SelectedIndex == 20)
            {

                // Slot 20 trace: "-32768" is the smallest accepted value; "-32769" overflows Int16
                // and is rejected.
                try
                {
                    HT20 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp20", HT20.ToString());
                    LT20 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp20", LT20.ToString());
                    HH20 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi20", HH20.ToString());
                    LH20 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi20", LH20.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
            else if (DropDownList1.SelectedIndex == 21)
            {

                // Slot 21 uses the same box order as every branch: temperature high, temperature
                // low, humidity high, humidity low.
                try
                {
                    HT21 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp21", HT21.ToString());
                    LT21 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp21", LT21.ToString());
                    HH21 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi21", HH21.ToString());
                    LH21 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi21", LH21.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
            else if (DropDownList1.SelectedIndex == 22)
            {

                // Slot 22 trace: boxes "28", "12", "85", "30" write "28", "12", "85", "30" to
                // high_temp22 through low_humi22.
                try
                {
                    HT22 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp22", HT22.ToString());
                    LT22 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp22", LT22.ToString());
                    HH22 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi22", HH22.ToString());
                    LH22 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi22", LH22.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
            else if (DropDownList1.SelectedIndex == 23)
            {

                // Slot 23 trace: " 0 " trims and parses to 0, which is written as "0" like any
                // other value.
                try
                {
                    HT23 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp23", HT23.ToString());
                    LT23 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp23", LT23.ToString());
                    HH23 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi23", HH23.ToString());
                    LH23 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi23", LH23.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
            else if (DropDownList1.SelectedIndex == 24)
            {

                // Slot 24 trace: a thousands separator such as "1,000" is not allowed by integer
                // parsing and fails at that box.
                try
                {
                    HT24 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp24", HT24.ToString());
                    LT24 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp24", LT24.ToString());
                    HH24 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi24", HH24.ToString());
                    LH24 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi24", LH24.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
            else if (DropDownList1.SelectedIndex == 25)
            {

                // Slot 25 trace: "-0" parses to 0 and is written as "0".
                try
                {
                    HT25 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp25", HT25.ToString());
                    LT25 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp25", LT25.ToString());
                    HH25 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi25", HH25.ToString());
                    LH25 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi25", LH25.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
            else if (DropDownList1.SelectedIndex == 26)
            {

                // Slot 26 ends in the success alert only if every one of its four WriteTag calls
                // returns without throwing.
                try
                {
                    HT26 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp26", HT26.ToString());
                    LT26 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp26", LT26.ToString());
                    HH26 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi26", HH26.ToString());
                    LH26 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi26", LH26.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
            else if (DropDownList1.SelectedIndex == 27)
            {

                // Slot 27 trace: boxes "31", "19", "90", "45" leave HT27=31, LT27=19, HH27=90,
                // LH27=45.
                try
                {
                    HT27 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp27", HT27.ToString());
                    LT27 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp27", LT27.ToString());
                    HH27 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi27", HH27.ToString());
                    LH27 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi27", LH27.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
            else if (DropDownList1.SelectedIndex == 28)
            {

                // Slot 28 writes the same names that the selection handler reads for index 28, so
                // reselecting 28 shows what was just sent.
                try
                {
                    HT28 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp28", HT28.ToString());
                    LT28 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp28", LT28.ToString());
                    HH28 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi28", HH28.ToString());
                    LH28 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi28", LH28.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
            else if (DropDownList1.SelectedIndex == 29)
            {

                // Slot 29 trace: "12abc" is not a whole number, so parsing fails at that box and
                // the following boxes are not read.
                try
                {
                    HT29 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp29", HT29.ToString());
                    LT29 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp29", LT29.ToString());
                    HH29 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi29", HH29.ToString());
                    LH29 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi29", LH29.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
            else if (DropDownList1.SelectedIndex == 30)
            {

                // Slot 30 trace: tab or space padding is removed by Trim before parsing, so "\t15"
                // is written as "15".
                try
                {
                    HT30 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp30", HT30.ToString());
                    LT30 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp30", LT30.ToString());
                    HH30 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi30", HH30.ToString());
                    LH30 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi30", LH30.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
            else if (DropDownList1.SelectedIndex == 31)
            {

                // Slot 31 trace: boxes "27", "17", "77", "37" write those four strings and set
                // HT31, LT31, HH31, LH31 to them.
                try
                {
                    HT31 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp31", HT31.ToString());
                    LT31 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp31", LT31.ToString());
                    HH31 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi31", HH31.ToString());
                    LH31 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi31", LH31.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
            else if (DropDownList1.SelectedIndex == 32)
            {

                // Index 32 is the highest slot handled; a list entry beyond it would match no
                // branch and be ignored silently.
                try
                {
                    HT32 = Convert.ToInt16(TextBox1.Text.Trim());
                    Driver.WriteTag("InternalTask.high_temp32", HT32.ToString());
                    LT32 = Convert.ToInt16(TextBox2.Text.Trim());
                    Driver.WriteTag("InternalTask.low_temp32", LT32.ToString());
                    HH32 = Convert.ToInt16(TextBox3.Text.Trim());
                    Driver.WriteTag("InternalTask.high_humi32", HH32.ToString());
                    // Final write of the final branch; the fields for slot 32 change only from
                    // this branch.
                    LH32 = Convert.ToInt16(TextBox4.Text.Trim());
                    Driver.WriteTag("InternalTask.low_humi32", LH32.ToString());

                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE SUCCESSFULLY *_* !!!');</script>");
                }
                catch
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "Scripts", "<script>alert('UPDATE FAIL *_* !!!');</script>");
                }
            }
        }

        /// <summary>
        /// Fills TextBox1–TextBox4 with the current tag values for the slot chosen in
        /// DropDownList1, with no parsing, so what the driver returns is shown as text. For index 0
        /// or anything above 32 no branch runs and the boxes keep whatever they already held.
        /// </summary>
        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Indexes map one to one onto tag suffixes, the same mapping Button3_Click uses for
            // writing.
            if (DropDownList1.SelectedIndex == 1)
            {
                // Four separate reads, one per box; each box is replaced with the returned string
                // as it is.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp1");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp1");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi1");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi1");
            }
            else if (DropDownList1.SelectedIndex == 2)
            {
                // Index 2 reads the slot-2 tags into the same four boxes that Button3 later parses
                // for slot 2.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp2");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp2");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi2");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi2");
            }
            else if (DropDownList1.SelectedIndex == 3)
            {
                // Index 3: box order matches the write side, TextBox1 high_temp3 through TextBox4
                // low_humi3.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp3");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp3");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi3");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi3");
            }
            else if (DropDownList1.SelectedIndex == 4)
            {
                // Index 4: values shown here come from the driver, not from the static HT4–LH4
                // fields.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp4");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp4");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi4");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi4");
            }
            else if (DropDownList1.SelectedIndex == 5)
            {
                // Index 5: if a returned value is not a whole number, a later Button3 submit
                // without editing it ends in the failure alert.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp5");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp5");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi5");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi5");
            }
            else if (DropDownList1.SelectedIndex == 6)
            {
                // Index 6 loads its four tags; nothing here updates the static fields.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp6");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp6");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi6");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi6");
            }
            else if (DropDownList1.SelectedIndex == 7)
            {
                // Index 7: each box is overwritten, so edits typed before the selection changed
                // are lost.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp7");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp7");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi7");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi7");
            }
            else if (DropDownList1.SelectedIndex == 8)
            {
                // Index 8 fills the boxes from the slot-8 tags in the fixed order.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp8");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp8");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi8");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi8");
            }
            else if (DropDownList1.SelectedIndex == 9)
            {
                // Index 9 reads the four slot-9 tags.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp9");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp9");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi9");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi9");
            }
            else if (DropDownList1.SelectedIndex == 10)
            {
                // Index 10 uses literal tag names ending in 10, never the slot-1 names.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp10");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp10");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi10");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi10");
            }
            else if (DropDownList1.SelectedIndex == 11)
            {
                // Index 11 loads its tags the same way.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp11");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp11");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi11");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi11");
            }
            else if (DropDownList1.SelectedIndex == 12)
            {
                // Index 12: values written by any session for slot 12 are what appear here, since
                // the driver is shared.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp12");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp12");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi12");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi12");
            }
            else if (DropDownList1.SelectedIndex == 13)
            {
                // Index 13 loads the slot-13 tags.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp13");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp13");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi13");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi13");
            }
            else if (DropDownList1.SelectedIndex == 14)
            {
                // Index 14 loads the slot-14 tags into the four boxes.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp14");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp14");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi14");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi14");
            }
            else if (DropDownList1.SelectedIndex == 15)
            {
                // Index 15 reads its four tags one after another.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp15");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp15");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi15");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi15");
            }
            else if (DropDownList1.SelectedIndex == 16)
            {
                // Index 16 fills the boxes from the slot-16 tags.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp16");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp16");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi16");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi16");
            }
            else if (DropDownList1.SelectedIndex == 17)
            {
                // Index 17 loads its limits for display and later editing.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp17");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp17");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi17");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi17");
            }
            else if (DropDownList1.SelectedIndex == 18)
            {
                // Index 18 reads the four slot-18 tags.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp18");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp18");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi18");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi18");
            }
            else if (DropDownList1.SelectedIndex == 19)
            {
                // Index 19 loads the slot-19 tags.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp19");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp19");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi19");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi19");
            }
            else if (DropDownList1.SelectedIndex == 20)
            {
                // Index 20 fills the boxes from its four tags.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp20");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp20");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi20");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi20");
            }
            else if (DropDownList1.SelectedIndex == 21)
            {
                // Index 21 reads the slot-21 tags.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp21");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp21");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi21");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi21");
            }
            else if (DropDownList1.SelectedIndex == 22)
            {
                // Index 22 loads the slot-22 tags.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp22");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp22");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi22");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi22");
            }
            else if (DropDownList1.SelectedIndex == 23)
            {
                // Index 23 reads its four tags into the boxes.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp23");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp23");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi23");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi23");
            }
            else if (DropDownList1.SelectedIndex == 24)
            {
                // Index 24 loads the slot-24 tags.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp24");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp24");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi24");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi24");
            }
            else if (DropDownList1.SelectedIndex == 25)
            {
                // Index 25 fills the boxes from the slot-25 tags.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp25");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp25");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi25");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi25");
            }
            else if (DropDownList1.SelectedIndex == 26)
            {
                // Index 26 reads its four tags.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp26");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp26");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi26");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi26");
            }
            else if (DropDownList1.SelectedIndex == 27)
            {
                // Index 27 loads the slot-27 tags.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp27");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp27");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi27");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi27");
            } 
            else if (DropDownList1.SelectedIndex == 28)
            {
                // Index 28 reads the same names Button3 writes for slot 28.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp28");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp28");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi28");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi28");
            }
            else if (DropDownList1.SelectedIndex == 29)
            {
                // Index 29 loads the slot-29 tags.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp29");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp29");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi29");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi29");
            }
            else if (DropDownList1.SelectedIndex == 30)
            {
                // Index 30 fills the boxes from its tags.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp30");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp30");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi30");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi30");
            }
            else if (DropDownList1.SelectedIndex == 31)
            {
                // Index 31 reads the slot-31 tags.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp31");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp31");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi31");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi31");
            }
            else if (DropDownList1.SelectedIndex == 32)
            {
                // Index 32 is the last slot read; a higher index reaches no branch and leaves the
                // boxes as they were.
                TextBox1.Text = Driver.GetTagValue("InternalTask.high_temp32");
                TextBox2.Text = Driver.GetTagValue("InternalTask.low_temp32");
                TextBox3.Text = Driver.GetTagValue("InternalTask.high_humi32");
                TextBox4.Text = Driver.GetTagValue("InternalTask.low_humi32");
            } 
        }
    }
}
