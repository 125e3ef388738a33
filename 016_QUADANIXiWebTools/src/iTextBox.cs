/*
 * A TextBox whose Text is filled from a driver object, looking up a value by tag name when
 * Do_Update is called. The tag name is kept in ViewState, so it survives postbacks.
 */
using System.Web.UI;
using System.Diagnostics;
using QUADANIX.ToolExtensions.TagCollection;
using System.ComponentModel;
using System.Drawing.Design;
using System;
using System.Web;
using System.Web.UI.HtmlControls;

namespace QUADANIX.iWebTools
{
    [ToolboxData("<{0}:iTextBox runat=server></{0}:iTextBox>")]
    public class iTextBox : System.Web.UI.WebControls.TextBox, IWebTool, IDisposable
    {
        /// <summary>
        /// Hidden from the designer's property grid, so it must be assigned in code. Being a plain
        /// property, it is not kept across postbacks; until it is set, Do_Update does nothing.
        /// </summary>
        [Browsable(false)]
        public IDriverWeb Driver { get; set; }

        [Bindable(true)]
        [DefaultValue(""), Localizable(true), Category("QUADANIX Settings"), Editor(typeof(SmartTagEditor), typeof(UITypeEditor))]
        public string WebTagName
        {
            get
            {
                String s = (String)ViewState["WebTagName"];
                // An unset entry yields an empty string, so GetTagValue never receives null from
                // here.
                return((s == null) ? String.Empty : s);
            }
            set { ViewState["WebTagName"] = value; }
        }

        public iTextBox():base()
        {            
            try
            {
                if (Process.GetCurrentProcess().ProcessName == "devenv" ||
                Process.GetCurrentProcess().ProcessName == "VCSExpress" ||
                Process.GetCurrentProcess().ProcessName == "vbexpress" ||
                Process.GetCurrentProcess().ProcessName == "WDExpress") return; 
            }
            catch { }     
        }
       
        public void Do_Update()
        {
            // Replaces whatever Text the control held, including text the user typed.
            if (this.Driver != null) this.Text = Driver.GetTagValue(this.WebTagName);
        }
    }
}
