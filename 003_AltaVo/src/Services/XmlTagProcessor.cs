using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.Linq;

namespace AltaVo.Services;

/// <summary>
/// Edits the Channel elements under the root of a shared tag XML file.
/// </summary>
public class XmlTagProcessor
{
    public delegate void LogHandler(string message);

    /// <summary>
    /// Gộp các thẻ &lt;Channel&gt; từ nguồn XML vào file cấu hình đích tag.xml.
    /// Giữ nguyên toàn bộ cấu trúc chi tiết bên trong thẻ.
    /// </summary>
    public static bool MergeChannels(string sourceXmlPath, string targetXmlPath, LogHandler log)
    {
        try
        {
            if (!File.Exists(sourceXmlPath))
            {
                log($"[ERROR] Source XML file not found at: {sourceXmlPath}");
                return false;
            }

            log($"[XML] Reading source XML file: {Path.GetFileName(sourceXmlPath)}");
            XDocument sourceDoc = XDocument.Load(sourceXmlPath);
            
            // Lấy các thẻ <Channel> con trực tiếp thuộc thẻ gốc
            var sourceChannels = sourceDoc.Root?.Elements("Channel").ToList();
            
            if (sourceChannels == null || sourceChannels.Count == 0)
            {
                log("[XML] No <Channel> tag found in source XML file.");
                return true; // Không có gì để gộp
            }

            log($"[XML] Detected {sourceChannels.Count} <Channel> tag(s) in source file.");

            // Đọc hoặc khởi tạo file đích
            XDocument targetDoc;
            // A missing or zero-length target file starts a new document. An unparsable file is
            // left untouched and the merge stops without saving.
            if (File.Exists(targetXmlPath) && new FileInfo(targetXmlPath).Length > 0)
            {
                log($"[XML] Reading current target XML file: {targetXmlPath}");
                try
                {
                    targetDoc = XDocument.Load(targetXmlPath);
                }
                catch (Exception ex)
                {
                    log($"[XML] Target file format is invalid, merge aborted. Details: {ex.Message}");
                    return false;
                }
            }
            else
            {
                log("[XML] Target XML file does not exist or is empty. Initializing new target XML...");
                // Tạo thư mục chứa file đích nếu chưa có
                string? dir = Path.GetDirectoryName(targetXmlPath);
                if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                targetDoc = CreateEmptyXml();
            }

            // Đảm bảo file đích có thẻ gốc
            if (targetDoc.Root == null)
            {
                log("[XML] Target XML structure error: Root tag <Root> not found.");
                return false;
            }

            // Thực hiện gộp từng thẻ Channel vào thẻ gốc của file đích
            int addedCount = 0;
            // Channels are appended with no duplicate check, so merging the same source twice
            // writes every channel twice.
            foreach (var channel in sourceChannels)
            {
                // Cloning the channel element to prevent modifying the source document object in memory
                var clonedChannel = new XElement(channel);
                targetDoc.Root.Add(clonedChannel);
                addedCount++;
            }

            // Lưu file đích
            targetDoc.Save(targetXmlPath);
            log($"[XML] Successfully copied {addedCount} <Channel> tag(s) to target XML.");

            return true;
        }
        catch (Exception ex)
        {
            log($"[XML ERROR] {ex.Message}");
            return false;
        }
    }

    /// <summary>
    /// Creates a UTF-8 document with a standalone declaration and an empty &lt;Root&gt; element.
    /// </summary>
    private static XDocument CreateEmptyXml()
    {
        var root = new XElement("Root");
        var doc = new XDocument(new XDeclaration("1.0", "UTF-8", "yes"), root);
        return doc;
    }

    /// <summary>
    /// Đọc và trả về danh sách các giá trị thuộc tính [Value] nằm trong thẻ &lt;ChannelName&gt; của file tag.xml
    /// </summary>
    public static List<string> GetChannelNamesFromXml(string xmlPath)
    {
        // Returns an empty list if the file is missing or unreadable; the error only goes to the
        // console.
        var names = new List<string>();
        try
        {
            if (File.Exists(xmlPath))
            {
                XDocument doc = XDocument.Load(xmlPath);
                var root = doc.Root;
                if (root != null)
                {
                    // Only direct children of the root are read, and channels without a
                    // ChannelName Value are skipped.
                    var values = root.Elements("Channel")
                        .Select(c => c.Element("ChannelName")?.Attribute("Value")?.Value)
                        .Where(v => !string.IsNullOrEmpty(v))
                        .ToList();
                    
                    if (values != null)
                    {
                        names.AddRange(values!);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("Error reading channel names from XML: " + ex.Message);
        }
        return names;
    }

    /// <summary>
    /// Xóa các thẻ &lt;Channel&gt; có giá trị &lt;ChannelName Value="..."&gt; nằm trong danh sách đã cho khỏi tag.xml
    /// </summary>
    public static bool RemoveChannelsFromXml(string targetXmlPath, List<string> channelNames, LogHandler log)
    {
        try
        {
            // A missing file or an empty name list counts as success with no changes.
            if (!File.Exists(targetXmlPath) || channelNames == null || channelNames.Count == 0)
            {
                return true;
            }

            log($"[XML] Removing channels from target XML configuration: {targetXmlPath}");
            XDocument doc = XDocument.Load(targetXmlPath);
            var root = doc.Root;
            if (root == null) return false;

            // The matches are copied into a list first, because removing elements while
            // enumerating the live query would skip siblings.
            var channelsToRemove = root.Elements("Channel")
                .Where(c => {
                    string? val = c.Element("ChannelName")?.Attribute("Value")?.Value;
                    // Names are matched exactly and case-sensitively.
                    return !string.IsNullOrEmpty(val) && channelNames.Contains(val);
                })
                .ToList();

            if (channelsToRemove.Count == 0)
            {
                log("[XML] No channel found to remove matching the project configuration.");
                return true;
            }

            log($"[XML] Found {channelsToRemove.Count} channel(s) belonging to the project. Removing...");
            foreach (var ch in channelsToRemove)
            {
                ch.Remove();
            }

            doc.Save(targetXmlPath);
            log($"[XML] Successfully removed {channelsToRemove.Count} channel(s) from system XML file.");
            return true;
        }
        catch (Exception ex)
        {
            log($"[XML ERROR] Error removing XML channels: {ex.Message}");
            return false;
        }
    }
}
