/*
 * Finds the .rar and .zip files directly inside one folder, opens each with SharpCompress and
 * turns every non-directory entry whose key ends in .svg into an SvgAsset. Each asset gets a
 * category built from the archive name and a keyword list. ScanAsync resets the error list, runs
 * the walk on a thread-pool task and passes one shared result list to ScanArchive for each
 * archive. A failing archive adds a message to LastErrors and the scan goes on; cancellation is
 * rethrown instead. LastErrors only describes the most recent call.
 */
using System.IO;
using SharpCompress.Archives;
using SharpCompress.Readers;
using SvgAssetExplorer.Models;

namespace SvgAssetExplorer.Services;

public sealed class ArchiveScannerService
{
    private static readonly string[] SupportedArchivePatterns = ["*.rar", "*.zip"];
    private readonly List<string> lastErrors = [];

    public IReadOnlyList<string> LastErrors => lastErrors;

    public async Task<IReadOnlyList<SvgAsset>> ScanAsync(string archiveFolder, CancellationToken cancellationToken = default)
    {
        lastErrors.Clear();

        // A missing folder gives an empty list and one error message rather than an exception.
        if (string.IsNullOrWhiteSpace(archiveFolder) || !Directory.Exists(archiveFolder))
        {
            lastErrors.Add($"Archive folder was not found: {archiveFolder}");
            return [];
        }

        return await Task.Run(() =>
        {
            var assets = new List<SvgAsset>();
            // Archives are scanned in file-name order, compared case-insensitively in the current
            // culture, and Distinct drops any path returned twice.
            var archives = SupportedArchivePatterns
                .SelectMany(pattern => Directory.EnumerateFiles(archiveFolder, pattern, SearchOption.TopDirectoryOnly))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .OrderBy(Path.GetFileName, StringComparer.CurrentCultureIgnoreCase);

            foreach (var archive in archives)
            {
                cancellationToken.ThrowIfCancellationRequested();
                ScanArchive(archive, assets, cancellationToken);
            }

            return assets
                .OrderBy(asset => asset.Category, StringComparer.CurrentCultureIgnoreCase)
                .ThenBy(asset => asset.DisplayName, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }, cancellationToken);
    }

    private void ScanArchive(string archivePath, ICollection<SvgAsset> assets, CancellationToken cancellationToken)
    {
        var archiveName = Path.GetFileName(archivePath);
        var category = BuildCategoryName(Path.GetFileNameWithoutExtension(archivePath));

        try
        {
            using var archive = ArchiveFactory.OpenArchive(archivePath, new ReaderOptions());

            foreach (var entry in archive.Entries.Where(entry => !entry.IsDirectory))
            {
                cancellationToken.ThrowIfCancellationRequested();

                var entryPath = entry.Key;
                if (!IsSvgEntry(entryPath))
                {
                    continue;
                }

                // The original key stays in EntryPath so the entry can be found again. The '/'
                // form is only used for names, so "icons\arrows\Left-Arrow.svg" gives FileName
                // "Left-Arrow.svg".
                var normalizedEntryPath = entryPath.Replace('\\', '/');
                var fileName = Path.GetFileName(normalizedEntryPath);

                assets.Add(new SvgAsset
                {
                    FileName = fileName,
                    ArchiveName = archiveName,
                    ArchivePath = archivePath,
                    EntryPath = entryPath,
                    Category = category,
                    Keywords = BuildKeywords(fileName, category, normalizedEntryPath)
                });
            }
        }
        catch (OperationCanceledException)
        {
            // Cancellation passes through untouched; only other failures become "name: message"
            // entries.
            throw;
        }
        catch (Exception ex)
        {
            lastErrors.Add($"{archiveName}: {ex.Message}");
        }
    }

    private static bool IsSvgEntry(string entryPath)
    {
        return !string.IsNullOrWhiteSpace(entryPath) &&
               entryPath.EndsWith(".svg", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The suffixes are removed wherever they occur, not only at the end. For example,
    /// "Flat_Icons-svg" becomes "Flat_Icons" and then "Flat Icons", and "my_svg_pack" becomes "my
    /// pack".
    /// </summary>
    private static string BuildCategoryName(string archiveName)
    {
        return archiveName
            .Replace("_svg", "", StringComparison.OrdinalIgnoreCase)
            .Replace("-svg", "", StringComparison.OrdinalIgnoreCase)
            .Replace("_", " ")
            .Trim();
    }

    /// <summary>
    /// For "Left-Arrow.svg" in category "Flat Icons" at "icons/arrows/Left-Arrow.svg", the tokens
    /// are left, arrow, flat, icons, arrows. The duplicate "icons" and any one-character token are
    /// dropped. An entry at the archive root adds no folder tokens.
    /// </summary>
    private static List<string> BuildKeywords(string fileName, string category, string entryPath)
    {
        return $"{Path.GetFileNameWithoutExtension(fileName)} {category} {Path.GetDirectoryName(entryPath)}"
            .Split([' ', '_', '-', '.', '/', '\\', '(', ')', '[', ']'], StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Select(token => token.ToLowerInvariant())
            .Where(token => token.Length > 1)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();
    }
}
