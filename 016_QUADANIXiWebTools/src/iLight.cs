/*
 * A web label used as an indicator lamp: Do_Update sets its background to OnColor or OffColor from
 * the status and value of one tag. Both colors are view-state properties with defaults, and the
 * tag name is kept in view state as well. Without a driver, Do_Update leaves the color unchanged.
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
    [ToolboxData("<{0}:iLight runat=server></{0}:iLight>")]
    public class iLight : Label, IWebTool, IDisposable
    {
        /// <summary>
        /// Set from code; while it is null the lamp keeps its current background.
        /// </summary>
        [Browsable(false)]
        public IDriverWeb Driver { get; set; }

        /// <summary>
        /// The tag name is kept in view state across postbacks; an unset name reads as an empty
        /// string.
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

        /// <summary>
        /// On the first read with no stored value, the default LimeGreen is written into view
        /// state. From then on it travels with the page just like an explicitly set color.
        /// </summary>
        [Bindable(true)]        
        [Localizable(true)]
        [Category("QUADANIX Settings")]
        public Color OnColor
        {
            get
            {
                Color myColor = new System.Drawing.Color();
                if (ViewState["OnColor"] == null)
                {
                    myColor = Color.LimeGreen;
                    ViewState["OnColor"] = myColor;
                }
                else
                    myColor = (Color)ViewState["OnColor"];
                return myColor;
            }
            set
            {
                ViewState["OnColor"] = value;
            }
        }

        /// <summary>
        /// Uses the same lazy default as OnColor, with Red as the fallback that gets stored on
        /// first read.
        /// </summary>
        [Bindable(true)]        
        [Localizable(true)]
        [Category("QUADANIX Settings")]
        public Color OffColor
        {
            get
            {
                Color myColor = new System.Drawing.Color();
                if (ViewState["OffColor"] == null)
                {
                    myColor = Color.Red;
                    ViewState["OffColor"] = myColor;
                }
                else
                    myColor = (Color)ViewState["OffColor"];
                return myColor;
            }
            set
            {
                ViewState["OffColor"] = value;
            }
        }
        //===========================================================================================
        public iLight()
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
        //===========================================================================================
        public void Do_Update()
        {
            //remember // not set the text here.
            if (Driver != null)
            {
                // Any status other than exactly "Good" forces OffColor, whatever the value. With a
                // good status, "0" means off and any other value, such as "1" or "2", means on.
                if (Driver.GetTagStatus(WebTagName) == "Good")
                {
                    if (Driver.GetTagValue(WebTagName) == "0")
                        this.BackColor = OffColor;
                    else
                        this.BackColor = OnColor;
                }
                else
                    this.BackColor = OffColor;
            }
        }        
    }
}
