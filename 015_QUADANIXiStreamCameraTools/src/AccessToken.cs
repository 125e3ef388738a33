using System;
using System.Net;
using System.Text;
using System.IO;

namespace QUADANIX.iStreamCameraTools
{
    /// <summary>
    /// Class to get access token
    /// </summary>
    public class AccessToken
    {
        #region Private fields
        private readonly Encryption encryption;
        #endregion

        #region Public properties
        /// <summary>
        /// Token for connection
        /// </summary>
        public string Token { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Create object instance
        /// </summary>
        public AccessToken()
        {
            encryption = new Encryption();
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Create a new request
        /// </summary>
        /// <param name="userID">UserID to connect to the camera</param>
        /// <param name="password">Password to connect to the camera</param>
        public void Init(string userID, string password)
        {
            string path = Parameters.OpenApiUrl + "accessToken";
            HttpWebRequest httpWebRequestToken = (HttpWebRequest)WebRequest.Create(path);
            httpWebRequestToken.Method = "POST";
            httpWebRequestToken.ContentType = "application/json";

            // The result is only stored in Token, so callers read Token after this returns.
            SendCommand(httpWebRequestToken, userID, password);
        }

        /// <summary>
        /// Send command to the camera to get access token
        /// </summary>
        /// <param name="request">A HttpWebRequest object</param>
        /// <param name="userID">UserID to connect to the camera</param>
        /// <param name="password">Password to connect to the camera</param>
        public void SendCommand(HttpWebRequest request, string userID, string password)
        {
            // Send request to the camera
            Parameters parameter = encryption.Encrypt(userID, password);
            StringBuilder contentBuilder = new StringBuilder();
            contentBuilder.Append("{\"system\": {");
            contentBuilder.Append("\"ver\": \"1.0\",");
            // Sign, time and nonce all come from the same Encrypt call, so the sign matches the
            // time and nonce sent beside it.
            contentBuilder.AppendFormat("\"sign\": \"{0}\",", parameter.Sign);

            contentBuilder.AppendFormat("\"appId\": \"{0}\",", parameter.AppID);
            contentBuilder.AppendFormat("\"time\": \"{0}\",", parameter.Time);
            contentBuilder.AppendFormat(" \"nonce\": \"{0}\"", parameter.Nonce);
            contentBuilder.Append("},\"params\": {},\"id\": \"88\"}");

            // Using POST method to send request to server
            byte[] requestInBytes = Encoding.UTF8.GetBytes(contentBuilder.ToString());
            // ContentLength must be set before GetRequestStream, and it is the UTF-8 byte count,
            // not the character count of the string.
            request.ContentLength = requestInBytes.Length;
            using (Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(requestInBytes, 0, requestInBytes.Length);
            }

            // Receive response
            using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            {
                StreamReader readerSteam = new StreamReader(response.GetResponseStream());
                string dataToken = readerSteam.ReadToEnd();

                // Get token from response data
                GetToken(dataToken);
            }
        }

        /// <summary>
        /// Get Token from response data
        /// </summary>
        /// <param name="dataToken">Response data</param>
        private void GetToken(string dataToken)
        {
            // The response is split on double quotes rather than parsed as JSON, so every index
            // below depends on the server's exact field order and quoting. An added or reordered
            // field shifts them all.
            string[] dataTemp = dataToken.Split('"');
            // Index 9 is read as the result code. Any value other than "0" returns without
            // touching Token, so an earlier token (or null) stays in place. A reply with fewer
            // than ten pieces throws IndexOutOfRangeException.
            if (dataTemp[9] != "0") return;

            // Index 21 is taken as the token value.
            Token = dataTemp[21];
        }
        #endregion
    }
}
