/*
 * Keeps the asset index and the synonym list as indented JSON files in a Data folder under the
 * given app root. The constructor creates that folder, so later loads and saves can open files
 * there directly. LoadIndexAsync and SaveIndexAsync read and overwrite index.json, and
 * EnsureSynonymsAsync seeds synonyms.json with defaults only when it is missing.
 */
using System.IO;
using System.Text.Json;
using SvgAssetExplorer.Models;

namespace SvgAssetExplorer.Services;

public sealed class MetadataService
{
    private readonly JsonSerializerOptions options = new()
    {
        WriteIndented = true,
        PropertyNameCaseInsensitive = true
    };

    public MetadataService(string appRoot)
    {
        DataRoot = Path.Combine(appRoot, "Data");
        IndexPath = Path.Combine(DataRoot, "index.json");
        SynonymsPath = Path.Combine(DataRoot, "synonyms.json");
        // Creating the folder here lets File.Create in the save methods succeed on a first run; an
        // existing folder is left as is.
        Directory.CreateDirectory(DataRoot);
    }

    public string DataRoot { get; }

    public string IndexPath { get; }

    public string SynonymsPath { get; }

    public async Task<IReadOnlyList<SvgAsset>> LoadIndexAsync(CancellationToken cancellationToken = default)
    {
        // A missing index yields an empty list, as on a first run before anything has been saved.
        if (!File.Exists(IndexPath))
        {
            return Array.Empty<SvgAsset>();
        }

        await using var stream = File.OpenRead(IndexPath);
        var assets = await JsonSerializer.DeserializeAsync<List<SvgAsset>>(stream, options, cancellationToken);
        // A file holding JSON null deserializes to null, which becomes an empty list here.
        return assets ?? new List<SvgAsset>();
    }

    public async Task SaveIndexAsync(IEnumerable<SvgAsset> assets, CancellationToken cancellationToken = default)
    {
        await using var stream = File.Create(IndexPath);
        await JsonSerializer.SerializeAsync(stream, assets, options, cancellationToken);
    }

    public async Task EnsureSynonymsAsync(CancellationToken cancellationToken = default)
    {
        // An existing file is never overwritten, so edits to it persist across runs.
        if (File.Exists(SynonymsPath))
        {
            return;
        }

        var defaults = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            ["danger"] = ["warning", "alert", "error", "fire", "alarm", "hazard"],
            ["factory"] = ["industrial", "machine", "plant", "production"],
            ["pump"] = ["motor", "water", "flow", "valve"],
            ["user"] = ["person", "account", "member", "operator"],
            ["camera"] = ["vision", "sensor", "inspection"],
            ["tank"] = ["vessel", "storage", "container"],
            ["switch"] = ["toggle", "button", "control"],
            ["gauge"] = ["meter", "indicator", "needle", "dial"]
        };

        await using var stream = File.Create(SynonymsPath);
        await JsonSerializer.SerializeAsync(stream, defaults, options, cancellationToken);
    }
}
