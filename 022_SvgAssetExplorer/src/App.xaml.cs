using System.Windows;

namespace SvgAssetExplorer;

public partial class App : Application
{
}
