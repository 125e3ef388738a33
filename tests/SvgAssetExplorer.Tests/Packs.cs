using System.IO.Compression;
using System.Text;
using SvgAssetExplorer.Models;

namespace SvgAssetExplorer.Tests;

/// <summary>
/// Icon packs as the program finds them: .zip through System.IO.Compression, and .rar (no program here makes one:
/// Debian's main archive has no rar) written after the RAR 1.5-4.x format, with stored (uncompressed) entries.
/// </summary>
public static class Packs
{
    public static string NewFolder(params string[] parts)
    {
        var folder = Path.Combine([Path.GetTempPath(), "quadanix-tests", Guid.NewGuid().ToString("N"), .. parts]);
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>A 24 x 12 rectangle filled with the colour.</summary>
    public static string IconSvg(string color) =>
        $"<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"24\" height=\"12\" viewBox=\"0 0 24 12\"><rect width=\"24\" height=\"12\" fill=\"{color}\"/></svg>";

    /// <summary>Writes a .zip or a .rar (by the path's extension); an entry name ending in "/" is a folder in a zip.</summary>
    public static string Write(string path, params (string Name, string Content)[] entries)
    {
        if (path.EndsWith(".rar", StringComparison.OrdinalIgnoreCase))
        {
            File.WriteAllBytes(path, Rar(entries));
            return path;
        }

        File.Delete(path);
        using var zip = ZipFile.Open(path, ZipArchiveMode.Create);
        foreach (var (name, content) in entries)
        {
            var entry = zip.CreateEntry(name);
            if (!name.EndsWith('/'))
            {
                using var writer = new StreamWriter(entry.Open());
                writer.Write(content);
            }
        }

        return path;
    }

    public static SvgAsset Asset(string fileName, string category, params string[] keywords) =>
        new() { FileName = fileName, Category = category, Keywords = [.. keywords] };

    static byte[] Rar((string Name, string Content)[] entries)
    {
        var output = new MemoryStream();
        output.Write([0x52, 0x61, 0x72, 0x21, 0x1A, 0x07, 0x00]);
        Block(output, 0x73, 0, new byte[6]);
        foreach (var (name, content) in entries)
        {
            var data = Encoding.UTF8.GetBytes(content);
            var nameBytes = Encoding.ASCII.GetBytes(name.Replace('/', '\\'));
            var header = new BinaryWriter(new MemoryStream());
            header.Write(data.Length);          // packed size
            header.Write(data.Length);          // unpacked size
            header.Write((byte)2);              // host OS: Win32
            header.Write(Crc32(data));
            header.Write(0x5A210000);           // DOS date 2025-01-01 00:00
            header.Write((byte)20);             // version needed: 2.0
            header.Write((byte)0x30);           // method: store
            header.Write((ushort)nameBytes.Length);
            header.Write(0x20);                 // attributes: archive
            header.Write(nameBytes);
            Block(output, 0x74, 0x8000, ((MemoryStream)header.BaseStream).ToArray());
            output.Write(data);
        }

        Block(output, 0x7B, 0x4000, []);
        return output.ToArray();
    }

    // A block: CRC16 (the low half of the CRC32 of what follows it), type, flags, size, fields.
    static void Block(Stream output, byte type, ushort flags, byte[] fields)
    {
        var body = new BinaryWriter(new MemoryStream());
        body.Write(type);
        body.Write(flags);
        body.Write((ushort)(7 + fields.Length));
        body.Write(fields);
        var bytes = ((MemoryStream)body.BaseStream).ToArray();
        output.Write(BitConverter.GetBytes((ushort)Crc32(bytes)));
        output.Write(bytes);
    }

    static uint Crc32(byte[] data)
    {
        var crc = 0xFFFFFFFFu;
        foreach (var b in data)
        {
            crc ^= b;
            for (var bit = 0; bit < 8; bit++)
            {
                crc = (crc >> 1) ^ (0xEDB88320u & (0u - (crc & 1)));
            }
        }

        return ~crc;
    }
}
