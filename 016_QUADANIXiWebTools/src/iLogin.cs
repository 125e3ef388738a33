/*
 * A composite login form backed by a MySQL table. The user enters a name, a code and a role, and
 * the Login button checks them against the table; on a match it stores the role in session and
 * redirects. CreateChildControls builds the header, the inputs, the status label and the button,
 * and RenderControl lays them out as a bordered two-column table. On each permitted click, the
 * handler first ensures that the database, the user table and a built-in Admin row exist, then
 * runs a parameterised lookup. WebLoginListboxEditor offers the two role names at design time.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
//**
using System.Data;
using System.Drawing;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Xml.Serialization;
using QUADANIX.ToolExtensions.PropertyEditor;
using MySql.Data.MySqlClient;

namespace QUADANIX.iWebTools
{
    //===========================================================================================
    [ToolboxData("<{0}:iLogin runat=server></{0}:iLogin>")]
    public class iLogin : CompositeControl
    {
        /// <summary>
        /// The child controls are created with the form, so properties such as Text can reach them
        /// before CreateChildControls adds them.
        /// </summary>
        public Label TopLabel = new Label();
        public TextBox UserName = new TextBox();
        public DropDownList UserRole = new DropDownList();
        public TextBox UserCode = new TextBox();        
        public Label StatusLabel = new Label();
        public Button Login = new Button();
        //
        public String RightUserName = "";
        public String RightPassCode = "";
        /// <summary>
        /// The configured role is held in a field, not in view state, so it defaults to Operator on
        /// each request unless markup sets it again.
        /// </summary>
        protected String _Role = "Operator";
        /// <summary>
        /// Despite its name, this holds the SQL text of each statement Login_Click runs.
        /// </summary>
        protected String _conn_str;
        /// <summary>
        /// One connection object is reused: Login_Click switches its connection string between a
        /// server-only form and a form that names the database, closing the connection in between.
        /// </summary>
        protected MySqlConnection _conn = new MySqlConnection();
        /// <summary>
        /// Login_Click replaces this with a new adapter for each query, and its SelectCommand also
        /// carries the statements that return no rows.
        /// </summary>
        protected MySqlDataAdapter _adp = new MySqlDataAdapter();
     
        /// <summary>
        /// The server host for every connection Login_Click opens; it is localhost when unset. Like
        /// the other database settings, it lives in view state so it survives postbacks.
        /// </summary>
        [Description("The Name of mySQL Server"), Browsable(true), Category("QUADANIX Database")]
        public string mySQLServerName
        {
            get
            {
                String s = (String)ViewState["mySQLServerName"];
                return ((s == null) ? "localhost" : s);
            }
            set
            {
                ViewState["mySQLServerName"] = value;
            }
        }

        /// <summary>
        /// The database that is created if missing and then used for the user table; it is QUADANIX
        /// when unset.
        /// </summary>
        [Description("The Name of mySQL Database"), Browsable(true), Category("QUADANIX Database")]
        public string DatabaseName
        {
            get
            {
                String s = (String)ViewState["DatabaseName"];
                return ((s == null) ? "QUADANIX" : s);
            }
            set
            {
                ViewState["DatabaseName"] = value;
            }
        }

        /// <summary>
        /// The database account used in both connection strings; it is root when unset.
        /// </summary>
        [Description("The Name of Database User"), Browsable(true), Category("QUADANIX Database")]
        public string User
        {
            get
            {
                String s = (String)ViewState["User"];
                return ((s == null) ? "root" : s);
            }
            set
            {
                ViewState["User"] = value;
            }
        }

        /// <summary>
        /// The database password, empty when unset; it is inserted into both connection strings
        /// that Login_Click builds.
        /// </summary>
        [Description("The Password of Database User"), Browsable(true), Category("QUADANIX Database")]
        public string Password
        {
            get
            {
                String s = (String)ViewState["Password"];
                return ((s == null) ? string.Empty : s);
            }
            set
            {
                ViewState["Password"] = value;
            }
        }

        /// <summary>
        /// Asks the page to encrypt its view state, which here carries the database settings
        /// including Password. The request is made only when the control sits on a page.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (Page != null)
                Page.RegisterRequiresViewStateEncryption();
        }

        /// <summary>
        /// Read-only: nothing in this class stores the key, so the table is UserAccount unless view
        /// state holds an entry under TableName.
        /// </summary>
        [Description("The Table Name"), Browsable(true), Category("QUADANIX Database")]
        public string TableName
        {
            get
            {
                String s = (String)ViewState["TableName"];
                return ((s == null) ? "UserAccount" : s);
            }
        }


        /// <summary>
        /// Reading or writing the role also copies it into the drop-down's Text, which keeps the
        /// visible choice in step with the field.
        /// </summary>
        [Description("QUADANIX User Role")]
        [Editor(typeof(WebLoginListboxEditor), typeof(UITypeEditor))]
        [Category("QUADANIX Settings")]
        public string Role
        {
            get
            {
                UserRole.Text = this._Role;
                return this._Role;
            }
            set
            {                
                this._Role = value;
                UserRole.Text = this._Role;
            }
        }

        [Bindable(true)]
        [Localizable(true)]
        [Description("Top Label Text")]
        [Category("QUADANIX Settings")]
        public string Text
        {
            // Maps to the header label. EnsureChildControls runs first, so the "USER LOGIN"
            // default is written before a value set here, not after it.
            get
            {
                this.EnsureChildControls();
                return TopLabel.Text;
            }
            set
            {
                this.EnsureChildControls();
                TopLabel.Text = value;
            }
        }

        [Bindable(true)]
        [Localizable(true)]
        [Description("Top Label Back Ground Color")]
        [Category("QUADANIX Settings")]
        public Color LabelBGColor
        {
            // Child creation runs first and has already turned an unset color into LightBlue, so
            // this read normally returns that or a color set earlier.
            get
            {
                this.EnsureChildControls();
                if (TopLabel.BackColor == Color.Empty)
                {
                    TopLabel.BackColor = Color.Blue;
                }
                return TopLabel.BackColor;
            }
            set
            {
                this.EnsureChildControls();
                TopLabel.BackColor = value;
            }
        }

        [Bindable(true)]
        [Localizable(true)]
        [Description("The Page that will direct to if login's right")]
        [Category("QUADANIX Settings")]
        public string RedirectPage
        {
            // Stored under the ProtectedPage view-state key and empty when unset; Login_Click
            // redirects here after a match.
            get
            {
                String s = (String)ViewState["ProtectedPage"];
                return ((s == null) ? string.Empty : s);
            }
            set
            {
                ViewState["ProtectedPage"] = value;
            }
        }

        //.......................................................
        //........Control creation/rendering handling...
        //.......................................................
        protected override void CreateChildControls() // CHILD CONTROLS ALLOCATION
        {
            //**********************************
            if (TopLabel.Text == string.Empty)
                TopLabel.Text = "USER LOGIN";
            // The header is always made red and bold, whatever was set before; only its text and
            // background keep values set by the caller.
            TopLabel.ForeColor = Color.Red;
            if (TopLabel.BackColor == Color.Empty)
            {
                TopLabel.BackColor = Color.LightBlue;
            }
            TopLabel.Font.Bold = true;
            Controls.Add(TopLabel);
            //**********************************
            Controls.Add(this.UserName);
            //**********************************
            UserRole.Items.Add("Admin");
            UserRole.Items.Add("Operator");
            // Admin and Operator are the only choices, and they are the values the role check in
            // Login_Click compares against.
            Controls.Add(this.UserRole);
            //**********************************
            this.UserCode.TextMode = TextBoxMode.Password;
            // Password mode masks the code in the browser and does not write its value back into
            // the page.
            Controls.Add(this.UserCode);
            //**********************************
            Controls.Add(StatusLabel);
            //**********************************
            if (Login.Text == string.Empty)
                Login.Text = "Login";
            Controls.Add(Login);
            //**********************************
            TopLabel.Width = Unit.Percentage(100);
            // Applied again here because a Role set before the items existed had nothing to
            // select; the list now holds both names.
            UserRole.Text = this._Role;
            // Copies the name box's width as it is at this point, which is Unit.Empty unless it
            // was set earlier.
            UserRole.Width = UserName.Width;
            Login.Width = Unit.Percentage(100);
            //**********************************
            base.CreateChildControls();
        }
        //===========================================================================================
        public override void RenderControl(HtmlTextWriter writer)
        {
            // The children must exist before rendering. The writer attaches queued attributes to
            // the next tag it opens, so each AddAttribute call must come right before the tag it
            // belongs to.
            EnsureChildControls();
            writer.AddAttribute(HtmlTextWriterAttribute.Border, "1");
            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
            writer.RenderBeginTag(HtmlTextWriterTag.Table);

            //********Top Row.........
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            // The header cell spans both columns and centres the label.
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "center");
            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
            writer.AddAttribute(HtmlTextWriterAttribute.Colspan, "2");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            {
                TopLabel.RenderControl(writer);
            }
            writer.RenderEndTag();//td
            writer.RenderEndTag();//Tr              
            //********........

            writer.AddAttribute(HtmlTextWriterAttribute.Border, "1");
            //***********User Name.........
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            // This 40% width lands on the caption cell, because that is the next tag opened.
            writer.AddAttribute(HtmlTextWriterAttribute.Width, "40%");
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                {
                    writer.Write("User Name:");
                }
                writer.RenderEndTag();//td
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                // Added after the cell has opened, so the 100% width goes on the wrapping div.
                writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                // Border 0 is queued after the div opens, so it lands on the next tag written,
                // which is the one UserName renders.
                writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
                {
                    // Inline styles stretch the box across its cell, and box-sizing keeps its
                    // border and padding inside that width.
                    UserName.Style.Add("BorderStyle", "none");
                    UserName.Style.Add("box-sizing", "border-box");
                    UserName.Style.Add("Width", "100%");
                    UserName.RenderControl(writer);
                }
                writer.RenderEndTag();//div
                writer.RenderEndTag();//td
            writer.RenderEndTag();//Tr              
            //*******************
            //***********User Password.........
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                {
                    writer.Write("User Code:");
                }
                writer.RenderEndTag();//td
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
                {
                    // The code box gets the same full-width styling as the name box.
                    UserCode.Style.Add("BorderStyle", "none");
                    UserCode.Style.Add("box-sizing", "border-box");
                    UserCode.Style.Add("Width", "100%");
                    UserCode.RenderControl(writer);
                }
                writer.RenderEndTag();//div
                writer.RenderEndTag();//td
            writer.RenderEndTag();//Tr              
            //*******************
            //***********User Role.........
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                {
                    writer.Write("User Role:");
                }
                writer.RenderEndTag();//td
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                {
                    // The drop-down gets the same full-cell width but has no wrapping div.
                    UserRole.Style.Add("Width", "100%");
                    UserRole.RenderControl(writer);
                }
                writer.RenderEndTag();//td
            writer.RenderEndTag();//Tr              
            //***********************            

            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            // The status row and the button row each span both columns and are centred.
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "center");
            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
            writer.AddAttribute(HtmlTextWriterAttribute.Colspan, "2");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            {
                StatusLabel.RenderControl(writer);
            }
            writer.RenderEndTag();//td
            writer.RenderEndTag();//Tr              

            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "center");
            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
            writer.AddAttribute(HtmlTextWriterAttribute.Colspan, "2");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            {
                Login.RenderControl(writer);
            }
            writer.RenderEndTag();//td
            writer.RenderEndTag();//Tr              

            writer.RenderEndTag();//Table
        }

        public iLogin()
        {
            // Hooked when the form is built, so a postback click reaches Login_Click.
            Login.Click += new EventHandler(Login_Click);
        }
               
        private void Login_Click(object sender, EventArgs e)
        {
            
            try
            {
                // With the configured role Operator, any choice in the list may try to log in;
                // with Admin, only the Admin choice may. Any other case ends in "Wrong User Role"
                // without touching the database; for example, Role Admin with Operator picked in
                // the list.
                if (_Role == "Operator" || (_Role == "Admin" && UserRole.Text == "Admin"))
                {                                    
                    //---------------------------------------------------------
                    _conn.ConnectionString = "server=" + mySQLServerName + ";" + "user id=" + User + ";" + "password=" + Password + ";";
                    // This first connection names no database, so the database can be created
                    // before it is used.
                    _conn.Open();
                    _conn_str = "create database if not exists " + DatabaseName;
                    _adp.SelectCommand = new MySqlCommand(_conn_str, _conn);
                    _adp.SelectCommand.ExecuteNonQuery();
                    // Closed so the same object can be reopened with a connection string that
                    // names the database.
                    _conn.Close();
                    //---------------------------------------------------------
                    _conn.ConnectionString = "server=" + mySQLServerName + ";" + "user id=" + User + ";" + "password=" + Password + ";database=" + DatabaseName;
                    _conn.Open();
                    // Creates the user table, with required name, password and role columns, if it
                    // does not already exist.
                    _conn_str = "create table if not exists " + TableName + " (UserName VARCHAR(100) NOT NULl, Password VARCHAR(45) NOT NULl, Role VARCHAR(45) NOT NULl)";
                    _adp.SelectCommand = new MySqlCommand(_conn_str, _conn);
                    _adp.SelectCommand.ExecuteNonQuery();
                    //---------------------------------------------------------
                    DataSet DS = new DataSet();
                    // A fresh adapter replaces the old one, and its query looks for the built-in
                    // Admin account row.
                    _adp = new MySqlDataAdapter("SELECT * from " + TableName + " where UserName = 'lab_admin' and Password = '<admin-password>' and Role = 'Admin'", _conn);
                    _adp.Fill(DS, TableName);
                    // When that row is missing it is inserted, so the first permitted click
                    // against an empty table seeds one Admin account.
                    if (DS.Tables[TableName].Rows.Count == 0)
                    {
                        _conn_str = "INSERT INTO " + TableName + " VALUES ( 'lab_admin', '<admin-password>', 'Admin')";
                        _adp.SelectCommand = new MySqlCommand(_conn_str, _conn);
                        _adp.SelectCommand.ExecuteNonQuery();
                    }
                    //--------------------------------------------------------- 
                    DS = new DataSet();
                    // The typed name, the typed code and the selected role go in as parameters, so
                    // a match needs all three columns to be equal.
                    _adp = new MySqlDataAdapter("SELECT * from " + TableName + " where UserName = @UserName and Password = @Password and Role = @Role", _conn);
                    _adp.SelectCommand.Parameters.AddWithValue("@UserName", UserName.Text);
                    _adp.SelectCommand.Parameters.AddWithValue("@Password", UserCode.Text);
                    _adp.SelectCommand.Parameters.AddWithValue("@Role", this.UserRole.Text);
                    _adp.Fill(DS, TableName);
                    // The connection is closed before the result is checked, so no connection is
                    // left open when the redirect below runs.
                    _conn.Close();
                    
                    // Any matching row counts as success, so duplicate rows in the table still
                    // give a match.
                    if (DS.Tables[TableName].Rows.Count > 0)
                    {
                        UserName.Text = "";
                        UserCode.Text = "";
                        StatusLabel.Text = "";
                        // The chosen role is stored in session under Role, the key iLogout reads
                        // for its caption and clears on logout.
                        this.Page.Session["Role"] = this.UserRole.Text;
                        this.Page.Response.Redirect(RedirectPage);
                    }
                    else
                    {
                        // Both inputs are cleared on failure, so the user must retype the name and
                        // code; the role choice stays as it was.
                        UserName.Text = "";
                        UserCode.Text = "";
                        StatusLabel.Text = "Wrong User, Passcode or User Role";
                    }
                    //---------------------------------------------------------
                }
                else
                {
                    UserName.Text = "";
                    UserCode.Text = "";
                    StatusLabel.Text = "Wrong User Role";
                }
            }
            catch
            {
                // Any exception, such as an unreachable server or a rejected database account,
                // closes the connection and leaves the status text unchanged.
                _conn.Close();

            }            
        }
    }    

    /// <summary>
    /// A design-time drop-down for Role that offers the two role names. Clicking an item closes the
    /// drop-down, and GetEditedValue returns the selected text.
    /// </summary>
    public class WebLoginListboxEditor : PropertyEditorBase
    {
        private System.Windows.Forms.ListBox myListBox;

        protected override System.Windows.Forms.Control GetEditControl(string PropertyName, object CurrentValue)
        {
            myListBox = new System.Windows.Forms.ListBox();
            myListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            myListBox.Items.Clear();
            myListBox.Items.Add("Admin");
            myListBox.Items.Add("Operator");
            // FindString matches by prefix, ignoring case, so a current role that no item starts
            // with selects nothing.
            myListBox.SelectedIndex = myListBox.FindString((string)CurrentValue);
            myListBox.Height = myListBox.PreferredHeight;

            myListBox.Click += myListBox_Click; 
            return (myListBox);
        }

        protected override object GetEditedValue(System.Windows.Forms.Control EditControl, string PropertyName, object OldValue)
        {
            return (myListBox.Text);
        }

        private void myListBox_Click(object sender, System.EventArgs e)
        {
            CloseDropDownWindow();
        }
    }
}
