namespace SelviVo
{
    public partial class baocao_ID1
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::AjaxControlToolkit.ToolkitScriptManager ToolkitScriptManager1;

        protected global::System.Web.UI.WebControls.Image Image1;

        protected global::System.Web.UI.WebControls.Button Button2;

        protected global::System.Web.UI.WebControls.Button Button1;

        protected global::QUADANIX.iWebTools.iLogout iLogout1;

        protected global::System.Web.UI.WebControls.DropDownList DropDownList2;

        protected global::System.Web.UI.WebControls.TextBox TextBox2;

        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;

        protected global::System.Web.UI.WebControls.TextBox TextBox1;

        protected global::System.Web.UI.WebControls.ImageButton ImageButton3;

        protected global::System.Web.UI.WebControls.Button Button19;

        protected global::System.Web.UI.WebControls.Button Button80;

        protected global::System.Web.UI.WebControls.Calendar Calendar1;

        protected global::System.Web.UI.WebControls.Calendar Calendar2;

        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
