/*
 * Describes one SVG inside an archive: ArchivePath and EntryPath locate it, FileName yields the
 * display name without extension, and ThumbnailPath is observable so bindings refresh once a
 * thumbnail is written.
 */
using System.IO;
using CommunityToolkit.Mvvm.ComponentModel;

namespace SvgAssetExplorer.Models;

public partial class SvgAsset : ObservableObject
{
    [ObservableProperty]
    private string thumbnailPath = string.Empty;

    public string FileName { get; set; } = string.Empty;

    public string DisplayName => Path.GetFileNameWithoutExtension(FileName);

    public string ArchiveName { get; set; } = string.Empty;

    public string ArchivePath { get; set; } = string.Empty;

    public string EntryPath { get; set; } = string.Empty;

    public string Category { get; set; } = string.Empty;

    public List<string> Keywords { get; set; } = [];
}
