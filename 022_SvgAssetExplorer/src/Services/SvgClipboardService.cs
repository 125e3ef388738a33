/*
 * Copies an asset's SVG to the clipboard in several forms at once. The SVG text is read from its
 * archive entry on a worker thread and written to a temporary file. It is then offered as Unicode
 * and ANSI text, as raw UTF-8 bytes under SVG and plain-text MIME formats, and as a file drop
 * pointing at the temporary file.
 */
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Windows;
using SharpCompress.Archives;
using SharpCompress.Readers;
using SvgAssetExplorer.Models;

namespace SvgAssetExplorer.Services;

public sealed class SvgClipboardService
{
    public async Task CopySvgAsync(SvgAsset asset, CancellationToken cancellationToken = default)
    {
        var svgText = await ReadSvgTextAsync(asset, cancellationToken);
        var bytes = Encoding.UTF8.GetBytes(svgText);
        var tempFilePath = WriteTemporarySvgFile(asset, svgText);

        var dataObject = new DataObject();
        dataObject.SetText(svgText, TextDataFormat.UnicodeText);
        dataObject.SetText(svgText, TextDataFormat.Text);
        // Each format gets its own MemoryStream over the same bytes, so reading one format does
        // not move the position of another.
        dataObject.SetData("image/svg+xml", new MemoryStream(bytes), false);
        dataObject.SetData("image/x-inkscape-svg", new MemoryStream(bytes), false);
        dataObject.SetData("text/plain;charset=utf-8", new MemoryStream(bytes), false);
        dataObject.SetFileDropList(new StringCollection { tempFilePath });

        // Passing true keeps the data on the clipboard after the application exits.
        Clipboard.SetDataObject(dataObject, true);
    }

    private static string WriteTemporarySvgFile(SvgAsset asset, string svgText)
    {
        // A later copy with the same file name overwrites the earlier temporary file.
        var directory = Path.Combine(Path.GetTempPath(), "QUADANIX Search SVG Lib", "Clipboard");
        Directory.CreateDirectory(directory);
        var safeName = SanitizeFileName(asset.FileName);
        var path = Path.Combine(directory, safeName);
        // UTF8Encoding(false) writes no byte-order mark.
        File.WriteAllText(path, svgText, new UTF8Encoding(false));
        return path;
    }

    private static Task<string> ReadSvgTextAsync(SvgAsset asset, CancellationToken cancellationToken)
    {
        return Task.Run(() =>
        {
            cancellationToken.ThrowIfCancellationRequested();
            if (string.IsNullOrWhiteSpace(asset.ArchivePath) || !File.Exists(asset.ArchivePath))
            {
                throw new FileNotFoundException("Archive file was not found.", asset.ArchivePath);
            }

            using var archive = ArchiveFactory.OpenArchive(asset.ArchivePath, new ReaderOptions());
            var entry = archive.Entries.FirstOrDefault(item => !item.IsDirectory && string.Equals(item.Key, asset.EntryPath, StringComparison.Ordinal));
            if (entry is null)
            {
                throw new InvalidOperationException("SVG entry was not found in archive: " + asset.EntryPath);
            }

            using var entryStream = entry.OpenEntryStream();
            // A byte-order mark in the entry, if present, overrides the UTF-8 default.
            using var reader = new StreamReader(entryStream, Encoding.UTF8, true);
            return reader.ReadToEnd();
        }, cancellationToken);
    }

    private static string SanitizeFileName(string fileName)
    {
        var invalidChars = Path.GetInvalidFileNameChars();
        var safeName = new string(fileName.Select(ch => invalidChars.Contains(ch) ? '_' : ch).ToArray());
        // A name that is blank after invalid characters are replaced with underscores falls back
        // to asset.svg.
        return string.IsNullOrWhiteSpace(safeName) ? "asset.svg" : safeName;
    }
}
