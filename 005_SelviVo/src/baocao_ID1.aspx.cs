/*
 * Loads timestamped readings of two sensor columns for one selected line over a chosen date range,
 * shows them in a striped grid and sends them as an .xlsx download. Two calendars fill the start
 * and end text boxes, and Button19 checks them, queries through MysqlCMD.Doc_Exl and keeps the
 * result in session state as dt. Data_RowDataBound renames the grid's header cells to match the
 * line chosen in DropDownList2. Button80 reads the same session table and streams it through
 * xuatexel.Export, so the view step has to succeed before an export has any rows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using QUADANIX.iWebTools;
using System.Data.OleDb;
using System.Data.SqlClient;
using OfficeOpenXml;
using System.IO;
using System.Threading;

namespace SelviVo
{
    public partial class baocao_ID1 : System.Web.UI.Page
    {
        /// <summary>
        /// Created per page instance, so each request gets its own; Button19 requires ketnoi_server
        /// to return "Good" before it queries through this object.
        /// </summary>
        MySQL_Method MysqlCMD = new MySQL_Method();
        private xuatexel exl = new xuatexel(); 
        /// <summary>
        /// Driver and SD are static, so one instance of each is shared by every request of this
        /// page class across all sessions.
        /// </summary>
        static iDriverWeb Driver = new iDriverWeb();
        /// <summary>
        /// Emptied at the start of each load before being passed, together with the page's controls
        /// and Driver, to SetDriverForiWebTools.
        /// </summary>
        System.Collections.Generic.List<System.Web.UI.Control> allControls = new System.Collections.Generic.List<System.Web.UI.Control>();
        static SetDriver SD = new SetDriver();

        private DataTable ViTriArayy = new DataTable();

        private DataTable BangData = new DataTable();

        /// <summary>
        /// Kept in Session so the queried rows survive the postback between viewing and exporting;
        /// the getter never returns null, because a missing entry yields a fresh empty table, which
        /// lets Button80 test Rows.Count directly.
        /// </summary>
        DataTable dt { get { return (DataTable)Session["baocao_ID1.dt"] ?? new DataTable(); } set { Session["baocao_ID1.dt"] = value; } }
        static DataTable dt1 = new DataTable();

        private xuatexel ExcelRepor = new xuatexel();

        /// <summary>
        /// Runs on every request, including postbacks, so the iWebTools controls get their driver
        /// set again before any click handler runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            allControls.Clear();
            SD.SetDriverForiWebTools(Page.Controls, allControls, Driver);

            if (((string)Session["Role"]) != "Admin")
            {

            }

            if (((string)Session["Role"]) != "Operator")
            {
                if (((string)Session["Role"]) != "Admin")
                {
                }
            }
        }

        /// <summary>
        /// Runs the view: it checks the inputs, picks the column set and table from the selected
        /// line, loads the rows into session and binds them to GridView1; any exception, such as
        /// text that Convert.ToDateTime cannot parse, ends the handler silently.
        /// </summary>
        protected void Button19_Click(object sender, EventArgs e)
        {
            try
            {
                // Selecting the entry whose value is "0" skips the query and shows the alert in
                // the outer else branch.
                if (DropDownList2.SelectedValue != "0")
                {
                    // If either text box is empty, nothing is queried and no alert is shown.
                    if (TextBox2.Text != "" && TextBox1.Text != "")
                    {
                        // TextBox1 holds the end and TextBox2 the start, and the end must be
                        // strictly later; picking the same day in both calendars passes, since the
                        // start is 00:00:00 and the end 23:59:59.
                        if ((Convert.ToDateTime(TextBox1.Text) > Convert.ToDateTime(TextBox2.Text)))
                        {

                            if (MysqlCMD.ketnoi_server() == "Good")
                            {
                                // Index n reads Temp_SensorK and Humi_SensorK from table "line n",
                                // where K is 2n − 1; for example index 4 gives Sensor7 from line4.
                                // Data_RowDataBound repeats this mapping for the header text, so
                                // the two must be changed together.
                                if (DropDownList2.SelectedIndex == 1)
                                {
                                    dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor1,Humi_Sensor1", "line1");
                                }
                                else if (DropDownList2.SelectedIndex == 2)
                                {
                                    dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor3,Humi_Sensor3", "line2");
                                }
                                else if (DropDownList2.SelectedIndex == 3)
                                {
                                    dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor5,Humi_Sensor5", "line3");
                                }
                                else if (DropDownList2.SelectedIndex == 4)
                                {
                                    dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor7,Humi_Sensor7", "line4");
                                }
                                else if (DropDownList2.SelectedIndex == 5)
                                {
                                    dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor9,Humi_Sensor9", "line5");
                                }
                                else if (DropDownList2.SelectedIndex == 6)
                                {
                                    dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor11,Humi_Sensor11", "line6");
                                }
                                else if (DropDownList2.SelectedIndex == 7)
                                {
                                    dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor13,Humi_Sensor13", "line7");
                                }
                                else if (DropDownList2.SelectedIndex == 8)
                                {
                                    dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor15,Humi_Sensor15", "line8");
                                }
                                else if (DropDownList2.SelectedIndex == 9)
                                {
                                    dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor17,Humi_Sensor17", "line9");
                                }
                                else if (DropDownList2.SelectedIndex == 10)
                                {
                                    dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor19,Humi_Sensor19", "line10");
                                }
                                else if (DropDownList2.SelectedIndex == 11)
                                {
                                    dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor21,Humi_Sensor21", "line11");
                                }
                                else if (DropDownList2.SelectedIndex == 12)
                                {
                                    dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor23,Humi_Sensor23", "line12");
                                }
                                else if (DropDownList2.SelectedIndex == 13)
                                {
                                    dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor25,Humi_Sensor25", "line13");
                                }
                                else if (DropDownList2.SelectedIndex == 14)
                                {
                                    dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor27,Humi_Sensor27", "line14");
                                }
                                else if (DropDownList2.SelectedIndex == 15)
                                {
                                    dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor29,Humi_Sensor29", "line15");
                                }
                                else if (DropDownList2.SelectedIndex == 16)
                                {
                                    dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor31,Humi_Sensor31", "line16");
                                }
                                // An index outside 1 to 16 assigns nothing, so dt still holds the
                                // table from the previous view in this session and that table is
                                // what gets bound.
                                if ((dt != null))
                                {
                                    if ((dt.Rows.Count != 0))
                                    {
                                        GridView1.DataSource = dt;
                                        GridView1.BorderColor = System.Drawing.Color.Black;
                                        GridView1.BorderWidth = Unit.Pixel(2);
                                        GridView1.DataBind();

                                        // Stripes every cell by row index: even rows, starting at
                                        // 0, are LightCyan and odd rows are LightGoldenrodYellow,
                                        // so the first data row is cyan.
                                        for (int i = 0; i < GridView1.Rows.Count; i++)
                                        {
                                            // Uses the first row's cell count for every row, which
                                            // is valid because each row comes from the same
                                            // three-column table.
                                            for (int j = 0; j < GridView1.Rows[0].Cells.Count; j++)
                                            {
                                                if (i % 2 == 0)
                                                {
                                                    GridView1.Rows[i].Cells[j].BackColor = System.Drawing.Color.LightCyan;
                                                }
                                                else
                                                {
                                                    GridView1.Rows[i].Cells[j].BackColor = System.Drawing.Color.LightGoldenrodYellow;
                                                }
                                            }
                                        }
                                        MysqlCMD.NgatKetnoiMySQL();
                                    }
                                }
                            }
                        }
                        else
                        {

                            // Shown when the end is not later than the start, for example when
                            // both boxes hold the same time.
                            Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('CHECK IN THE TIME DATE!!!!');</script>");
                        }
                    }
                }
                else
                {
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('TIMES SELECT,PLEASE !!!!');</script>");
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Fires for each row during GridView1.DataBind, but only the header row is changed: cell 0
        /// gets a fixed time label and cells 1 and 2 get the sensor column names chosen for the
        /// selected index. It reads DropDownList2 at bind time, so it relies on the same selection
        /// Button19 used for the query.
        /// </summary>
        protected void Data_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.Header)
                {
                    if (DropDownList2.SelectedIndex == 1)
                    {
                        e.Row.Cells[0].Text = "Thời Gian";
                        e.Row.Cells[1].Text = "Temp_Sensor1";
                        e.Row.Cells[2].Text = "Humi_Sensor1";
                    }
                    else if (DropDownList2.SelectedIndex == 2)
                    {
                        e.Row.Cells[0].Text = "Thời Gian";
                        e.Row.Cells[1].Text = "Temp_Sensor3";
                        e.Row.Cells[2].Text = "Humi_Sensor3";
                    }
                    else if (DropDownList2.SelectedIndex == 3)
                    {
                        e.Row.Cells[0].Text = "Thời Gian";
                        e.Row.Cells[1].Text = "Temp_Sensor5";
                        e.Row.Cells[2].Text = "Humi_Sensor5";
                    }
                    else if (DropDownList2.SelectedIndex == 4)
                    {
                        e.Row.Cells[0].Text = "Thời Gian";
                        e.Row.Cells[1].Text = "Temp_Sensor7";
                        e.Row.Cells[2].Text = "Humi_Sensor7";
                    }
                    else if (DropDownList2.SelectedIndex == 5)
                    {
                        e.Row.Cells[0].Text = "Thời Gian";
                        e.Row.Cells[1].Text = "Temp_Sensor9";
                        e.Row.Cells[2].Text = "Humi_Sensor9";
                    }
                    else if (DropDownList2.SelectedIndex == 6)
                    {
                        e.Row.Cells[0].Text = "Thời Gian";
                        e.Row.Cells[1].Text = "Temp_Sensor11";
                        e.Row.Cells[2].Text = "Humi_Sensor11";
                    }
                    else if (DropDownList2.SelectedIndex == 7)
                    {
                        e.Row.Cells[0].Text = "Thời Gian";
                        e.Row.Cells[1].Text = "Temp_Sensor13";
                        e.Row.Cells[2].Text = "Humi_Sensor13";
                    }
                    else if (DropDownList2.SelectedIndex == 8)
                    {
                        e.Row.Cells[0].Text = "Thời Gian";
                        e.Row.Cells[1].Text = "Temp_Sensor15";
                        e.Row.Cells[2].Text = "Humi_Sensor15";
                    }
                    else if (DropDownList2.SelectedIndex == 9)
                    {
                        e.Row.Cells[0].Text = "Thời Gian";
                        e.Row.Cells[1].Text = "Temp_Sensor17";
                        e.Row.Cells[2].Text = "Humi_Sensor17";
                    }
                    else if (DropDownList2.SelectedIndex == 10)
                    {
                        e.Row.Cells[0].Text = "Thời Gian";
                        e.Row.Cells[1].Text = "Temp_Sensor19";
                        e.Row.Cells[2].Text = "Humi_Sensor19";
                    }
                    else if (DropDownList2.SelectedIndex == 11)
                    {
                        e.Row.Cells[0].Text = "Thời Gian";
                        e.Row.Cells[1].Text = "Temp_Sensor21";
                        e.Row.Cells[2].Text = "Humi_Sensor21";
                    }
                    else if (DropDownList2.SelectedIndex == 12)
                    {
                        e.Row.Cells[0].Text = "Thời Gian";
                        e.Row.Cells[1].Text = "Temp_Sensor23";
                        e.Row.Cells[2].Text = "Humi_Sensor23";
                    }
                    else if (DropDownList2.SelectedIndex == 13)
                    {
                        e.Row.Cells[0].Text = "Thời Gian";
                        e.Row.Cells[1].Text = "Temp_Sensor25";
                        e.Row.Cells[2].Text = "Humi_Sensor25";
                    }
                    else if (DropDownList2.SelectedIndex == 14)
                    {
                        e.Row.Cells[0].Text = "Thời Gian";
                        e.Row.Cells[1].Text = "Temp_Sensor27";
                        e.Row.Cells[2].Text = "Humi_Sensor27";
                    }
                    else if (DropDownList2.SelectedIndex == 15)
                    {
                        e.Row.Cells[0].Text = "Thời Gian";
                        e.Row.Cells[1].Text = "Temp_Sensor29";
                        e.Row.Cells[2].Text = "Humi_Sensor29";
                    }
                    else if (DropDownList2.SelectedIndex == 16)
                    {
                        e.Row.Cells[0].Text = "Thời Gian";
                        e.Row.Cells[1].Text = "Temp_Sensor31";
                        e.Row.Cells[2].Text = "Humi_Sensor31";
                    }
                }
            }
        /// <summary>
        /// Left empty so that calling RenderControl on a grid, as ExportGridToExcel does, does not
        /// raise the ASP.NET check that the control sits inside a server-side form.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
        }

        /// <summary>
        /// Builds an .xls download from a grid by rendering its HTML into a string and writing that
        /// markup straight to the response, so the file holds an HTML table served with an Excel
        /// content type rather than a true workbook.
        /// </summary>
        private void ExportGridToExcel(string TenFile, GridView GW)
        {
            // Clearing the buffer, content and headers first keeps any page output already
            // produced out of the downloaded file.
            Response.Clear();
            Response.Buffer = true;
            Response.ClearContent();
            Response.ClearHeaders();
            Response.Charset = "";

            string FileName = TenFile + ".xls";
            StringWriter strwritter = new StringWriter();
            HtmlTextWriter htmltextwrtter = new HtmlTextWriter(strwritter);
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.ContentType = "application/vnd.ms-excel";
            Response.AddHeader("Content-Disposition", "attachment;filename=" + FileName);
            GW.GridLines = GridLines.Both;
            GW.HeaderStyle.Font.Bold = true;
            // Cell borders and a bold header are set on the grid itself just before rendering, so
            // they show up in the exported markup.
            GW.RenderControl(htmltextwrtter);
            string style = @"<style> .textmode { } </style>";
            Response.Write(style);
            Response.Write(strwritter.ToString());
            // Ends the request here, so the normal page rendering does not get appended after the
            // file content.
            Response.End();
        }

        /// <summary>
        /// Only reveals the calendar; the text box is filled when a date is picked in
        /// Calendar1_SelectionChanged.
        /// </summary>
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            Calendar1.Visible = true;
        }

        protected void ImageButton3_Click(object sender, ImageClickEventArgs e)
        {
            Calendar2.Visible = true;
        }

        /// <summary>
        /// Exports the session table from the last successful view; an empty table, including one
        /// created because the session has no entry, gets the alert instead.
        /// </summary>
        protected void Button80_Click(object sender, EventArgs e)
        {
            if (dt.Rows.Count != 0)
            {

                shared.ID = "ID1";
                // The title text is built from the current text boxes and selected value, not from
                // the values used when dt was loaded, so editing the dates after viewing changes
                // the title but not the rows.
                ExcelPackage excelPackage = exl.Export(dt, "From : " + Convert.ToDateTime(TextBox2.Text).ToString("dd/MM/yyyy HH:mm:ss") + "        To: " + Convert.ToDateTime(TextBox1.Text).ToString("dd/MM/yyyy HH:mm:ss"), "Data Reports LINE " + DropDownList2.SelectedValue);
                
                Thread.Sleep(1000);
                // The workbook is saved to memory first and then copied to the output stream, with
                // the content type and attachment header set beforehand so the browser saves the
                // bytes as Report.xlsx.
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    Response.AddHeader("content-disposition", "attachment; filename=Report.xlsx");
                    excelPackage.SaveAs(memoryStream);
                    memoryStream.WriteTo(Response.OutputStream);
                    Response.Flush();
                    Response.End();
                }

                BangData.Clear();
                excelPackage.Dispose();
            }
            else
            {
                Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('PRESS VIEW BEFORE DOWLOAD,PLEASE!!!!');</script>");
            }
        }

        /// <summary>
        /// Calendar dates have no time part, so the start always becomes the chosen day at
        /// 00:00:00.
        /// </summary>
        protected void Calendar1_SelectionChanged(object sender, EventArgs e)
        {
            TextBox2.Text = Calendar1.SelectedDate.ToString("yyyy-MM-dd HH:mm:ss");

            
            Calendar1.Visible = false;
            
        }

        /// <summary>
        /// The formatted date is split at the space and only the date part is kept, so the end
        /// becomes the chosen day at 23:59:59 and the range covers that whole day.
        /// </summary>
        protected void Calendar2_SelectionChanged(object sender, EventArgs e)
        {
            string[] value = new string[2];
            value = Calendar2.SelectedDate.ToString("yyyy-MM-dd HH:mm:ss").Split(' ');

            //tran date
            TextBox1.Text = value[0] + " 23:59:59";
            Calendar2.Visible = false;

        }

        /// <summary>
        /// Goes to hienthi_ID1.aspx.
        /// </summary>
        protected void Button2_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/hienthi_ID1.aspx");
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/caidat.aspx");
        }

        protected void iLogout1_Click(object sender, EventArgs e)
        {
           Response.Redirect("~/Default.aspx");
        }
    }
}
