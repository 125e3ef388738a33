/*
 * Holds one category name with a changeable asset count and a label; the name "All" with a count
 * of 12 reads "All Assets (12)".
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace SvgAssetExplorer.Models;

public partial class CategoryFilter : ObservableObject
{
    [ObservableProperty]
    private int count;

    public CategoryFilter(string name, int count)
    {
        Name = name;
        Count = count;
    }

    public string Name { get; }

    public string DisplayName => Name == "All" ? $"All Assets ({Count})" : $"{Name} ({Count})";
}
