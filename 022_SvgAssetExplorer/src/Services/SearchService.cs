/*
 * Filters and ranks assets against a free-text query. LoadSynonymsAsync replaces the synonym table
 * from a JSON file, and Score uses it. Search applies the category filter first and then tokenizes
 * the query. An empty query sorts the filtered assets by category and then name, while a non-empty
 * one keeps only assets scoring above zero, best first.
 */
using System.IO;
using System.Text.Json;
using SvgAssetExplorer.Models;

namespace SvgAssetExplorer.Services;

public sealed class SearchService
{
    private Dictionary<string, string[]> synonyms = new(StringComparer.OrdinalIgnoreCase);

    public async Task LoadSynonymsAsync(string path, CancellationToken cancellationToken = default)
    {
        if (!File.Exists(path))
        {
            synonyms = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
            return;
        }

        await using var stream = File.OpenRead(path);
        var loaded = await JsonSerializer.DeserializeAsync<Dictionary<string, string[]>>(stream, cancellationToken: cancellationToken);
        synonyms = loaded ?? new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
    }

    public IReadOnlyList<SvgAsset> Search(IEnumerable<SvgAsset> assets, string query, string category)
    {
        var filtered = assets;
        // A blank category or "All" in any casing means no category filter.
        if (!string.IsNullOrWhiteSpace(category) && !category.Equals("All", StringComparison.OrdinalIgnoreCase))
        {
            filtered = filtered.Where(asset => asset.Category.Equals(category, StringComparison.OrdinalIgnoreCase));
        }

        var terms = Tokenize(query).ToArray();
        // Queries made only of separators or one-character words also land here, since Tokenize
        // drops those.
        if (terms.Length == 0)
        {
            return filtered.OrderBy(asset => asset.Category, StringComparer.CurrentCultureIgnoreCase)
                .ThenBy(asset => asset.DisplayName, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        return filtered
            .Select(asset => new { Asset = asset, Score = Score(asset, terms) })
            .Where(result => result.Score > 0)
            .OrderByDescending(result => result.Score)
            .ThenBy(result => result.Asset.DisplayName, StringComparer.CurrentCultureIgnoreCase)
            .Select(result => result.Asset)
            .ToList();
    }

    /// <summary>
    /// Each term adds independently: 100 for an exact file-name stem, else 80 for a prefix, else 60
    /// for a substring, plus 40 for an equal keyword, plus 20 for each synonym of the term found in
    /// the stem or keywords. With the default synonyms, "pump" against pump_valve.svg with keyword
    /// "pump" gives 80 + 40 + 20 (valve) = 140.
    /// </summary>
    private int Score(SvgAsset asset, IReadOnlyCollection<string> terms)
    {
        var fileStem = Path.GetFileNameWithoutExtension(asset.FileName).ToLowerInvariant();
        var score = 0;

        foreach (var term in terms)
        {
            if (fileStem.Equals(term, StringComparison.OrdinalIgnoreCase))
            {
                score += 100;
            }
            else if (fileStem.StartsWith(term, StringComparison.OrdinalIgnoreCase))
            {
                score += 80;
            }
            else if (fileStem.Contains(term, StringComparison.OrdinalIgnoreCase))
            {
                score += 60;
            }

            if (asset.Keywords.Any(keyword => keyword.Equals(term, StringComparison.OrdinalIgnoreCase)))
            {
                score += 40;
            }

            if (synonyms.TryGetValue(term, out var related))
            {
                score += related.Count(synonym =>
                    fileStem.Contains(synonym, StringComparison.OrdinalIgnoreCase) ||
                    asset.Keywords.Contains(synonym, StringComparer.OrdinalIgnoreCase)) * 20;
            }
        }

        return score;
    }

    private static IEnumerable<string> Tokenize(string query)
    {
        // For example "Fire-Alarm.svg a" becomes fire, alarm and svg; the lone "a" is dropped and
        // duplicates are removed.
        return query
            .Split([' ', '_', '-', '.', '/', '\\'], StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Select(term => term.ToLowerInvariant())
            .Where(term => term.Length > 1)
            .Distinct(StringComparer.OrdinalIgnoreCase);
    }
}
