/*
 * Serves a report page that reads temperature and humidity readings for one chosen line over a
 * date range from MySQL, shows them in a striped grid and offers them as an Excel download. The
 * two calendars fill the start and end text boxes. The view button checks those boxes, picks the
 * table and sensor columns from the drop-down index, stores the result in session and binds it,
 * and the header handler renames the grid columns by the same index. The download button reads
 * that session table on a later postback and streams it as an .xlsx workbook, so a view must come
 * first. Page_Load hands each request's controls to a driver object kept in a static field, which
 * every request shares.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MySql.Data;
using MySql.Data.MySqlClient;
using System.Data;
using System.Web.UI.HtmlControls;
using OfficeOpenXml;
using System.Drawing;
using System.Threading;
using System.IO;
using System.Net.Sockets;




namespace SelviVo
{
    public partial class baocao : System.Web.UI.Page
    {
        /// <summary>
        /// Created with each page instance, so each request gets its own helper; the view handler
        /// asks it for the server status, then the rows, then the disconnect after binding.
        /// </summary>
        private MySQL_Method MysqlCMD = new MySQL_Method();
        /// <summary>
        /// Builds the workbook for the download button from the table stored in session.
        /// </summary>
        private xuatexel exl = new xuatexel();
        private DataTable ViTriArayy = new DataTable();

        private DataTable BangData = new DataTable();

        /// <summary>
        /// Static, so one instance is shared by every request and every user of the application;
        /// Page_Load hands it the controls of each request in turn.
        /// </summary>
        static iDriverWeb Driver = new iDriverWeb();
        /// <summary>
        /// Filled for this page instance during Page_Load by the SetDriverForiWebTools call.
        /// </summary>
        List<System.Web.UI.Control> allControls = new List<System.Web.UI.Control>();
        /// <summary>
        /// Static helper that Page_Load uses to attach the shared driver to this request's
        /// controls.
        /// </summary>
        static SetDriver SD = new SetDriver();

        /// <summary>
        /// dt holds the last result viewed in this session. The download button reads it on a later
        /// postback, so the view must run before download within the same session. A failed read
        /// (null) reads back as an empty table.
        /// </summary>
        DataTable dt { get { return (DataTable)Session["baocao.dt"] ?? new DataTable(); } set { Session["baocao.dt"] = value; } }
        static DataTable dt1 = new DataTable();
        xuatexel ExcelRepor = new xuatexel();

        /// <summary>
        /// Runs on every request, postbacks included, before the click handlers, so the shared
        /// driver is set against this request's controls before any button work starts.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            // allControls belongs to this page instance; it is emptied before this page refills it.
            allControls.Clear();
            // Passes the page's top-level control collection, the list to fill and the shared
            // driver.
            SD.SetDriverForiWebTools(Page.Controls, allControls, Driver);
        }
        /// <summary>
        /// Handles the view button. It checks the line choice and the date range, reads the chosen
        /// line's readings for that range, keeps them in session for the download and shows them in
        /// the grid. Each failed check ends the click, but only a missing line choice or an
        /// inverted range shows an alert.
        /// </summary>
        protected void Button19_Click(object sender, EventArgs e)
        {
            try
            {
                // A drop-down value of "0" is treated as no line chosen and answered with an
                // alert.
                if (DropDownList2.SelectedValue == "0")
                {
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('TIMES SELECT,PLEASE !!!!');</script>");
                    return;
                }
                else
                {
                    // Either date box being empty ends the click quietly, with no alert and no
                    // change to the grid or the stored result.
                    if (TextBox2.Text == "" || TextBox1.Text == "")
                    {
                        return;
                    }

                    // TextBox1 is the end and TextBox2 the start, and the end must be strictly
                    // later. Picking the same day in both calendars passes, since the start is
                    // that day at 00:00:00 and the end that day at 23:59:59. Text that does not
                    // parse as a date throws here and is swallowed by the catch below.
                    if (Convert.ToDateTime(TextBox1.Text) <= Convert.ToDateTime(TextBox2.Text))
                    {
                        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('CHECK IN THE TIME DATE!!!!');</script>");
                        return;
                    }
                    else
                    {
                        // Only the exact reply "Good" lets the read go ahead; any other reply ends
                        // the click with no message.
                        string Server = MysqlCMD.ketnoi_server();

                        if (Server == "Good")
                        {

                            // Index N from 1 to 16 reads table lineN with sensors 2N-1 and 2N. For
                            // example, index 3 reads line3 with Temp_Sensor5, Humi_Sensor5,
                            // Temp_Sensor6 and Humi_Sensor6. The column order here fixes the grid
                            // column order that Data_RowDataBound relabels by position, so both
                            // lists must change together.
                            if (DropDownList2.SelectedIndex == 1)
                            {
                                // The arguments are start, end, column list and table name;
                                // assigning dt also stores the result in session for the download
                                // button.
                                dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor1,Humi_Sensor1,Temp_Sensor2,Humi_Sensor2", "line1");
                            }
                            else if (DropDownList2.SelectedIndex == 2)
                            {
                                dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor3,Humi_Sensor3,Temp_Sensor4,Humi_Sensor4", "line2");
                            }
                            else if (DropDownList2.SelectedIndex == 3)
                            {
                                dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor5,Humi_Sensor5,Temp_Sensor6,Humi_Sensor6", "line3");
                            }
                            else if (DropDownList2.SelectedIndex == 4)
                            {
                                dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor7,Humi_Sensor7,Temp_Sensor8,Humi_Sensor8", "line4");
                            }
                            else if (DropDownList2.SelectedIndex == 5)
                            {
                                dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor9,Humi_Sensor9,Temp_Sensor10,Humi_Sensor10", "line5");
                            }
                            else if (DropDownList2.SelectedIndex == 6)
                            {
                                dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor11,Humi_Sensor11,Temp_Sensor12,Humi_Sensor12", "line6");
                            }
                            else if (DropDownList2.SelectedIndex == 7)
                            {
                                dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor13,Humi_Sensor13,Temp_Sensor14,Humi_Sensor14", "line7");
                            }
                            else if (DropDownList2.SelectedIndex == 8)
                            {
                                dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor15,Humi_Sensor15,Temp_Sensor16,Humi_Sensor16", "line8");
                            }
                            else if (DropDownList2.SelectedIndex == 9)
                            {
                                dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor17,Humi_Sensor17,Temp_Sensor18,Humi_Sensor18", "line9");
                            }
                            else if (DropDownList2.SelectedIndex == 10)
                            {
                                dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor19,Humi_Sensor19,Temp_Sensor20,Humi_Sensor20", "line10");
                            }
                            else if (DropDownList2.SelectedIndex == 11)
                            {
                                dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor21,Humi_Sensor21,Temp_Sensor22,Humi_Sensor22", "line11");
                            }
                            else if (DropDownList2.SelectedIndex == 12)
                            {
                                dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor23,Humi_Sensor23,Temp_Sensor24,Humi_Sensor24", "line12");
                            }
                            else if (DropDownList2.SelectedIndex == 13)
                            {
                                dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor25,Humi_Sensor25,Temp_Sensor26,Humi_Sensor26", "line13");
                            }
                            else if (DropDownList2.SelectedIndex == 14)
                            {
                                dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor27,Humi_Sensor27,Temp_Sensor28,Humi_Sensor28", "line14");
                            }
                            else if (DropDownList2.SelectedIndex == 15)
                            {
                                dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor29,Humi_Sensor29,Temp_Sensor30,Humi_Sensor30", "line15");
                            }
                            else if (DropDownList2.SelectedIndex == 16)
                            {
                                dt = MysqlCMD.Doc_Exl(TextBox2.Text, TextBox1.Text, "DateTime,Temp_Sensor31,Humi_Sensor31,Temp_Sensor32,Humi_Sensor32", "line16");
                            }


                            if (dt != null && dt.Rows.Count != 0)   // bảng có dữ liệu và không bị mất kêt nối database local 
                            {
                                // After binding, GridView1.Rows holds one grid row per data row,
                                // which the striping loop below walks.
                                GridView1.DataSource = dt;
                                GridView1.BorderColor = System.Drawing.Color.Black;
                                GridView1.BorderWidth = 2;
                                GridView1.DataBind();

                                // xử lý tô màu ô 
                                for (int i = 0; i < GridView1.Rows.Count; i++)
                                {
                                    // The cell count of the first row is used for every row, which
                                    // holds because all rows come from one table with one column
                                    // list.
                                    for (int j = 0; j < GridView1.Rows[0].Cells.Count; j++)
                                    {
                                        // Even row indexes get light cyan and odd ones light
                                        // goldenrod yellow, so rows 0, 2 and 4 share one colour
                                        // and rows 1, 3 and 5 the other.
                                        if (i % 2 == 0)
                                        {
                                            GridView1.Rows[i].Cells[j].BackColor = Color.LightCyan;
                                        }
                                        else
                                        {
                                            GridView1.Rows[i].Cells[j].BackColor = Color.LightGoldenrodYellow;
                                        }
                                    }
                                }

                                MysqlCMD.NgatKetnoiMySQL();
                            }

                        }
                    }
                }
            }
            catch
            {
                // Any exception from parsing, connecting, reading or binding ends the click
                // without a message; dt may already hold a new result if the failure came after
                // the read.
                return;
            }
        }

        /// <summary>
        /// Acts only on the header row. It rewrites the first five cell texts by the same drop-down
        /// index as the view handler: cell 0 gets a fixed time label, and cells 1 to 4 name sensors
        /// 2N-1 and 2N for index N. The header needs at least five cells, and indexes outside 1 to
        /// 16 leave it as bound.
        /// </summary>
        protected void Data_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            //Chuyển Name Horizion thành tên tiếng Việt
            if (e.Row.RowType == DataControlRowType.Header)
            {
                // For example, index 1 gives the time label, then Temp_Sensor1, Humi_Sensor1,
                // Temp_Sensor2 and Humi_Sensor2, matching the column list the view handler reads
                // from line1.
                if (DropDownList2.SelectedIndex == 1)
                {
                    e.Row.Cells[0].Text = "Thời Gian";
                    e.Row.Cells[1].Text = "Temp_Sensor1";
                    e.Row.Cells[2].Text = "Humi_Sensor1";
                    e.Row.Cells[3].Text = "Temp_Sensor2";
                    e.Row.Cells[4].Text = "Humi_Sensor2";
                }
                else if (DropDownList2.SelectedIndex == 2)
                {
                    e.Row.Cells[0].Text = "Thời Gian";
                    e.Row.Cells[1].Text = "Temp_Sensor3";
                    e.Row.Cells[2].Text = "Humi_Sensor3";
                    e.Row.Cells[3].Text = "Temp_Sensor4";
                    e.Row.Cells[4].Text = "Humi_Sensor4";
                }
                else if (DropDownList2.SelectedIndex == 3)
                {
                    e.Row.Cells[0].Text = "Thời Gian";
                    e.Row.Cells[1].Text = "Temp_Sensor5";
                    e.Row.Cells[2].Text = "Humi_Sensor5";
                    e.Row.Cells[3].Text = "Temp_Sensor6";
                    e.Row.Cells[4].Text = "Humi_Sensor6";
                }
                else if (DropDownList2.SelectedIndex == 4)
                {
                    e.Row.Cells[0].Text = "Thời Gian";
                    e.Row.Cells[1].Text = "Temp_Sensor7";
                    e.Row.Cells[2].Text = "Humi_Sensor7";
                    e.Row.Cells[3].Text = "Temp_Sensor8";
                    e.Row.Cells[4].Text = "Humi_Sensor8";
                }

                else if (DropDownList2.SelectedIndex == 5)
                {
                    e.Row.Cells[0].Text = "Thời Gian";
                    e.Row.Cells[1].Text = "Temp_Sensor9";
                    e.Row.Cells[2].Text = "Humi_Sensor9";
                    e.Row.Cells[3].Text = "Temp_Sensor10";
                    e.Row.Cells[4].Text = "Humi_Sensor10";
                }
                else if (DropDownList2.SelectedIndex == 6)
                {
                    e.Row.Cells[0].Text = "Thời Gian";
                    e.Row.Cells[1].Text = "Temp_Sensor11";
                    e.Row.Cells[2].Text = "Humi_Sensor11";
                    e.Row.Cells[3].Text = "Temp_Sensor12";
                    e.Row.Cells[4].Text = "Humi_Sensor12";
                }
                else if (DropDownList2.SelectedIndex == 7)
                {
                    e.Row.Cells[0].Text = "Thời Gian";
                    e.Row.Cells[1].Text = "Temp_Sensor13";
                    e.Row.Cells[2].Text = "Humi_Sensor13";
                    e.Row.Cells[3].Text = "Temp_Sensor14";
                    e.Row.Cells[4].Text = "Humi_Sensor14";
                }
                else if (DropDownList2.SelectedIndex == 8)
                {
                    e.Row.Cells[0].Text = "Thời Gian";
                    e.Row.Cells[1].Text = "Temp_Sensor15";
                    e.Row.Cells[2].Text = "Humi_Sensor15";
                    e.Row.Cells[3].Text = "Temp_Sensor16";
                    e.Row.Cells[4].Text = "Humi_Sensor16";
                }
                else if (DropDownList2.SelectedIndex == 9)
                {
                    e.Row.Cells[0].Text = "Thời Gian";
                    e.Row.Cells[1].Text = "Temp_Sensor17";
                    e.Row.Cells[2].Text = "Humi_Sensor17";
                    e.Row.Cells[3].Text = "Temp_Sensor18";
                    e.Row.Cells[4].Text = "Humi_Sensor18";
                }
                else if (DropDownList2.SelectedIndex == 10)
                {
                    e.Row.Cells[0].Text = "Thời Gian";
                    e.Row.Cells[1].Text = "Temp_Sensor19";
                    e.Row.Cells[2].Text = "Humi_Sensor19";
                    e.Row.Cells[3].Text = "Temp_Sensor20";
                    e.Row.Cells[4].Text = "Humi_Sensor20";
                }
                else if (DropDownList2.SelectedIndex == 11)
                {
                    e.Row.Cells[0].Text = "Thời Gian";
                    e.Row.Cells[1].Text = "Temp_Sensor21";
                    e.Row.Cells[2].Text = "Humi_Sensor21";
                    e.Row.Cells[3].Text = "Temp_Sensor22";
                    e.Row.Cells[4].Text = "Humi_Sensor22";
                }
                else if (DropDownList2.SelectedIndex == 12)
                {
                    e.Row.Cells[0].Text = "Thời Gian";
                    e.Row.Cells[1].Text = "Temp_Sensor23";
                    e.Row.Cells[2].Text = "Humi_Sensor23";
                    e.Row.Cells[3].Text = "Temp_Sensor24";
                    e.Row.Cells[4].Text = "Humi_Sensor24";
                }
                else if (DropDownList2.SelectedIndex == 13)
                {
                    e.Row.Cells[0].Text = "Thời Gian";
                    e.Row.Cells[1].Text = "Temp_Sensor25";
                    e.Row.Cells[2].Text = "Humi_Sensor25";
                    e.Row.Cells[3].Text = "Temp_Sensor26";
                    e.Row.Cells[4].Text = "Humi_Sensor26";
                }
                else if (DropDownList2.SelectedIndex == 14)
                {
                    e.Row.Cells[0].Text = "Thời Gian";
                    e.Row.Cells[1].Text = "Temp_Sensor27";
                    e.Row.Cells[2].Text = "Humi_Sensor27";
                    e.Row.Cells[3].Text = "Temp_Sensor28";
                    e.Row.Cells[4].Text = "Humi_Sensor28";
                }
                else if (DropDownList2.SelectedIndex == 15)
                {
                    e.Row.Cells[0].Text = "Thời Gian";
                    e.Row.Cells[1].Text = "Temp_Sensor29";
                    e.Row.Cells[2].Text = "Humi_Sensor29";
                    e.Row.Cells[3].Text = "Temp_Sensor30";
                    e.Row.Cells[4].Text = "Humi_Sensor30";
                }
                else if (DropDownList2.SelectedIndex == 16)
                {
                    e.Row.Cells[0].Text = "Thời Gian";
                    e.Row.Cells[1].Text = "Temp_Sensor31";
                    e.Row.Cells[2].Text = "Humi_Sensor31";
                    e.Row.Cells[3].Text = "Temp_Sensor32";
                    e.Row.Cells[4].Text = "Humi_Sensor32";
                }
            }
        }




        /// <summary>
        /// Left empty so that RenderControl can render a grid outside the page's server form, as
        /// ExportGridToExcel does; the base version throws in that case.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
            //To resolve the problem of 'VerifyRenderingInServerForm'
        }

        /// <summary>
        /// Writes the grid's rendered HTML with an Excel content type and a .xls name, so the
        /// browser offers it as a download that Excel opens as an HTML table rather than a true
        /// workbook. Everything already buffered is cleared first, and Response.End stops the page
        /// so no other markup follows the grid.
        /// </summary>
        private void ExportGridToExcel(string TenFile, GridView GW)
        {
            Response.Clear();
            Response.Buffer = true;
            Response.ClearContent();
            Response.ClearHeaders();
            Response.Charset = "";
            // TenFile is used as given, so a name like Report becomes Report.xls.
            string FileName = TenFile + ".xls";
            StringWriter strwritter = new StringWriter();
            HtmlTextWriter htmltextwrtter = new HtmlTextWriter(strwritter);
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.ContentType = "application/vnd.ms-excel";
            Response.AddHeader("Content-Disposition", "attachment;filename=" + FileName);
            // Grid lines and a bold header are set on the control itself before rendering, so they
            // show in the file and stay on the grid for the rest of the request.
            GW.GridLines = GridLines.Both;
            GW.HeaderStyle.Font.Bold = true;
            GW.RenderControl(htmltextwrtter);
            string style = @"<style> .textmode { } </style>";
            Response.Write(style);
            Response.Write(strwritter.ToString());
            Response.End();
        }


        /// <summary>
        /// Shows the start-date calendar; choosing a date hides it again.
        /// </summary>
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            Calendar1.Visible = true;
        }


        /// <summary>
        /// Shows the end-date calendar; choosing a date hides it again.
        /// </summary>
        protected void ImageButton3_Click(object sender, ImageClickEventArgs e)
        {
            Calendar2.Visible = true;
        }



        protected void Button80_Click(object sender, EventArgs e)
        {
            // An empty dt means no view of this session has produced rows, so the user is told to
            // view first.
            if (dt.Rows.Count == 0)
            {
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "Scripts", "<script>alert('PRESS VIEW BEFORE DOWLOAD,PLEASE!!!!');</script>");
                return;
            }

            shared.ID = "ID2";

            // The title dates are parsed from the text boxes at download time, so they describe
            // the stored rows only if the boxes are unchanged since the view. The line label uses
            // the drop-down value, not its index. A date that does not parse throws here, since
            // this handler has no catch. Each date prints as dd/MM/yyyy HH:mm:ss, so a
            // calendar-chosen start shows 00:00:00 and an end shows 23:59:59.
            ExcelPackage excel = exl.Export(dt, "From : " + Convert.ToDateTime(TextBox2.Text).ToString("dd/MM/yyyy HH:mm:ss") + "        To: " + Convert.ToDateTime(TextBox1.Text).ToString("dd/MM/yyyy HH:mm:ss"), "Data Reports LINE " + DropDownList2.SelectedValue);
            Thread.Sleep(1000);

            // The workbook is saved into memory and then copied to the output stream under the
            // name Report.xlsx, whatever line was chosen; Response.End stops the page after the
            // flush.
            using (MemoryStream memoryStream = new MemoryStream())
            {
                Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                Response.AddHeader("content-disposition", "attachment; filename=" + "Report" + ".xlsx");
                excel.SaveAs(memoryStream);
                memoryStream.WriteTo(Response.OutputStream);
                Response.Flush();
                Response.End();
            }
            BangData.Clear();
            excel.Dispose();
        }

        /// <summary>
        /// Sets the start to midnight at the beginning of the chosen day, because a calendar date
        /// carries no time of day, then hides the calendar.
        /// </summary>
        protected void Calendar1_SelectionChanged(object sender, EventArgs e)
        {
            TextBox2.Text = Calendar1.SelectedDate.ToString("yyyy-MM-dd HH:mm:ss");
            Calendar1.Visible = false;
        }

        protected void Calendar2_SelectionChanged(object sender, EventArgs e)
        {
            // Keeps only the date part before the space and adds 23:59:59, so the range ends at
            // the last whole second of the chosen day; the two-element array is replaced by the
            // Split result.
            string[] SelectDate = new string[2];
            SelectDate = Calendar2.SelectedDate.ToString("yyyy-MM-dd HH:mm:ss").Split(' ');
            TextBox1.Text = SelectDate[0] + " 23:59:59";
            Calendar2.Visible = false;
        }

        /// <summary>
        /// Leaves for hienthi.aspx; Response.Redirect ends this request, so nothing after it runs.
        /// </summary>
        protected void Button2_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/hienthi.aspx");
        }

        /// <summary>
        /// Leaves for caidat.aspx, ending this request the same way.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/caidat.aspx");
        }

        /// <summary>
        /// This handler only redirects to Default.aspx; it leaves the session entry behind dt in
        /// place.
        /// </summary>
        protected void iLogout1_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Default.aspx");
        }
    }
}
