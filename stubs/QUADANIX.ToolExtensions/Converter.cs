// Stand-in for QUADANIX.ToolExtensions.Converter of the maker's helper library.
using System.ComponentModel;

namespace QUADANIX.ToolExtensions.Converter
{
    /// <summary>Shows a settings class as an expandable property in the property grid.</summary>
    public class ClassConverter<T> : ExpandableObjectConverter where T : class
    {
    }
}
