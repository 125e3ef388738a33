/*
 * Renders an asset's SVG from its archive into a square PNG thumbnail at the path cacheService
 * gives, then records that path on the asset. The work is skipped when cacheService reports a
 * thumbnail already present. Decoding and rendering run on a worker thread.
 */
using System.IO;
using SharpCompress.Archives;
using SharpCompress.Readers;
using SvgAssetExplorer.Models;
using SkiaSharp;
using SSvg = Svg.Skia.SKSvg;

namespace SvgAssetExplorer.Services;

public sealed class ThumbnailService
{
    private readonly CacheService cacheService;

    public ThumbnailService(CacheService cacheService)
    {
        this.cacheService = cacheService;
    }

    public async Task EnsureThumbnailAsync(SvgAsset asset, int size = 128, CancellationToken cancellationToken = default)
    {
        if (cacheService.HasThumbnail(asset))
        {
            return;
        }

        var thumbnailPath = cacheService.GetThumbnailPath(asset);
        await Task.Run(() =>
        {
            cancellationToken.ThrowIfCancellationRequested();
            Directory.CreateDirectory(Path.GetDirectoryName(thumbnailPath)!);

            using var archive = ArchiveFactory.OpenArchive(asset.ArchivePath, new ReaderOptions());
            var entry = archive.Entries.FirstOrDefault(item => !item.IsDirectory && string.Equals(item.Key, asset.EntryPath, StringComparison.Ordinal));
            if (entry is null)
            {
                // A missing entry or unparsable SVG leaves no thumbnail and no error.
                return;
            }

            using var entryStream = entry.OpenEntryStream();
            var svg = new SSvg();
            svg.Load(entryStream);
            if (svg.Picture is null)
            {
                return;
            }

            var cullRect = svg.Picture.CullRect;
            // An empty or degenerate bounds rectangle is replaced by the full thumbnail square, so
            // the scale below never divides by zero.
            if (cullRect.Width <= 0 || cullRect.Height <= 0)
            {
                cullRect = new SKRect(0, 0, size, size);
            }

            using var surface = SKSurface.Create(new SKImageInfo(size, size, SKColorType.Bgra8888, SKAlphaType.Premul));
            var canvas = surface.Canvas;
            canvas.Clear(SKColors.Transparent);

            // Fits the picture inside a 10-pixel margin and centres it. At size 128, a 24x48
            // picture scales by min(108/24, 108/48) = 2.25, becomes 54x108 and is offset by 37 and
            // 10.
            var scale = Math.Min((size - 20) / cullRect.Width, (size - 20) / cullRect.Height);
            var offsetX = (size - cullRect.Width * scale) / 2;
            var offsetY = (size - cullRect.Height * scale) / 2;
            canvas.Translate(offsetX, offsetY);
            canvas.Scale(scale);
            // Shifting by the bounds origin puts the picture's top-left corner at the centred
            // offset.
            canvas.Translate(-cullRect.Left, -cullRect.Top);
            canvas.DrawPicture(svg.Picture);
            canvas.Flush();

            using var image = surface.Snapshot();
            using var encoded = image.Encode(SKEncodedImageFormat.Png, 92);
            using var output = File.Create(thumbnailPath);
            encoded.SaveTo(output);
            // Set only after the PNG is written, so the asset's path is never updated to a file
            // that was not created.
            asset.ThumbnailPath = thumbnailPath;
        }, cancellationToken);
    }
}
