// Stand-in for the maker's symbol library QUADANIX.iSymbolFactoryTools (the symbol and cutaway controls of an HMI
// screen). 019's Form1 only declares fields of these types and uses none of their members: empty controls.
using System.Windows.Forms;

namespace QUADANIX.iSymbolFactoryTools.SymbolFactory
{
    public class iSymbolFactory : Control
    {
    }
}

namespace QUADANIX.iSymbolFactoryTools.Cutaway
{
    public class iCutaway : Control
    {
    }
}
