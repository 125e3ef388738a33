/*
 * A web button bound to one tag through a driver. Each click flips the tag between "0" and "1",
 * and Do_Update shows the tag's current value as the button text and colors the button to match.
 * The tag name lives in view state, and the driver is set from code rather than in the designer.
 * While the driver is null, clicks and updates do nothing.
 */
using QUADANIX.ToolExtensions.TagCollection;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
//**
using System.Diagnostics;
using System.Drawing;
using System.Data.OleDb;
using System.Xml.Serialization;
using MySql.Data.MySqlClient;

namespace QUADANIX.iWebTools
{
    //**********************************************************************************
    [ToolboxData("<{0}:iButton runat=server></{0}:iButton>")]
    public class iButton : Button, IWebTool, IDisposable
    {
        //*******************************MY PROPERTIES**************************************
        [Browsable(false)]
        public IDriverWeb Driver { get; set; }

        /// <summary>
        /// The tag name is kept in view state so it survives postbacks; a missing entry reads as an
        /// empty string.
        /// </summary>
        [Bindable(true)]
        [DefaultValue("")]
        [Localizable(true)]
        [Category("QUADANIX Settings")]
        [Editor(typeof(SmartTagEditor), typeof(UITypeEditor))]
        public string WebTagName
        {
            get
            {
                String s = (String)ViewState["WebTagName"];
                return ((s == null) ? string.Empty : s);
            }
            set
            {
                ViewState["WebTagName"] = value;
            }
        }
        
        //===========================================================================================
        public iButton()
        {
            try
            {
                // The handler is subscribed at construction so it is in place before the page
                // raises postback events.
                this.Click += new EventHandler(iButton_Click);
                if (System.Diagnostics.Process.GetCurrentProcess().ProcessName == "devenv" || System.Diagnostics.Process.GetCurrentProcess().ProcessName == "VCSExpress" || System.Diagnostics.Process.GetCurrentProcess().ProcessName == "vbexpress" || (System.Diagnostics.Process.GetCurrentProcess().ProcessName == "WDExpress"))
                {
                    return;
                }
            }
            catch { }
        }
        //===========================================================================================
        //===========================================================================================
        //===========================================================================================
        private void iButton_Click(object sender, EventArgs e)
        {
            if (Driver != null)
            {
                // Only an exact "0" counts as off. A value of "0" writes "1", and anything else,
                // including "1" or an empty string, writes "0".
                if (Driver.GetTagValue(WebTagName) == "0")
                    Driver.WriteTag(WebTagName, "1");
                else
                    Driver.WriteTag(WebTagName, "0");
            }
        }
        //===========================================================================================
        public void Do_Update()
        {
            if (Driver != null)
            {
                // The text shows the raw tag value. Only "0" gives the plain button-face color;
                // any other value, such as "1" or "5", gives LimeGreen.
                this.Text = Driver.GetTagValue(WebTagName);
                if (this.Text == "0")
                    this.BackColor = Color.FromKnownColor(KnownColor.ButtonFace);
                else
                    this.BackColor = Color.FromKnownColor(KnownColor.LimeGreen);
            }
        }        
    }
}
