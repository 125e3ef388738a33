/*
 * Holds the main window's state: it loads the asset list from the saved index or a fresh archive
 * scan, lists categories with counts, and shows the assets matching the chosen category and search
 * text. allAssets is the full list, and ApplyFilters rebuilds VisibleAssets from it. A search-text
 * change waits for a short timer, while a category change filters at once. IsBusy and
 * SelectedAsset decide whether the extract and copy commands can run. Each LoadAsync starts a
 * background pass that renders missing thumbnails and saves the index again, cancelling the
 * previous pass first.
 */
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SvgAssetExplorer.Models;
using SvgAssetExplorer.Services;

namespace SvgAssetExplorer.ViewModels;

public partial class MainWindowViewModel : ObservableObject
{
    private readonly ArchiveScannerService archiveScannerService = new();
    private readonly CacheService cacheService = new(AppContext.BaseDirectory);
    private readonly MetadataService metadataService = new(AppContext.BaseDirectory);
    private readonly SearchService searchService = new();
    private readonly SvgClipboardService svgClipboardService = new();
    private readonly SvgExtractionService svgExtractionService = new();
    private readonly ThumbnailService thumbnailService;
    /// <summary>
    /// Delays filtering until typing pauses for 180 ms.
    /// </summary>
    private readonly System.Windows.Threading.DispatcherTimer searchTimer;
    private readonly List<SvgAsset> allAssets = [];
    /// <summary>
    /// Replaced on each LoadAsync so only the newest thumbnail pass keeps running.
    /// </summary>
    private CancellationTokenSource? thumbnailCts;

    [ObservableProperty]
    private CategoryFilter? selectedCategory;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(UseSelectedSvgCommand), nameof(CopySelectedSvgCommand))]
    private SvgAsset? selectedAsset;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(UseSelectedSvgCommand), nameof(CopySelectedSvgCommand))]
    private bool isBusy;

    [ObservableProperty]
    private string searchText = string.Empty;

    [ObservableProperty]
    private string statusText = "Ready";

    public MainWindowViewModel()
    {
        thumbnailService = new ThumbnailService(cacheService);
        // A DispatcherTimer ticks on the UI thread, so ApplyFilters can change VisibleAssets
        // directly.
        searchTimer = new System.Windows.Threading.DispatcherTimer
        {
            Interval = TimeSpan.FromMilliseconds(180)
        };
        searchTimer.Tick += (_, _) =>
        {
            // Stopping first makes each pause in typing run the filter only once.
            searchTimer.Stop();
            ApplyFilters();
        };
    }

    public ObservableCollection<SvgAsset> VisibleAssets { get; } = [];

    public ObservableCollection<CategoryFilter> Categories { get; } = [];

    [RelayCommand]
    private async Task RefreshAsync()
    {
        await LoadAsync(forceRescan: true);
    }

    [RelayCommand]
    private static void OpenUrl(string url)
    {
        if (string.IsNullOrWhiteSpace(url))
        {
            return;
        }

        // Shell execute hands the URL to the system's default handler; a blank value is ignored.
        Process.Start(new ProcessStartInfo
        {
            FileName = url,
            UseShellExecute = true
        });
    }

    [RelayCommand(CanExecute = nameof(CanUseSelectedSvg))]
    private async Task UseSelectedSvgAsync()
    {
        // Execute can run without CanExecute being checked, so the null test is repeated here.
        if (SelectedAsset is null)
        {
            return;
        }

        try
        {
            // Setting IsBusy disables both commands while the work runs; finally re-enables them
            // even after a failure.
            IsBusy = true;
            StatusText = $"Extracting {SelectedAsset.FileName}...";
            var outputPath = await svgExtractionService.ExtractToMySvgAsync(SelectedAsset);
            StatusText = $"Extracted to {outputPath}";
            OpenExtractedFileFolder(outputPath);
        }
        catch (Exception ex)
        {
            // Failures are shown in the status line instead of being thrown.
            StatusText = $"Extract failed: {ex.Message}";
        }
        finally
        {
            IsBusy = false;
        }
    }

    private bool CanUseSelectedSvg()
    {
        return SelectedAsset is not null && !IsBusy;
    }

    [RelayCommand(CanExecute = nameof(CanCopySelectedSvg))]
    private async Task CopySelectedSvgAsync()
    {
        if (SelectedAsset is null)
        {
            return;
        }

        try
        {
            IsBusy = true;
            StatusText = $"Copying {SelectedAsset.FileName} to clipboard...";
            await svgClipboardService.CopySvgAsync(SelectedAsset);
            StatusText = $"Copied {SelectedAsset.FileName} to clipboard";
        }
        catch (Exception ex)
        {
            StatusText = $"Copy failed: {ex.Message}";
        }
        finally
        {
            IsBusy = false;
        }
    }

    private bool CanCopySelectedSvg()
    {
        return SelectedAsset is not null && !IsBusy;
    }

    /// <summary>
    /// Every change restarts the timer, so typing "arrow" quickly produces one search after the
    /// last key.
    /// </summary>
    partial void OnSearchTextChanged(string value)
    {
        searchTimer.Stop();
        searchTimer.Start();
    }

    partial void OnSelectedCategoryChanged(CategoryFilter? value)
    {
        ApplyFilters();
    }

    private static void OpenExtractedFileFolder(string outputPath)
    {
        if (!File.Exists(outputPath))
        {
            return;
        }

        // The "/select," argument opens Explorer with the file highlighted; the quotes keep paths
        // with spaces intact.
        Process.Start(new ProcessStartInfo
        {
            FileName = "explorer.exe",
            Arguments = $"/select,\"{outputPath}\"",
            UseShellExecute = true
        });
    }

    /// <summary>
    /// Synonyms are prepared and loaded before any search runs. The saved index is used unless a
    /// rescan is forced, it is empty, or any of its archives is gone.
    /// </summary>
    public async Task LoadAsync(bool forceRescan = false)
    {
        IsBusy = true;
        StatusText = "Loading SVG asset index...";
        await metadataService.EnsureSynonymsAsync();
        await searchService.LoadSynonymsAsync(metadataService.SynonymsPath);

        var assets = forceRescan ? [] : (await metadataService.LoadIndexAsync()).ToList();
        // A single missing archive causes a rescan of the whole folder and an overwrite of the
        // index.
        if (assets.Count == 0 || assets.Any(asset => !File.Exists(asset.ArchivePath)))
        {
            StatusText = "Scanning archives...";
            var archiveFolder = ResolveArchiveFolder();
            var scanned = await archiveScannerService.ScanAsync(archiveFolder);
            assets = scanned.ToList();
            await metadataService.SaveIndexAsync(assets);
        }

        allAssets.Clear();
        allAssets.AddRange(assets);
        // HasThumbnail is called for its side effect: it sets ThumbnailPath on assets whose cached
        // PNG exists and clears it on the rest, so the background pass below renders only those.
        foreach (var asset in allAssets)
        {
            cacheService.HasThumbnail(asset);
        }

        BuildCategories();
        ApplyFilters();
        IsBusy = false;

        // Discarding the task lets loading finish while thumbnails render; earlier passes stop at
        // their next cancellation check.
        thumbnailCts?.Cancel();
        thumbnailCts = new CancellationTokenSource();
        _ = GenerateMissingThumbnailsAsync(thumbnailCts.Token);
    }

    private string ResolveArchiveFolder()
    {
        // The working directory is searched first, then the program folder. If neither search
        // succeeds, the working directory itself is scanned.
        string[] startingPoints =
        [
            Directory.GetCurrentDirectory(),
            AppContext.BaseDirectory
        ];

        foreach (var startingPoint in startingPoints)
        {
            var found = FindAssetFolder(startingPoint);
            if (found is not null)
            {
                return found;
            }
        }

        return Directory.GetCurrentDirectory();
    }

    /// <summary>
    /// Walks from startFolder up to the root, checking three folder names in a fixed order at each
    /// level. The nearest level wins, so from /work/app/bin a /work/app/SvgPacks is returned before
    /// /work/Library SVG.
    /// </summary>
    private static string? FindAssetFolder(string startFolder)
    {
        var directory = new DirectoryInfo(startFolder);

        while (directory is not null)
        {
            var preferred = Path.Combine(directory.FullName, "Library SVG");
            if (Directory.Exists(preferred))
            {
                return preferred;
            }

            var legacyTypo = Path.Combine(directory.FullName, "Libary SVG");
            if (Directory.Exists(legacyTypo))
            {
                return legacyTypo;
            }

            var generic = Path.Combine(directory.FullName, "SvgPacks");
            if (Directory.Exists(generic))
            {
                return generic;
            }

            directory = directory.Parent;
        }

        return null;
    }

    private void BuildCategories()
    {
        Categories.Clear();
        // "All" always comes first with the total count. GroupBy uses default string equality, so
        // categories differing only in case get separate entries.
        Categories.Add(new CategoryFilter("All", allAssets.Count));

        foreach (var group in allAssets.GroupBy(asset => asset.Category).OrderBy(group => group.Key))
        {
            Categories.Add(new CategoryFilter(group.Key, group.Count()));
        }

        // Each load resets the filter to the first entry, "All".
        SelectedCategory = Categories.FirstOrDefault();
    }

    private void ApplyFilters()
    {
        var category = SelectedCategory?.Name;
        var searchResult = searchService.Search(allAssets, SearchText, category);

        VisibleAssets.Clear();
        foreach (var asset in searchResult)
        {
            VisibleAssets.Add(asset);
        }

        StatusText = $"{VisibleAssets.Count:n0} of {allAssets.Count:n0} SVG assets shown";

        // An existing selection is kept even if the filter hides it; the first visible asset is
        // used only when nothing is selected.
        SelectedAsset ??= VisibleAssets.FirstOrDefault();
    }

    private async Task GenerateMissingThumbnailsAsync(CancellationToken cancellationToken)
    {
        // Works from a snapshot of the assets that LoadAsync left without a ThumbnailPath.
        var missing = allAssets.Where(asset => string.IsNullOrWhiteSpace(asset.ThumbnailPath)).ToList();
        var completed = 0;

        foreach (var asset in missing)
        {
            // A cancelled pass returns here, which also skips saving the index.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            try
            {
                await thumbnailService.EnsureThumbnailAsync(asset, 128, cancellationToken);
                // The status updates at every 25th success, such as 25 and 50. Failed assets are
                // counted too, so the totals cover every attempted asset.
                if (++completed % 25 == 0)
                {
                    StatusText = $"Generated {completed:n0} of {missing.Count:n0} missing thumbnails";
                }
            }
            catch
            {
                // A failing asset is skipped so one bad SVG does not end the pass.
                completed++;
            }
        }

        if (missing.Count > 0)
        {
            // The index is saved only when something was missing, so an unchanged list is not
            // rewritten.
            await metadataService.SaveIndexAsync(allAssets, cancellationToken);
        }

        // Restores the count message after the progress updates.
        StatusText = $"{VisibleAssets.Count:n0} of {allAssets.Count:n0} SVG assets shown";
    }
}
