using System;
using System.Net;
using System.Text;
using System.IO;

namespace QUADANIX.iStreamCameraTools
{
    /// <summary>
    /// Class to get device online
    /// </summary>
    public class DeviceOnline
    {
        #region Private fields
        private Encryption encryption;
        #endregion

        #region Public properties
        /// <summary>
        /// Online status
        /// </summary>
        public string Online { get; set; }
        #endregion

        #region Public method

        /// <summary>
        /// Create a new request
        /// </summary>
        public HttpWebRequest Init()
        {
            string path = Parameters.OpenApiUrl + "deviceOnline";
            HttpWebRequest httpWebRequestToken = (HttpWebRequest)WebRequest.Create(path);
            httpWebRequestToken.Method = "POST";
            httpWebRequestToken.ContentType = "application/json";

            // The encryption object is only created here, so Init must run before SendCommand.
            // Otherwise SendCommand throws NullReferenceException.
            encryption = new Encryption();

            return httpWebRequestToken;
        }

        /// <summary>
        /// Send command to the camera to get online status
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
            contentBuilder.AppendFormat("\"deviceId\": \"{0}\"", serialNumber);
            contentBuilder.Append("},\"id\": \"88\"}");

            // Using POST method to send request to server
            byte[] requestInBytes = Encoding.UTF8.GetBytes(contentBuilder.ToString());
            // ContentLength has to be set before GetRequestStream and equal the UTF-8 byte count.
            request.ContentLength = requestInBytes.Length;
            using (Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(requestInBytes, 0, requestInBytes.Length);
            }

            // Receive response
            using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            {
                StreamReader readerSteam = new StreamReader(response.GetResponseStream());
                string dataStatus = readerSteam.ReadToEnd();

                // Get status from response data
                GetStatus(dataStatus);
            }
        }

        /// <summary>
        /// Get status from response data
        /// </summary>
        /// <param name="dataStatus">Response data</param>
        private void GetStatus(string dataStatus)
        {
            // The reply is split on double quotes, so each index relies on the server's exact
            // field order.
            string[] dataTemp = dataStatus.Split('"');
            // A code other than "0" at index 9 keeps the previous Online value. A short reply
            // throws IndexOutOfRangeException.
            if (dataTemp[9] != "0") return;

            // Index 29 is taken as the online status, stored as text.
            Online = dataTemp[29];
        }
        #endregion
    }
}
