/*
 * Uploads files or streams to IPFS through the Pinata pinning API and wraps each outcome in an
 * IPFSUploadResult instead of throwing. Configure must run first, because it stores the two API
 * keys and creates the HttpClient that every later call shares. UploadFileAsync and
 * TestConnectionAsync both hand a stream to UploadStreamAsync, which posts a multipart form and
 * turns Pinata's JSON reply into a CID and two browser URLs. UnpinFileAsync and
 * GetPinnedFilesAsync reuse the same client and key headers for removing pins and listing them.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace QUADANIX.BlockchainPublisher
{
    /// <summary>
    /// Hasil upload ke IPFS.
    /// </summary>
    public class IPFSUploadResult
    {
        /// <summary>
        /// Callers should check this first: on failure only ErrorMessage is filled and the CID and
        /// URL fields stay null.
        /// </summary>
        public bool Success { get; set; }
        public string Cid { get; set; }
        public string GatewayUrl { get; set; }
        public string PinataUrl { get; set; }
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// Response dari Pinata API.
    /// </summary>
    public class PinataResponse
    {
        /// <summary>
        /// The attribute names match the keys in Pinata's reply, so deserialization fills these
        /// properties directly.
        /// </summary>
        [JsonProperty("IpfsHash")]
        public string IpfsHash { get; set; }

        [JsonProperty("PinSize")]
        public long PinSize { get; set; }

        [JsonProperty("Timestamp")]
        public string Timestamp { get; set; }
    }

    /// <summary>
    /// Uploader file/data ke IPFS via Pinata.
    /// </summary>
    public class IPFSUploader
    {
        /// <summary>
        /// Null until Configure runs, and then sent as a header on every request.
        /// </summary>
        private string _pinataApiKey;
        private string _pinataSecretApiKey;
        /// <summary>
        /// Null before Configure, so any call made earlier fails inside its try block and returns a
        /// failure value.
        /// </summary>
        private HttpClient _httpClient;

        /// <summary>
        /// Address of the Pinata API that every call goes to.
        /// </summary>
        public string ApiUrl { get; set; } = "https://api.pinata.cloud";

        /// <summary>
        /// Configure Pinata API keys.
        /// </summary>
        public void Configure(string pinataApiKey, string pinataSecretApiKey)
        {
            _pinataApiKey = pinataApiKey;
            _pinataSecretApiKey = pinataSecretApiKey;

            // Calling Configure again replaces this client.
            _httpClient = new HttpClient();
        }

        /// <summary>
        /// Test koneksi ke Pinata API.
        /// </summary>
        public async Task<IPFSUploadResult> TestConnectionAsync()
        {
            try
            {
                // Test with a small JSON file
                var testData = "{\"test\": \"pinata_connection\"}";
                // The test writes a real pin, named test_connection.json; its returned Cid can be
                // passed to UnpinFileAsync to remove it.
                var testBytes = Encoding.UTF8.GetBytes(testData);

                using (var stream = new MemoryStream(testBytes))
                {
                    // UploadStreamAsync already catches its own errors, so this only copies the
                    // success or failure fields into a new result.
                    var result = await UploadStreamAsync(stream, "test_connection.json");

                    if (result.Success)
                    {
                        return new IPFSUploadResult
                        {
                            Success = true,
                            Cid = result.Cid,
                            GatewayUrl = result.GatewayUrl,
                            PinataUrl = result.PinataUrl
                        };
                    }

                    return new IPFSUploadResult
                    {
                        Success = false,
                        ErrorMessage = result.ErrorMessage
                    };
                }
            }
            catch (Exception ex)
            {
                return new IPFSUploadResult
                {
                    Success = false,
                    ErrorMessage = ex.Message
                };
            }
        }

        /// <summary>
        /// Upload file ke IPFS via Pinata.
        /// </summary>
        public async Task<IPFSUploadResult> UploadFileAsync(string filePath)
        {
            // A missing path returns a failure with the message "File not found", so no exception
            // is raised for it.
            if (!File.Exists(filePath))
            {
                return new IPFSUploadResult
                {
                    Success = false,
                    ErrorMessage = "File not found"
                };
            }

            try
            {
                // The using keeps the file open until the awaited upload finishes and closes it
                // afterwards.
                using (var fileStream = File.OpenRead(filePath))
                {
                    // Only the name is sent, so for a path such as C:\data\report.json the pin is
                    // named report.json.
                    var fileName = Path.GetFileName(filePath);
                    return await UploadStreamAsync(fileStream, fileName);
                }
            }
            catch (Exception ex)
            {
                return new IPFSUploadResult
                {
                    Success = false,
                    ErrorMessage = ex.Message
                };
            }
        }

        /// <summary>
        /// Upload stream ke Pinata IPFS.
        /// </summary>
        private async Task<IPFSUploadResult> UploadStreamAsync(Stream stream, string fileName)
        {
            try
            {
                // Clear default headers
                _httpClient.DefaultRequestHeaders.Clear();

                // Add Pinata API key headers
                _httpClient.DefaultRequestHeaders.Add("pinata_api_key", _pinataApiKey);
                // The headers are cleared and added again before every request because all methods
                // share one client, and Add would otherwise repeat a key.
                _httpClient.DefaultRequestHeaders.Add("pinata_secret_api_key", _pinataSecretApiKey);

                using (var formData = new MultipartFormDataContent())
                {
                    var content = new StreamContent(stream);
                    content.Headers.ContentType = MediaTypeHeaderValue.Parse("application/json");
                    // The part must be called "file", and fileName becomes the name the pin is
                    // stored under.
                    formData.Add(content, "file", fileName);

                    // Add metadata
                    var metadata = new { name = fileName };
                    // Serializes to {"name":"report.json"} for the example above; Pinata reads it
                    // as the pin's metadata.
                    var metadataContent = new StringContent(
                        JsonConvert.SerializeObject(metadata),
                        Encoding.UTF8,
                        "application/json");
                    formData.Add(metadataContent, "pinataMetadata");

                    // The address is ApiUrl plus a fixed path, so a changed ApiUrl redirects every
                    // call.
                    var response = await _httpClient.PostAsync(
                        $"{ApiUrl}/pinning/pinFileToIPFS",
                        formData);

                    if (response.IsSuccessStatusCode)
                    {
                        var responseJson = await response.Content.ReadAsStringAsync();
                        // The CID is taken from IpfsHash and used to build both URLs below.
                        var pinataResponse = JsonConvert.DeserializeObject<PinataResponse>(responseJson);

                        return new IPFSUploadResult
                        {
                            Success = true,
                            Cid = pinataResponse.IpfsHash,
                            GatewayUrl = $"https://gateway.pinata.cloud/ipfs/{pinataResponse.IpfsHash}",
                            PinataUrl = $"https://pinata.cloud/ipfs/{pinataResponse.IpfsHash}"
                        };
                    }

                    // The body is read on failure as well, so the message carries Pinata's error
                    // text, as in "HTTP Unauthorized: ...".
                    var errorResponse = await response.Content.ReadAsStringAsync();
                    return new IPFSUploadResult
                    {
                        Success = false,
                        ErrorMessage = $"HTTP {response.StatusCode}: {errorResponse}"
                    };
                }
            }
            catch (Exception ex)
            {
                return new IPFSUploadResult
                {
                    Success = false,
                    ErrorMessage = ex.Message
                };
            }
        }

        /// <summary>
        /// Unpin file dari Pinata (hapus dari pinning).
        /// </summary>
        public async Task<bool> UnpinFileAsync(string cid)
        {
            try
            {
                _httpClient.DefaultRequestHeaders.Clear();
                _httpClient.DefaultRequestHeaders.Add("pinata_api_key", _pinataApiKey);
                _httpClient.DefaultRequestHeaders.Add("pinata_secret_api_key", _pinataSecretApiKey);

                // The CID goes straight into the path, and a success status is the only signal
                // returned.
                var response = await _httpClient.DeleteAsync(
                    $"{ApiUrl}/pinning/unpin/{cid}");

                return response.IsSuccessStatusCode;
            }
            catch
            {
                // Any exception, network errors included, is reported only as false.
                return false;
            }
        }

        /// <summary>
        /// Get list of pinned files.
        /// </summary>
        public async Task<string> GetPinnedFilesAsync()
        {
            try
            {
                _httpClient.DefaultRequestHeaders.Clear();
                _httpClient.DefaultRequestHeaders.Add("pinata_api_key", _pinataApiKey);
                _httpClient.DefaultRequestHeaders.Add("pinata_secret_api_key", _pinataSecretApiKey);

                // Only pins whose status is pinned are requested.
                var response = await _httpClient.GetAsync(
                    $"{ApiUrl}/data/pinList?status=pinned");

                if (response.IsSuccessStatusCode)
                {
                    // Returns Pinata's raw JSON text unchanged; callers parse it themselves.
                    return await response.Content.ReadAsStringAsync();
                }

                // Failures return text that begins with "Error: " instead of throwing, so callers
                // must check for that prefix to tell them apart from JSON.
                return $"Error: {response.StatusCode}";
            }
            catch (Exception ex)
            {
                return $"Error: {ex.Message}";
            }
        }
    }
}
