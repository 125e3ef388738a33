using System;
using System.Net;
using System.Text;
using System.IO;

namespace QUADANIX.iStreamCameraTools
{
    /// <summary>
    /// Class to get enable
    /// </summary>
    public class BindDeviceLive
    {
        #region Private fields
        private Encryption encryption;
        #endregion

        #region Public properties
        /// <summary>
        /// Live
        /// </summary>
        public string Live { get; set; }
        #endregion

        #region Public method

        /// <summary>
        /// Create a new request
        /// </summary>
        public HttpWebRequest Init()
        {
            string path = Parameters.OpenApiUrl + "bindDeviceLive";
            HttpWebRequest httpWebRequestToken = (HttpWebRequest)WebRequest.Create(path);
            httpWebRequestToken.Method = "POST";
            httpWebRequestToken.ContentType = "application/json";

            // The encryption object is only created here, so Init must run before SendCommand.
            // Otherwise SendCommand throws NullReferenceException.
            encryption = new Encryption();

            return httpWebRequestToken;
        }

        /// <summary>
        /// Send command to the camera to enable live streaming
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
            // streamId is sent as a bare number, while channelId and the other params values are
            // sent as quoted strings.
            contentBuilder.Append("\"streamId\": 1,");
            contentBuilder.AppendFormat("\"deviceId\": \"{0}\",", serialNumber);
            contentBuilder.Append("\"channelId\": \"0\"");
            contentBuilder.Append("},\"id\": \"88\"}");

            // Using POST method to send request to server
            byte[] requestInBytes = Encoding.UTF8.GetBytes(contentBuilder.ToString());
            // ContentLength must be set before the request stream is opened and must equal the
            // byte length written.
            request.ContentLength = requestInBytes.Length;
            using (Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(requestInBytes, 0, requestInBytes.Length);
            }

            // Receive response
            using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            {
                StreamReader readerSteam = new StreamReader(response.GetResponseStream());
                string dataEnable = readerSteam.ReadToEnd();

                // Get enable from response data
                GetEnable(dataEnable);
            }
        }

        /// <summary>
        /// Get enable from response data
        /// </summary>
        /// <param name="dataEnable">Response data</param>
        private void GetEnable(string dataEnable)
        {
            // This uses the same quote-split parsing as the other requests, so the indices depend
            // on the exact layout of the reply.
            string[] dataTemp = dataEnable.Split('"');
            // A non-"0" code at index 9 leaves Live unchanged from any earlier call. A short reply
            // throws IndexOutOfRangeException.
            if (dataTemp[9] != "0") return;

            // Live takes index 9, the element just checked, so after a successful call it always
            // holds "0".
            Live = dataTemp[9];
        }
        #endregion
    }
}
