/*
 * Drives the pack-explorer services one after another on fresh temporary folders built with the
 * Packs helpers. ArchiveScannerService turns a folder of .zip and .rar packs into SvgAsset
 * records, and those records feed the other services. MetadataService saves and reloads them as an
 * index and writes the synonyms file that SearchService loads. CacheService names thumbnail files
 * from an asset's pack and entry, ThumbnailService renders into that cache, and
 * SvgExtractionService copies an entry out to a MySVG folder. Synonyms must be ensured before they
 * are loaded, and thumbnails and extraction need the ArchivePath and EntryPath that a scan fills
 * in.
 */
using System.Text.Json;
using SkiaSharp;
using SvgAssetExplorer.Models;
using SvgAssetExplorer.Services;
using Xunit;
using static SvgAssetExplorer.Tests.Packs;

namespace SvgAssetExplorer.Tests;

/// <summary>
/// The services as MainWindowViewModel joins them: scan the pack folder, index, search, thumbnails, extraction.
/// </summary>
public class SvgAssetExplorerTests
{
    [Fact]
    public async Task ScanListsTheSvgEntriesOfEveryZipAndRarPackInTheFolder()
    {
        var folder = NewFolder("SvgPacks");
        // This pack mixes a folder entry, a nested icon, an upper-case .SVG extension and a text
        // file. Only the two icons are expected back, so folder and non-SVG entries are skipped
        // and the extension test ignores case.
        Write(Path.Combine(folder, "material_svg_pack.zip"),
            ("icons/", ""), ("icons/ui/arrow-left.svg", IconSvg("red")), ("Pump.SVG", IconSvg("blue")), ("readme.txt", "not an icon"));
        // Packs stores rar names with backslashes, yet EntryPath comes back as tools/valve.svg, so
        // rar paths are reported with forward slashes.
        Write(Path.Combine(folder, "flat-svg.rar"), ("tank.svg", IconSvg("green")), ("tools/valve.svg", IconSvg("green")));
        // An unreadable pack adds one entry to LastErrors and does not stop the other packs from
        // being listed.
        File.WriteAllText(Path.Combine(folder, "broken.zip"), "not a zip");
        File.WriteAllText(Path.Combine(folder, "notes.txt"), "");
        // Neither a pack in another folder nor one in a subfolder of the scanned folder appears in
        // the result, so only the folder's own files are read.
        Write(Path.Combine(NewFolder(), "elsewhere.zip"), ("gauge.svg", IconSvg("red")));
        Directory.CreateDirectory(Path.Combine(folder, "old"));
        Write(Path.Combine(folder, "old", "old.zip"), ("old.svg", IconSvg("red")));

        var scanner = new ArchiveScannerService();
        var assets = await scanner.ScanAsync(folder);

        // Category is the pack name without "svg": material_svg_pack gives "material pack" and
        // flat-svg gives "flat". The flat pack's icons are listed first.
        Assert.Equal(
            [
                "flat|flat-svg.rar|tank.svg|tank.svg",
                "flat|flat-svg.rar|valve.svg|tools/valve.svg",
                "material pack|material_svg_pack.zip|arrow-left.svg|icons/ui/arrow-left.svg",
                "material pack|material_svg_pack.zip|Pump.SVG|Pump.SVG"
            ],
            assets.Select(asset => $"{asset.Category}|{asset.ArchiveName}|{asset.FileName}|{asset.EntryPath}"));
        Assert.All(assets, asset => Assert.Equal(Path.Combine(folder, asset.ArchiveName), asset.ArchivePath));
        // Keywords run as name words, then category words, then folder words. For arrow-left.svg
        // that is arrow and left, then material and pack, then icons and ui.
        Assert.Equal(["arrow", "left", "material", "pack", "icons", "ui"], assets[2].Keywords);
        Assert.Equal(["valve", "flat", "tools"], assets[1].Keywords);
        Assert.StartsWith("broken.zip: ", Assert.Single(scanner.LastErrors));
    }

    [Fact]
    public async Task ScanOfAMissingFolderReportsItAndFindsNothing()
    {
        var scanner = new ArchiveScannerService();
        // The SvgPacks folder is never created.
        var folder = Path.Combine(NewFolder(), "SvgPacks");

        Assert.Empty(await scanner.ScanAsync(folder));
        Assert.Equal(["Archive folder was not found: " + folder], scanner.LastErrors);
    }

    static readonly SvgAsset[] Icons =
    [
        Asset("pump.svg", "Industry", "pump", "industry"),
        Asset("pump_valve.svg", "Industry", "valve", "industry"),
        Asset("water-pump.svg", "Industry", "water", "pump", "industry"),
        Asset("motor.svg", "Industry", "motor", "industry"),
        Asset("tank.svg", "Storage", "tank", "storage")
    ];

    // With the synonyms written on first start ("pump": motor, water, flow, valve): name exact 100, prefix 80,
    // contains 60, keyword 40, each synonym found 20; ties by name; no term (or only one-letter ones) lists all.
    [Theory]
    [InlineData("pump", "All", "pump,water-pump,pump_valve,motor")]
    [InlineData("Water-Pump", "Industry", "water-pump,pump,pump_valve,motor")]
    [InlineData("pump", "Storage", "")]
    [InlineData("", "Industry", "motor,pump,pump_valve,water-pump")]
    [InlineData("p", "all", "motor,pump,pump_valve,water-pump,tank")]
    public async Task SearchScoresNamesKeywordsAndSynonymsWithinTheCategory(string query, string category, string expected)
    {
        // A fresh root has no synonyms file, so EnsureSynonymsAsync writes the default one, which
        // LoadSynonymsAsync then reads.
        var metadata = new MetadataService(NewFolder());
        await metadata.EnsureSynonymsAsync();
        var search = new SearchService();
        await search.LoadSynonymsAsync(metadata.SynonymsPath);

        // By the weights above, "pump" in All scores pump 100 + 40, water-pump 60 + 40 + 20 for
        // its water synonym, pump_valve 80 + 20 and motor 20. That gives 140, 120, 100 and 20;
        // tank matches nothing and is left out. The lower-case "all" of the last case still covers
        // every category.
        Assert.Equal(expected, string.Join(",", search.Search(Icons, query, category).Select(asset => asset.DisplayName)));
    }

    [Fact]
    public async Task SynonymsFileIsWrittenOnceAndItsEditsAreSearched()
    {
        var metadata = new MetadataService(NewFolder());
        await metadata.EnsureSynonymsAsync();
        Assert.Contains("\"danger\"", File.ReadAllText(metadata.SynonymsPath));

        File.WriteAllText(metadata.SynonymsPath, "{\"engine\": [\"motor\"]}");
        // The file now exists, so this second call leaves the edit in place. The search below
        // finds motor through "engine" only because of that edit.
        await metadata.EnsureSynonymsAsync();
        var search = new SearchService();
        await search.LoadSynonymsAsync(metadata.SynonymsPath);

        Assert.Equal(["motor"], search.Search(Icons, "engine", "All").Select(asset => asset.DisplayName));
        // With "pump" gone from the file, motor drops out, since it matched only through the
        // default synonyms.
        Assert.Equal("pump,water-pump,pump_valve", string.Join(",", search.Search(Icons, "pump", "All").Select(asset => asset.DisplayName)));
    }

    [Fact]
    public async Task IndexSavedAfterAScanLoadsBackWithEveryField()
    {
        var root = NewFolder();
        var folder = NewFolder("SvgPacks");
        Write(Path.Combine(folder, "icons.zip"), ("ui/pump.svg", IconSvg("red")), ("tank.svg", IconSvg("red")));
        var assets = await new ArchiveScannerService().ScanAsync(folder);
        // A thumbnail path is set on one asset so that the round trip covers that field too.
        assets[0].ThumbnailPath = Path.Combine(root, "Cache", "Thumbnails", "pump.png");

        await new MetadataService(root).SaveIndexAsync(assets);
        var loaded = await new MetadataService(root).LoadIndexAsync();

        Assert.True(File.Exists(Path.Combine(root, "Data", "index.json")));
        // Comparing the serialized forms checks every serialized property of every asset at once,
        // in order.
        Assert.Equal(JsonSerializer.Serialize(assets), JsonSerializer.Serialize(loaded));
    }

    [Fact]
    public async Task IndexThatIsMissingOrNullLoadsEmpty()
    {
        var metadata = new MetadataService(NewFolder());
        Assert.Empty(await metadata.LoadIndexAsync());

        // A file holding JSON null must load as an empty list rather than null.
        File.WriteAllText(metadata.IndexPath, "null");
        Assert.Empty(await metadata.LoadIndexAsync());
    }

    [Fact]
    public void ThumbnailCacheKeyFollowsArchiveEntryAndArchiveTime()
    {
        var root = NewFolder();
        var cache = new CacheService(root);
        var pack = Write(Path.Combine(NewFolder(), "icons.zip"), ("a.svg", IconSvg("red")), ("b.svg", IconSvg("red")));
        var asset = new SvgAsset { ArchivePath = pack, EntryPath = "a.svg" };

        var path = cache.GetThumbnailPath(asset);

        Assert.Equal(Path.Combine(root, "Cache", "Thumbnails"), Path.GetDirectoryName(path));
        // The file name is a 64-digit lower-case hex key plus .png.
        Assert.Matches("^[0-9a-f]{64}\\.png$", Path.GetFileName(path));
        Assert.Equal(path, cache.GetThumbnailPath(new SvgAsset { ArchivePath = pack, EntryPath = "a.svg" }));
        Assert.NotEqual(path, cache.GetThumbnailPath(new SvgAsset { ArchivePath = pack, EntryPath = "b.svg" }));
        // Moving the pack's write time one minute later changes the key, so a replaced pack does
        // not reuse an old thumbnail.
        File.SetLastWriteTimeUtc(pack, File.GetLastWriteTimeUtc(pack).AddMinutes(1));
        Assert.NotEqual(path, cache.GetThumbnailPath(asset));
    }

    [Theory]
    [InlineData("icons.zip")]
    [InlineData("icons.rar")]
    public async Task ThumbnailIsRenderedFromThePackEntryIntoTheCache(string packName)
    {
        var root = NewFolder();
        var folder = NewFolder("SvgPacks");
        // The test runs once with a zip and once with a rar; in both, the icon sits in a subfolder
        // of the pack.
        Write(Path.Combine(folder, packName), ("ui/box.svg", IconSvg("#ff0000")));
        var asset = (await new ArchiveScannerService().ScanAsync(folder)).Single();
        var cache = new CacheService(root);

        await new ThumbnailService(cache).EnsureThumbnailAsync(asset, 128);

        // Rendering stores the cache path on the asset as well as writing the PNG.
        Assert.Equal(cache.GetThumbnailPath(asset), asset.ThumbnailPath);
        Assert.True(cache.HasThumbnail(asset));
        using var bitmap = SKBitmap.Decode(asset.ThumbnailPath);
        Assert.Equal((128, 128), (bitmap.Width, bitmap.Height));
        // 24 x 12 inside a 10-pixel margin: scaled by 4.5 to 108 x 54 at (10, 37).
        Assert.Equal(SKColors.Red, bitmap.GetPixel(64, 64));
        // The fit scale is the smaller of 108 / 24 and 108 / 12, which is 4.5, and the 54-pixel
        // height is centred at 10 + (108 - 54) / 2 = 37. Pixel (12, 40) lies just inside the
        // rectangle's corner, (64, 30) lies above its top edge and (5, 64) lies in the left
        // margin.
        Assert.Equal(SKColors.Red, bitmap.GetPixel(12, 40));
        Assert.Equal(0, bitmap.GetPixel(64, 30).Alpha);
        Assert.Equal(0, bitmap.GetPixel(5, 64).Alpha);
    }

    // A thumbnail path saved in the index whose PNG is gone, or whose pack was replaced since, is rendered again on
    // the next start (LoadAsync asks HasThumbnail for each asset, then renders those left without a path).
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public async Task StaleThumbnailPathOfTheIndexIsRenderedAgain(bool replacePack)
    {
        var root = NewFolder();
        var folder = NewFolder("SvgPacks");
        var pack = Write(Path.Combine(folder, "icons.zip"), ("box.svg", IconSvg("#ff0000")));
        var cache = new CacheService(root);
        var metadata = new MetadataService(root);
        var thumbnails = new ThumbnailService(cache);
        var asset = (await new ArchiveScannerService().ScanAsync(folder)).Single();
        await thumbnails.EnsureThumbnailAsync(asset);
        await metadata.SaveIndexAsync([asset]);

        if (replacePack)
        {
            Write(pack, ("box.svg", IconSvg("#0000ff")));
            // The later write time gives the pack a new cache key, so the thumbnail path saved in
            // the index no longer matches it.
            File.SetLastWriteTimeUtc(pack, File.GetLastWriteTimeUtc(pack).AddMinutes(1));
        }
        else
        {
            File.Delete(asset.ThumbnailPath);
        }

        var loaded = (await metadata.LoadIndexAsync()).Single();
        // In both cases the stored thumbnail no longer fits the asset, and by this point its path
        // reads as empty, which is what leaves it to be rendered again.
        Assert.False(cache.HasThumbnail(loaded));
        Assert.Equal("", loaded.ThumbnailPath);

        await thumbnails.EnsureThumbnailAsync(loaded);
        using var bitmap = SKBitmap.Decode(loaded.ThumbnailPath);
        // The new render shows the replacement icon's blue, or the unchanged red when only the PNG
        // was deleted.
        Assert.Equal(replacePack ? SKColors.Blue : SKColors.Red, bitmap.GetPixel(64, 64));
    }

    // MySVG goes beside a recognised pack folder, else into the pack's own folder; a name taken gets _1, _2, ...
    [Theory]
    [InlineData("SvgPacks", "icons.zip", "MySVG")]
    [InlineData("Library SVG", "icons.rar", "MySVG")]
    [InlineData("downloads", "icons.zip", "downloads/MySVG")]
    public async Task UseExtractsTheIconIntoMySvgUnderAUniqueName(string packFolder, string packName, string output)
    {
        var root = NewFolder();
        var folder = Path.Combine(root, packFolder);
        // SvgPacks and Library SVG are the recognised names here, so their MySVG lands in root.
        // Downloads is not, so its MySVG lands inside downloads.
        Directory.CreateDirectory(folder);
        Write(Path.Combine(folder, packName), ("ui/pump.svg", IconSvg("#ff0000")), ("tank.svg", IconSvg("#0000ff")));
        var asset = (await new ArchiveScannerService().ScanAsync(folder)).First(item => item.FileName == "pump.svg");
        var extraction = new SvgExtractionService();

        var first = await extraction.ExtractToMySvgAsync(asset);
        var second = await extraction.ExtractToMySvgAsync(asset);

        Assert.Equal(Path.Combine(root, output, "pump.svg"), first);
        // The first name is free; the second call finds pump.svg taken and adds _1 before the
        // extension.
        Assert.Equal(Path.Combine(root, output, "pump_1.svg"), second);
        Assert.Equal(IconSvg("#ff0000"), File.ReadAllText(first));
        // Both copies hold the entry's text unchanged.
        Assert.Equal(IconSvg("#ff0000"), File.ReadAllText(second));
    }

    [Fact]
    public async Task UseOfAnIconWhosePackOrEntryIsGoneFails()
    {
        var folder = NewFolder();
        var pack = Write(Path.Combine(folder, "icons.zip"), ("pump.svg", IconSvg("red")));
        var extraction = new SvgExtractionService();

        // The entry is stored as pump.svg, so asking for Pump.svg finds no entry and raises
        // InvalidOperationException; entry lookup keeps case. A missing pack raises
        // FileNotFoundException instead.
        await Assert.ThrowsAsync<InvalidOperationException>(() =>
            extraction.ExtractToMySvgAsync(new SvgAsset { FileName = "Pump.svg", ArchivePath = pack, EntryPath = "Pump.svg" }));
        await Assert.ThrowsAsync<FileNotFoundException>(() =>
            extraction.ExtractToMySvgAsync(new SvgAsset { FileName = "pump.svg", ArchivePath = Path.Combine(folder, "gone.zip"), EntryPath = "pump.svg" }));
    }
}
