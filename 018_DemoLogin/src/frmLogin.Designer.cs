using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace Demo.Login
{
    public class frmLogin : Form
    {
        private static DataTable UserArray = new DataTable();
        private static MySQL_Method MysqlCMD = new MySQL_Method();
        private Panel pnlHeader;
        private Label lblNavigate;
        private Label lblTittle;

        #region User variable
        private Label lblUserName;
        private Label lblPassword;
        private Label lblRole;
        private TextBox txtUserName;
        private TextBox txtPassword;
        private ComboBox cbxRoles;
        private Button btnLogin;
        private Button btnCancel;
        Setting1s frset = new Setting1s();
        #endregion

        private System.ComponentModel.IContainer components = null;

        public frmLogin()
        {
            InitializeComponent();
            this.Load += new EventHandler(FrmLogin_Load);
            this.btnLogin.Click += new EventHandler(BtnLogin_Click);
            this.btnCancel.Click += new EventHandler(BtnCancel_Click);
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void BtnLogin_Click(object sender, EventArgs e)
        {
            string userName = txtUserName.Text.Trim();
            string password = txtPassword.Text.Trim();
            string role = cbxRoles.Text.Trim();

            if ((String.IsNullOrEmpty(password) == false) && (String.IsNullOrEmpty(userName) == false) && (String.IsNullOrEmpty(role) == false))
            {
                if (MysqlCMD.ketnoi_server() == "Good")
                {
                    UserArray = MysqlCMD.select_all_where("useraccount", "Username ='" + MySqlHelper.EscapeString(userName) + "' && Role = '" + MySqlHelper.EscapeString(role) + "' && Password = '" + MySqlHelper.EscapeString(password) + "' ");
                    if (UserArray != null && UserArray.Rows.Count != 0)
                    {
                        if ((password == UserArray.Rows[0][1].ToString()) && (role == UserArray.Rows[0][2].ToString()))
                        {
                            this.DialogResult = DialogResult.OK;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Incorrect Username/Password !", "QUADANIX", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        private void FrmLogin_Load(object sender, EventArgs e)
        {
            cbxRoles.Items.Add("Admin");
            cbxRoles.Items.Add("Operator");
            cbxRoles.Text = cbxRoles.Items[0].ToString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnlHeader = new Panel();
            this.lblNavigate = new Label();
            this.lblTittle = new Label();
            this.lblUserName = new Label();
            this.lblPassword = new Label();
            this.lblRole = new Label();
            this.txtUserName = new TextBox();
            this.txtPassword = new TextBox();
            this.cbxRoles = new ComboBox();
            this.btnLogin = new Button();
            this.btnCancel = new Button();
            this.pnlHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = SystemColors.Control;
            this.pnlHeader.Controls.Add(this.lblNavigate);
            this.pnlHeader.Controls.Add(this.lblTittle);
            this.pnlHeader.Dock = DockStyle.Top;
            this.pnlHeader.Location = new Point(0, 0);
            this.pnlHeader.Margin = new Padding(4);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new Size(329, 33);
            this.pnlHeader.TabIndex = 9;
            // 
            // lblNavigate
            // 
            this.lblNavigate.AutoSize = true;
            this.lblNavigate.Font = new Font("Verdana", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblNavigate.ForeColor = Color.Red;
            this.lblNavigate.ImeMode = ImeMode.NoControl;
            this.lblNavigate.Location = new Point(163, 8);
            this.lblNavigate.Margin = new Padding(4, 0, 4, 0);
            this.lblNavigate.Name = "lblNavigate";
            this.lblNavigate.Size = new Size(47, 16);
            this.lblNavigate.TabIndex = 5;
            this.lblNavigate.Text = "Login";
            // 
            // lblTittle
            // 
            this.lblTittle.AutoSize = true;
            this.lblTittle.Font = new Font("Verdana", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTittle.ForeColor = Color.FromArgb(0, 86, 179);
            this.lblTittle.ImeMode = ImeMode.NoControl;
            this.lblTittle.Location = new Point(13, 8);
            this.lblTittle.Margin = new Padding(4, 0, 4, 0);
            this.lblTittle.Name = "lblTittle";
            this.lblTittle.Size = new Size(151, 16);
            this.lblTittle.TabIndex = 2;
            this.lblTittle.Text = "QUADANIX SYSTEM - ";
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblUserName.ForeColor = Color.Black;
            this.lblUserName.Location = new Point(13, 52);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new Size(77, 16);
            this.lblUserName.TabIndex = 10;
            this.lblUserName.Text = "User name";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblPassword.ForeColor = Color.Black;
            this.lblPassword.Location = new Point(13, 81);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new Size(70, 16);
            this.lblPassword.TabIndex = 11;
            this.lblPassword.Text = "Password";
            // 
            // lblRole
            // 
            this.lblRole.AutoSize = true;
            this.lblRole.Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblRole.ForeColor = Color.Black;
            this.lblRole.Location = new Point(13, 111);
            this.lblRole.Name = "lblRole";
            this.lblRole.Size = new Size(35, 16);
            this.lblRole.TabIndex = 12;
            this.lblRole.Text = "Role";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new Point(100, 49);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new Size(213, 23);
            this.txtUserName.TabIndex = 13;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new Point(100, 78);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '●';
            this.txtPassword.Size = new Size(213, 23);
            this.txtPassword.TabIndex = 14;
            // 
            // cbxRoles
            // 
            this.cbxRoles.FormattingEnabled = true;
            this.cbxRoles.Location = new Point(100, 107);
            this.cbxRoles.Name = "cbxRoles";
            this.cbxRoles.Size = new Size(213, 24);
            this.cbxRoles.TabIndex = 16;
            // 
            // btnLogin
            // 
            this.btnLogin.BackColor = SystemColors.Control;
            this.btnLogin.FlatAppearance.BorderSize = 0;
            this.btnLogin.FlatStyle = FlatStyle.Popup;
            this.btnLogin.Location = new Point(100, 137);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new Size(100, 25);
            this.btnLogin.TabIndex = 17;
            this.btnLogin.Text = "Login";
            this.btnLogin.UseVisualStyleBackColor = false;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = SystemColors.Control;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = FlatStyle.Popup;
            this.btnCancel.Location = new Point(213, 137);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(100, 25);
            this.btnCancel.TabIndex = 18;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // frmLogin
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLight;
            this.ClientSize = new Size(329, 178);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.cbxRoles);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.lblRole);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.pnlHeader);
            this.Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.None;
            this.Margin = new Padding(4);
            this.Name = "frmLogin";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "frmLogin";
            this.TopMost = true;
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
