/*
 * A web label that shows the health of one tag as a color: Do_Update paints it LimeGreen when the
 * driver reports the status "Good" and Red for any other status. The tag name is kept in view
 * state. With no driver set, the color is left as it is.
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
    //*******************************************************************************
    [ToolboxData("<{0}:iStatus runat=server></{0}:iStatus>")]
    public class iStatus : Label, IWebTool, IDisposable
    {
        /// <summary>
        /// Assigned from code; Do_Update does nothing while it is null.
        /// </summary>
        [Browsable(false)]
        public IDriverWeb Driver { get; set; }

        /// <summary>
        /// Stored in view state across postbacks. An unset name reads as an empty string and is
        /// still passed to the driver.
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
        public iStatus()
        {
            try
            {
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
        public void Do_Update()
        {
            //remember // not set the text here.
            if (Driver != null)
            {
                // The comparison is exact and case-sensitive, so "good" or "Good " would show Red.
                // The tag's value is never consulted, only its status.
                if (Driver.GetTagStatus(WebTagName) == "Good")
                {
                    this.BackColor = Color.LimeGreen;
                }
                else
                {
                    this.BackColor = Color.Red;
                }
            }
        }        
    }
}
