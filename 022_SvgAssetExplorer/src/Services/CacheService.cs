/*
 * Maps each SvgAsset to a PNG file name under Cache/Thumbnails, using a SHA-256 of its archive
 * path, entry path and the archive's last write time. When an archive is rewritten, its entries
 * get new file names, so stale PNGs are no longer looked up. HasThumbnail uses that name to set or
 * clear the asset's ThumbnailPath.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SvgAssetExplorer.Services;

public sealed class CacheService
{
    public CacheService(string appRoot)
    {
        CacheRoot = Path.Combine(appRoot, "Cache", "Thumbnails");
        // Creating the folder once here lets later writes under CacheRoot skip the check; nothing
        // happens if it already exists.
        Directory.CreateDirectory(CacheRoot);
    }

    public string CacheRoot { get; }

    public string GetThumbnailPath(Models.SvgAsset asset)
    {
        // An archive that no longer exists still gets a stable key, using "missing" in place of
        // its timestamp.
        var sourceStamp = File.Exists(asset.ArchivePath)
            ? File.GetLastWriteTimeUtc(asset.ArchivePath).Ticks.ToString()
            : "missing";
        var rawKey = $"{asset.ArchivePath}|{asset.EntryPath}|{sourceStamp}";
        var hashBytes = SHA256.HashData(Encoding.UTF8.GetBytes(rawKey));
        // The name is always 64 lowercase hex characters plus ".png".
        var hash = Convert.ToHexString(hashBytes).ToLowerInvariant();
        return Path.Combine(CacheRoot, $"{hash}.png");
    }

    public bool HasThumbnail(Models.SvgAsset asset)
    {
        var path = GetThumbnailPath(asset);
        if (File.Exists(path))
        {
            asset.ThumbnailPath = path;
            return true;
        }

        // A path saved earlier whose PNG is gone, or whose archive has changed since, is cleared so
        // the thumbnail is rendered again.
        asset.ThumbnailPath = string.Empty;
        return false;
    }
}
