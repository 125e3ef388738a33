namespace SelviVo
{
    public partial class settings
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;

        protected global::AjaxControlToolkit.ToolkitScriptManager ToolkitScriptManager2;

        protected global::System.Web.UI.WebControls.Image Image42;

        protected global::System.Web.UI.WebControls.Button Button2;

        protected global::System.Web.UI.WebControls.Button Button3;

        protected global::QUADANIX.iWebTools.iLogout iLogout2;

        protected global::QUADANIX.iWebTools.iUpdatePanel iUpdatePanel15;

        protected global::QUADANIX.iWebTools.iInput iInput1;

        protected global::QUADANIX.iWebTools.iUpdatePanel iUpdatePanel16;

        protected global::QUADANIX.iWebTools.iInput iInput2;

        protected global::QUADANIX.iWebTools.iUpdatePanel iUpdatePanel18;

        protected global::QUADANIX.iWebTools.iInput iInput19;

        protected global::QUADANIX.iWebTools.iUpdatePanel iUpdatePanel19;

        protected global::QUADANIX.iWebTools.iInput iInput26;

        protected global::QUADANIX.iWebTools.iUpdatePanel iUpdatePanel21;

        protected global::QUADANIX.iWebTools.iInput iInput21;

        protected global::QUADANIX.iWebTools.iUpdatePanel iUpdatePanel22;

        protected global::QUADANIX.iWebTools.iInput iInput27;

        protected global::QUADANIX.iWebTools.iUpdatePanel iUpdatePanel23;

        protected global::QUADANIX.iWebTools.iInput iInput20;

        protected global::QUADANIX.iWebTools.iUpdatePanel iUpdatePanel24;

        protected global::QUADANIX.iWebTools.iInput iInput28;

        protected global::QUADANIX.iWebTools.iUpdatePanel iUpdatePanel25;

        protected global::QUADANIX.iWebTools.iInput iInput22;

        protected global::QUADANIX.iWebTools.iUpdatePanel iUpdatePanel26;

        protected global::QUADANIX.iWebTools.iInput iInput29;

        protected global::QUADANIX.iWebTools.iUpdatePanel iUpdatePanel27;

        protected global::QUADANIX.iWebTools.iInput iInput25;

        protected global::QUADANIX.iWebTools.iUpdatePanel iUpdatePanel28;

        protected global::QUADANIX.iWebTools.iInput iInput30;

        protected global::QUADANIX.iWebTools.iUpdatePanel iUpdatePanel29;

        protected global::QUADANIX.iWebTools.iInput iInput24;

        protected global::QUADANIX.iWebTools.iUpdatePanel iUpdatePanel30;

        protected global::QUADANIX.iWebTools.iInput iInput31;

        protected global::QUADANIX.iWebTools.iUpdatePanel iUpdatePanel31;

        protected global::QUADANIX.iWebTools.iInput iInput23;

        protected global::QUADANIX.iWebTools.iUpdatePanel iUpdatePanel32;

        protected global::QUADANIX.iWebTools.iInput iInput32;
    }
}
