// Stand-in for AjaxControlToolkit's ToolkitScriptManager: the toolkit's ScriptManager, which the pages put first in
// their form. The toolkit's own version only combines the toolkit's scripts; the ScriptManager's work (partial
// rendering for the update panels, the script resources) is all that the pages use.
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class ToolkitScriptManager : ScriptManager
    {
    }
}
