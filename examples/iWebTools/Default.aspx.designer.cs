namespace QUADANIX.Examples
{
    public partial class Default
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::AjaxControlToolkit.ToolkitScriptManager ToolkitScriptManager1;

        protected global::QUADANIX.iWebTools.iLogin iLogin1;

        protected global::QUADANIX.iWebTools.iUpdatePanel iUpdatePanel1;

        protected global::QUADANIX.iWebTools.iButton iButton1;

        protected global::QUADANIX.iWebTools.iLight iLight1;

        protected global::QUADANIX.iWebTools.iTextBox iTextBox1;

        protected global::QUADANIX.iWebTools.iStatus iStatus1;

        protected global::QUADANIX.iWebTools.iUpdatePanel iUpdatePanel2;

        protected global::QUADANIX.iWebTools.iAlarmViewer iAlarmViewer1;

        protected global::QUADANIX.iWebTools.iACKAlarmViewer iACKAlarmViewer1;

        protected global::QUADANIX.iWebTools.iAlarmReporter iAlarmReporter1;

        protected global::QUADANIX.iWebTools.iHistoricalTrend iHistoricalTrend1;

        protected global::WebDataRepoter.iDataReporter iDataReporter1;
    }
}
