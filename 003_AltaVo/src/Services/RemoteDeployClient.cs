/*
 * HTTP client for a remote deploy service: checks reachability, lists the server's IIS sites and
 * uploads a zip package for deployment. Each call builds its own HttpClient with a Bearer token
 * and forms the URL by trimming trailing slashes from serverUrl and appending an /api path.
 * PingAsync and GetRemoteSitesAsync swallow all failures and return false or null.
 * DeployRemotelyAsync sends the raw zip as the request body with its settings in X- headers. It
 * then reads the plain-text reply line by line, sending "[PROGRESS:n]" lines to the progress
 * callback and every other line to the log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace AltaVo.Services
{
    public class RemoteDeployClient
    {
        public delegate void LogHandler(string message);
        /// <summary>
        /// Receives a percent parsed from a "[PROGRESS:n]" line and the text after the closing
        /// bracket.
        /// </summary>
        public delegate void ProgressHandler(int percent, string message);

        /// <summary>
        /// True only for a 2xx reply within 5 seconds. A wrong token, an unreachable host and a
        /// timeout all give false and cannot be told apart.
        /// </summary>
        public static async Task<bool> PingAsync(string serverUrl, string token)
        {
            try
            {
                using (var client = new HttpClient())
                {
                    client.Timeout = TimeSpan.FromSeconds(5);
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

                    string url = serverUrl.TrimEnd('/') + "/api/ping";
                    var response = await client.GetAsync(url);
                    return response.IsSuccessStatusCode;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The body must be a JSON array of strings. A non-2xx status, a timeout, an exception or
        /// invalid JSON all return null, and so does a body of literal null.
        /// </summary>
        public static async Task<List<string>?> GetRemoteSitesAsync(string serverUrl, string token)
        {
            try
            {
                using (var client = new HttpClient())
                {
                    client.Timeout = TimeSpan.FromSeconds(5);
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

                    string url = serverUrl.TrimEnd('/') + "/api/sites";
                    var response = await client.GetAsync(url);
                    if (response.IsSuccessStatusCode)
                    {
                        string jsonStr = await response.Content.ReadAsStringAsync();
                        return JsonSerializer.Deserialize<List<string>>(jsonStr);
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Returns false when the zip is missing, when the server rejects the request, or when
        /// anything throws, including cancellation. It returns true once a successful reply stream
        /// has been read to the end, whatever text that stream held.
        /// </summary>
        public static async Task<bool> DeployRemotelyAsync(
            string serverUrl,
            string token,
            string zipPath,
            string projectName,
            bool isSubApp,
            string parentSite,
            int port,
            string deployer,
            LogHandler log,
            ProgressHandler progress,
            CancellationToken cancellationToken)
        {
            try
            {
                log.Invoke("[CLIENT] Preparing connection to remote server: " + serverUrl);
                if (!File.Exists(zipPath))
                {
                    log.Invoke("[CLIENT ERROR] Zip package not found locally: " + zipPath);
                    return false;
                }

                using (var client = new HttpClient())
                {
                    // Ten minutes, against five seconds for the other calls, to allow for
                    // uploading a large package.
                    client.Timeout = TimeSpan.FromMinutes(10);
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

                    // Thêm tham số tùy chỉnh vào Request Header để gửi một phát là xong, không cần kéo form multi-part phức tạp
                    client.DefaultRequestHeaders.Add("X-Project-Name", projectName);
                    // "SubApp" and "NewSite" are the same strings RollbackManager compares against
                    // a record's IisType.
                    client.DefaultRequestHeaders.Add("X-Iis-Type", isSubApp ? "SubApp" : "NewSite");
                    client.DefaultRequestHeaders.Add("X-Parent-Site", parentSite);
                    client.DefaultRequestHeaders.Add("X-Iis-Port", port.ToString());
                    client.DefaultRequestHeaders.Add("X-Deployer-Name", deployer);

                    // Integer division truncates: a 1,500,000-byte file is logged as 1464 KB.
                    log.Invoke("[CLIENT] Uploading Zip file (" + (new FileInfo(zipPath).Length / 1024) + " KB)...");

                    using (var fileStream = File.OpenRead(zipPath))
                    using (var streamContent = new StreamContent(fileStream))
                    {
                        string url = serverUrl.TrimEnd('/') + "/api/deploy";
                        
                        // The body is the file stream itself, so the server receives the zip bytes
                        // with no multipart wrapping.
                        var requestMessage = new HttpRequestMessage(HttpMethod.Post, url);
                        requestMessage.Content = streamContent;

                        // ResponseHeadersRead makes the call return once headers arrive, so the
                        // log lines below appear as the server writes them instead of after the
                        // whole reply. The token cancels this send.
                        var response = await client.SendAsync(requestMessage, HttpCompletionOption.ResponseHeadersRead, cancellationToken);

                        if (!response.IsSuccessStatusCode)
                        {
                            string errorMsg = await response.Content.ReadAsStringAsync();
                            log.Invoke($"[CLIENT ERROR] Server returned error status {response.StatusCode}: {errorMsg}");
                            return false;
                        }

                        // Đọc luồng log text/plain trả về từ server theo thời gian thực
                        using (var responseStream = await response.Content.ReadAsStreamAsync())
                        using (var reader = new StreamReader(responseStream, Encoding.UTF8))
                        {
                            string? line;
                            while ((line = await reader.ReadLineAsync()) != null)
                            {
                                // "[PROGRESS:" is 10 characters, so the number lies between index
                                // 10 and the first "]". For "[PROGRESS:45] Unzipping", closeIndex
                                // is 12 and the number is "45". "[PROGRESS:]" or a non-numeric
                                // value falls through to the log.
                                if (line.StartsWith("[PROGRESS:"))
                                {
                                    int closeIndex = line.IndexOf(']');
                                    if (closeIndex > 10 && int.TryParse(line.Substring(10, closeIndex - 10), out int p))
                                    {
                                        string msg = line.Substring(closeIndex + 1).Trim();
                                        progress.Invoke(p, msg);
                                        continue;
                                    }
                                }
                                log.Invoke(line);
                            }
                        }
                    }
                }
                log.Invoke("[CLIENT] Remote deployment request finished.");
                return true;
            }
            catch (Exception ex)
            {
                log.Invoke("[CLIENT ERROR] Error during remote deployment: " + ex.Message);
                return false;
            }
        }
    }
}
