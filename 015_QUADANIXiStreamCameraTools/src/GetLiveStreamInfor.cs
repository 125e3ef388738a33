using System.Net;
using System.Text;
using System.IO;

namespace QUADANIX.iStreamCameraTools
{
    /// <summary>
    /// Class to get link
    /// </summary>
    public class GetLiveStreamInfor
    {
        #region Private fields
        private Encryption encryption;
        #endregion

        #region Public methods
        /// <summary>
        /// The link is stored in a public field, not a property, and keeps its last value when a
        /// call fails.
        /// </summary>
        public string LinkHttps;

        /// <summary>
        /// Create a new request
        /// </summary>
        public HttpWebRequest Init()
        {
            string path = Parameters.OpenApiUrl + "getLiveStreamInfo";
            HttpWebRequest httpWebRequestToken = (HttpWebRequest)WebRequest.Create(path);
            httpWebRequestToken.Method = "POST";
            httpWebRequestToken.ContentType = "application/json";

            // The encryption object is only created here, so Init must run before SendCommand.
            // Otherwise SendCommand throws NullReferenceException.
            encryption = new Encryption();

            return httpWebRequestToken;
        }

        /// <summary>
        /// Send command to the camera to get link
        /// </summary>
        /// <param name="userID">UserID to connect to the camera</param>
        /// <param name="password">Password to connect to the camera</param>
        /// <param name="token">Token to connect to the camera</param>
        /// <param name="serialNumber">Camera serial number</param>
        /// <param name="request">A HttpWebRequest object</param>
        public void SendCommand(string userID, string password, string token, string serialNumber, HttpWebRequest request)
        {
            // Send request to the camera
            Parameters parameter = encryption.Encrypt(userID, password);
            StringBuilder contentBuilder = new StringBuilder();
            contentBuilder.Append("{\"system\": {");
            contentBuilder.Append("\"ver\": \"1.0\",");
            contentBuilder.AppendFormat("\"sign\": \"{0}\",", parameter.Sign);

            contentBuilder.AppendFormat("\"appId\": \"{0}\",", parameter.AppID);
            contentBuilder.AppendFormat("\"time\": \"{0}\",", parameter.Time);
            contentBuilder.AppendFormat(" \"nonce\": \"{0}\"", parameter.Nonce);
            contentBuilder.Append("},\"params\": {");
            contentBuilder.AppendFormat("\"token\": \"{0}\",", token);
            contentBuilder.AppendFormat("\"deviceId\": \"{0}\",", serialNumber);
            contentBuilder.Append("\"channelId\": \"0\"");
            contentBuilder.Append("},\"id\": \"88\"}");

            // Using POST method to send request to server
            byte[] requestInBytes = Encoding.UTF8.GetBytes(contentBuilder.ToString());
            // ContentLength must be set before the request stream opens and match the bytes
            // written.
            request.ContentLength = requestInBytes.Length;
            using (Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(requestInBytes, 0, requestInBytes.Length);
            }

            // Receive response
            using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            {
                StreamReader readerSteam = new StreamReader(response.GetResponseStream());
                string dataLink = readerSteam.ReadToEnd();

                // Get link from response data
                GetLink(dataLink);
            }
        }

        /// <summary>
        /// Get link from response data
        /// </summary>
        /// <param name="dataLink">Response data</param>
        private void GetLink(string dataLink)
        {
            // Splitting on double quotes ties each index to the server's exact reply layout.
            string[] dataTemp = dataLink.Split('"');
            // A code other than "0" leaves LinkHttps unchanged. A reply with fewer than ten pieces
            // throws IndexOutOfRangeException.
            if (dataTemp[9] != "0") return;

            // Index 51 is taken as the link. A successful but shorter reply throws
            // IndexOutOfRangeException here.
            LinkHttps = dataTemp[51];
        }
        #endregion
    }
}
