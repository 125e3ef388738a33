/*
 * An UpdatePanel that adds a Timer to its own content and makes the timer's Tick its only declared
 * async trigger, so the panel refreshes every UpdateRate milliseconds. On each load it walks its
 * content controls recursively and calls Do_Update on the matching ones, which refreshes their
 * values from their drivers.
 */
using System.Web.UI;
using System;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;
using QUADANIX.ToolExtensions.TagCollection;

namespace QUADANIX.iWebTools
{
   [ToolboxData("<{0}:iUpdatePanel runat=server></{0}:iUpdatePanel>")]
   public class iUpdatePanel : UpdatePanel
    {
       private Timer Timer = new Timer();

       public iUpdatePanel()
       {
           this.UpdateMode = UpdatePanelUpdateMode.Conditional;           
       }

       [Bindable(true)]
       [DefaultValue(1000)]
       [Localizable(true)]
       [Category("QUADANIX Settings")]
       public int UpdateRate
       {
           // Falls back to 1000 ms when unset, matching the DefaultValue attribute.
           get { if (ViewState["UpdateRate"] != null) return (int)ViewState["UpdateRate"]; return 1000; }
           set { ViewState["UpdateRate"] = value; }
       }

       protected override void OnLoad(EventArgs e)
       {           
           // The trigger below finds the timer by this ID; with a null panel ID it becomes
           // "_Timer".
           Timer.ID = this.ID + "_Timer";
           var x = ContentTemplateContainer;
           x.Controls.Add(Timer);
           UpdateMode = UpdatePanelUpdateMode.Conditional;
           // Drops any triggers declared in markup, leaving the timer as the only explicit
           // trigger.
           Triggers.Clear();
           Triggers.Add(new AsyncPostBackTrigger() { ControlID = Timer.ID, EventName = "Tick" });
           this.ChildrenAsTriggers = true;
           Timer.Interval = UpdateRate;
           RenderMode = UpdatePanelRenderMode.Block;
           base.OnLoad(e);
           // Runs after base.OnLoad on every load, including the async postbacks raised by Tick.
           Update_Duty(ContentTemplateContainer.Controls);
       }

       

       private void Update_Duty(ControlCollection controlCollection)
       {
           foreach (Control control in controlCollection)
           {
               // Matching is by full type name, so a control in this namespace that doesn't
               // implement IWebTool, such as a nested iUpdatePanel, fails the cast. The empty
               // catch discards that failure and the walk goes on.
               if (control.GetType().ToString().Contains("QUADANIX.iWebTools"))
               {
                   try { ((IWebTool)control).Do_Update(); }
                   catch { }
               }
               if (control.HasControls()) Update_Duty(control.Controls);
           }
       }

    }

}
