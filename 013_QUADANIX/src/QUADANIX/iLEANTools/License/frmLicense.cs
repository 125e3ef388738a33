/*
 * Modal window in which the user types a serial key to activate the product. Confirm passes the
 * key to LicenseHelper, which checks it online and stores it on success. The window closes only
 * when that succeeds and otherwise stays open for another try. Skip closes it without storing
 * anything, and the link label opens the address held in WEBSITE.
 */
using System.ComponentModel;
using System.Windows.Forms;
using iGaugeDevExpress.License;

namespace QUADANIX.iLEANTools.License
{
    public class frmLicense : Form
    {
        private const string WEBSITE = "http://www.vendor.example";
        private readonly string product;
        private readonly string computerID;
        private Label lblTitleProduct;
        private Label lblWebsite;
        private Label lblTitleLicense;
        private Button btnSkip;
        private Button btnComfirm;
        private TextBox txtSerialKey;
        private GroupBox grpLicense;
        private Label lblLink;
        private IContainer components = null;

        public frmLicense(string product, string computerID)
        {
            // InitializeComponent has to run first because it creates the controls whose Click
            // events are wired below.
            InitializeComponent();
            this.product = product;
            this.computerID = computerID;

            // Register events
            btnComfirm.Click += BtnComfirm_Click;
            btnSkip.Click += BtnSkip_Click;
            lblLink.Click += LblLink_Click;
        }

        /// <summary>
        /// Comfirm to check serial key is valid
        /// </summary>
        private void BtnComfirm_Click(object sender, System.EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtSerialKey.Text))
            {
                MessageBox.Show("Please enter serial key to active license!", product, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // The text is passed exactly as typed, without trimming; only an empty or
                // whitespace-only entry is rejected beforehand.
                LicenseCode licenseCode = LicenseHelper.CheckLicenseAndCreateFileLic
                    (new LicenseParametter { SerialKey = txtSerialKey.Text, Product = product, ComputerID = computerID });
                if (licenseCode == LicenseCode.OK)
                {
                    MessageBox.Show($"Active license successfully.", product, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Close();
                }
                else
                {
                    MessageBox.Show($"Active license fail.", product, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Skip and use sortware without license
        /// </summary>
        private void BtnSkip_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Open link website to get license
        /// </summary>
        private void LblLink_Click(object sender, System.EventArgs e)
        {
            // Hands the address to the shell so that the system's default handler opens it.
            System.Diagnostics.Process.Start(WEBSITE);
        }

        /// <summary>
        /// Clean resource after closed
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls; the form has a fixed size, opens centred and stays
        /// above other windows.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitleProduct = new System.Windows.Forms.Label();
            this.lblWebsite = new System.Windows.Forms.Label();
            this.lblTitleLicense = new System.Windows.Forms.Label();
            this.btnSkip = new System.Windows.Forms.Button();
            this.btnComfirm = new System.Windows.Forms.Button();
            this.txtSerialKey = new System.Windows.Forms.TextBox();
            this.grpLicense = new System.Windows.Forms.GroupBox();
            this.lblLink = new System.Windows.Forms.Label();
            this.grpLicense.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitleProduct
            // 
            this.lblTitleProduct.AutoSize = true;
            this.lblTitleProduct.Location = new System.Drawing.Point(128, 37);
            this.lblTitleProduct.Name = "lblTitleProduct";
            this.lblTitleProduct.Size = new System.Drawing.Size(203, 15);
            this.lblTitleProduct.TabIndex = 7;
            this.lblTitleProduct.Text = "iGaugeTools has not been licensed!";
            // 
            // lblWebsite
            // 
            this.lblWebsite.AutoSize = true;
            this.lblWebsite.Location = new System.Drawing.Point(253, 181);
            this.lblWebsite.Name = "lblWebsite";
            this.lblWebsite.Size = new System.Drawing.Size(54, 15);
            this.lblWebsite.TabIndex = 6;
            this.lblWebsite.Text = "Website:";
            // 
            // lblTitleLicense
            // 
            this.lblTitleLicense.AutoSize = true;
            this.lblTitleLicense.Location = new System.Drawing.Point(113, 58);
            this.lblTitleLicense.Name = "lblTitleLicense";
            this.lblTitleLicense.Size = new System.Drawing.Size(222, 15);
            this.lblTitleLicense.TabIndex = 4;
            this.lblTitleLicense.Text = "Please enter serial key to active license!";
            // 
            // btnSkip
            // 
            this.btnSkip.Location = new System.Drawing.Point(231, 123);
            this.btnSkip.Name = "btnSkip";
            this.btnSkip.Size = new System.Drawing.Size(89, 28);
            this.btnSkip.TabIndex = 3;
            this.btnSkip.Text = "Skip";
            this.btnSkip.UseVisualStyleBackColor = true;
            // 
            // btnComfirm
            // 
            this.btnComfirm.Location = new System.Drawing.Point(333, 123);
            this.btnComfirm.Name = "btnComfirm";
            this.btnComfirm.Size = new System.Drawing.Size(89, 28);
            this.btnComfirm.TabIndex = 2;
            this.btnComfirm.Text = "Comfirm";
            this.btnComfirm.UseVisualStyleBackColor = true;
            // 
            // txtSerialKey
            // 
            this.txtSerialKey.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSerialKey.ForeColor = System.Drawing.Color.Green;
            this.txtSerialKey.Location = new System.Drawing.Point(14, 87);
            this.txtSerialKey.Multiline = true;
            this.txtSerialKey.Name = "txtSerialKey";
            this.txtSerialKey.Size = new System.Drawing.Size(408, 23);
            this.txtSerialKey.TabIndex = 0;
            this.txtSerialKey.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // grpLicense
            // 
            this.grpLicense.Controls.Add(this.lblLink);
            this.grpLicense.Controls.Add(this.lblWebsite);
            this.grpLicense.Controls.Add(this.lblTitleProduct);
            this.grpLicense.Controls.Add(this.btnSkip);
            this.grpLicense.Controls.Add(this.btnComfirm);
            this.grpLicense.Controls.Add(this.txtSerialKey);
            this.grpLicense.Controls.Add(this.lblTitleLicense);
            this.grpLicense.Location = new System.Drawing.Point(14, 7);
            this.grpLicense.Name = "grpLicense";
            this.grpLicense.Size = new System.Drawing.Size(436, 211);
            this.grpLicense.TabIndex = 15;
            this.grpLicense.TabStop = false;
            // 
            // lblLink
            // 
            this.lblLink.AutoSize = true;
            this.lblLink.ForeColor = System.Drawing.Color.Blue;
            this.lblLink.Location = new System.Drawing.Point(316, 181);
            this.lblLink.Name = "lblLink";
            this.lblLink.Size = new System.Drawing.Size(106, 15);
            this.lblLink.TabIndex = 8;
            this.lblLink.Text = "http://www.vendor.example";
            // 
            // frmLicense
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 231);
            this.Controls.Add(this.grpLicense);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLicense";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "iGaugeTools License";
            this.TopMost = true;
            this.grpLicense.ResumeLayout(false);
            this.grpLicense.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
