namespace QUADANIX.iStreamCameraTools
{
    /// <summary>
    /// Class to keep all parameters to connect to the camera
    /// </summary>
    public class Parameters
    {
        /// <summary>
        /// Address of the cloud's open API, which every request is sent to
        /// </summary>
        public static string OpenApiUrl { get; set; } = "https://openapi.easy4ip.com/openapi/";

        /// <summary>
        /// Timestamp
        /// </summary>
        public long Time { get; set; }

        /// <summary>
        /// Nonce to validate the data
        /// </summary>
        public string Nonce { get; set; }

        /// <summary>
        /// AppID
        /// </summary>
        public string AppID { get; set; }

        /// <summary>
        /// AppSecret
        /// </summary>
        public string AppSecret { get; set; }

        /// <summary>
        /// Sign to create Token
        /// </summary>
        public string Sign { get; set; }
    }
}
