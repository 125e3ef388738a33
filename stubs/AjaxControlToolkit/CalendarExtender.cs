// Stand-in for AjaxControlToolkit's CalendarExtender: a date picker for the text box TargetControlID. Here it is the
// browser's own date picker beside the box; a pick writes the date into the box in Format (dd, MM, yyyy, HH, mm, ss).
using System.Web;
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class CalendarExtender : Control
    {
        public string TargetControlID { get; set; }

        public string Format { get; set; } = "dd/MM/yyyy";

        protected override void Render(HtmlTextWriter writer)
        {
            Control target = NamingContainer == null ? null : NamingContainer.FindControl(TargetControlID);
            if (target == null) return;
            string script = "var d=this.value.split('-');if(d.length==3)document.getElementById('" + target.ClientID + "').value='" +
                HttpUtility.JavaScriptStringEncode(Format) +
                "'.replace('yyyy',d[0]).replace('MM',d[1]).replace('dd',d[2]).replace('HH','00').replace('mm','00').replace('ss','00');";
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "date");
            writer.AddAttribute("onchange", script);
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }
    }
}
