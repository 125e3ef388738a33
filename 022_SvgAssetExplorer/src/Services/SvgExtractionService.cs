/*
 * Copies one SVG entry out of its archive into a MySVG folder on a worker thread and returns the
 * new file's path. The folder sits beside the archive, or one level up when the archive is in a
 * recognised library folder. Existing files are never overwritten, because GetAvailablePath picks
 * the first free numbered name.
 */
using System.IO;
using SharpCompress.Archives;
using SharpCompress.Readers;
using SvgAssetExplorer.Models;

namespace SvgAssetExplorer.Services;

public sealed class SvgExtractionService
{
    public Task<string> ExtractToMySvgAsync(SvgAsset asset, CancellationToken cancellationToken = default)
    {
        return Task.Run(() =>
        {
            cancellationToken.ThrowIfCancellationRequested();

            if (string.IsNullOrWhiteSpace(asset.ArchivePath) || !File.Exists(asset.ArchivePath))
            {
                throw new FileNotFoundException("Archive file was not found.", asset.ArchivePath);
            }

            // An archive path with no directory part falls back to the application base directory.
            var archiveDirectory = Path.GetDirectoryName(asset.ArchivePath) ?? AppContext.BaseDirectory;
            var outputRoot = ResolveOutputRoot(archiveDirectory);
            Directory.CreateDirectory(outputRoot);

            using var archive = ArchiveFactory.OpenArchive(asset.ArchivePath, new ReaderOptions());
            // Entry keys are matched ordinally and case-sensitively against EntryPath, and the
            // first non-directory match wins.
            var entry = archive.Entries.FirstOrDefault(item => !item.IsDirectory && string.Equals(item.Key, asset.EntryPath, StringComparison.Ordinal));
            if (entry is null)
            {
                throw new InvalidOperationException("SVG entry was not found in archive: " + asset.EntryPath);
            }

            var targetPath = GetAvailablePath(outputRoot, SanitizeFileName(asset.FileName));
            using var entryStream = entry.OpenEntryStream();
            using var output = File.Create(targetPath);
            entryStream.CopyTo(output);
            return targetPath;
        }, cancellationToken);
    }

    private static string ResolveOutputRoot(string archiveDirectory)
    {
        var archiveFolderName = Path.GetFileName(archiveDirectory);
        var parentDirectory = Directory.GetParent(archiveDirectory);

        // For example an archive in Assets/SvgPacks extracts to Assets/MySVG, while one in
        // Assets/Other extracts to Assets/Other/MySVG; a folder at a filesystem root has no parent
        // and keeps the nested form.
        if (parentDirectory is not null &&
            (archiveFolderName.Equals("Library SVG", StringComparison.OrdinalIgnoreCase) ||
             archiveFolderName.Equals("Libary SVG", StringComparison.OrdinalIgnoreCase) ||
             archiveFolderName.Equals("SvgPacks", StringComparison.OrdinalIgnoreCase)))
        {
            return Path.Combine(parentDirectory.FullName, "MySVG");
        }

        return Path.Combine(archiveDirectory, "MySVG");
    }

    private static string GetAvailablePath(string outputRoot, string fileName)
    {
        var targetPath = Path.Combine(outputRoot, fileName);
        if (!File.Exists(targetPath))
        {
            return targetPath;
        }

        var stem = Path.GetFileNameWithoutExtension(fileName);
        var extension = Path.GetExtension(fileName);
        // With icon.svg taken, tries icon_1.svg, icon_2.svg and so on up to icon_9999.svg before
        // giving up.
        for (var index = 1; index < 10_000; index++)
        {
            targetPath = Path.Combine(outputRoot, $"{stem}_{index}{extension}");
            if (!File.Exists(targetPath))
            {
                return targetPath;
            }
        }

        throw new IOException("Could not create a unique file name for " + fileName + ".");
    }

    /// <summary>
    /// Replaces each invalid file-name character with an underscore, falling back to asset.svg if
    /// the result is blank.
    /// </summary>
    private static string SanitizeFileName(string fileName)
    {
        var invalidChars = Path.GetInvalidFileNameChars();
        var safeName = new string(fileName.Select(ch => invalidChars.Contains(ch) ? '_' : ch).ToArray());
        return string.IsNullOrWhiteSpace(safeName) ? "asset.svg" : safeName;
    }
}
