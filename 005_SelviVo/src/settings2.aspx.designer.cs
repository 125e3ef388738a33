namespace SelviVo
{
    public partial class settings2
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;

        protected global::AjaxControlToolkit.ToolkitScriptManager ToolkitScriptManager2;

        protected global::System.Web.UI.WebControls.Image Image42;

        protected global::System.Web.UI.WebControls.Button Button2;

        protected global::System.Web.UI.WebControls.Button Button3;

        protected global::System.Web.UI.WebControls.Button Button4;

        protected global::QUADANIX.iWebTools.iUpdatePanel iUpdatePanel1;

        protected global::QUADANIX.iWebTools.iInput iInput33;

        protected global::QUADANIX.iWebTools.iUpdatePanel iUpdatePanel14;

        protected global::QUADANIX.iWebTools.iInput iInput34;

        protected global::QUADANIX.iWebTools.iUpdatePanel iUpdatePanel15;

        protected global::QUADANIX.iWebTools.iInput iInput1;

        protected global::QUADANIX.iWebTools.iUpdatePanel iUpdatePanel16;

        protected global::QUADANIX.iWebTools.iInput iInput2;

        protected global::QUADANIX.iWebTools.iUpdatePanel iUpdatePanel19;

        protected global::QUADANIX.iWebTools.iInput iInput5;

        protected global::QUADANIX.iWebTools.iUpdatePanel iUpdatePanel22;

        protected global::QUADANIX.iWebTools.iInput iInput8;
    }
}
