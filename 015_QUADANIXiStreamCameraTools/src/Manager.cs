/*
 * Calls the camera cloud's open API in order and keeps each result. AccessToken fetches a token
 * into a private field, which GetLiveStreamInfor and BindDeviceLive then send with their requests,
 * so AccessToken must run first. Each method builds a fresh request through its helper object,
 * sends it, and copies the parsed result into a field and a matching public property. The helper
 * objects are created once and reused, so a response whose code is not "0" leaves the last value
 * in place.
 */
namespace QUADANIX.iStreamCameraTools
{
    public class Manager
    {
        #region Private properties
        private readonly AccessToken tokenRequest;
        private readonly GetLiveStreamInfor inforRequest;
        private readonly BindDeviceLive liveRequest;
        private readonly DeviceOnline onlineRequest;
        /// <summary>
        /// Set only by AccessToken and null until it has run; shared by the link and live requests.
        /// </summary>
        private string token;
        private string link;
        private string live;
        private string online;
        #endregion

        #region Public properties
        public string TokenManager { get; set; }
        public string LinkManager { get; set; }
        public string LiveManager { get; set; }
        public string OnlineManager { get; set; }
        #endregion

        #region Constructor
        public Manager()
        {
            tokenRequest = new AccessToken();
            inforRequest = new GetLiveStreamInfor();
            liveRequest = new BindDeviceLive();
            onlineRequest = new DeviceOnline();
        }
        #endregion

        #region Public methods
        public void AccessToken(string userID, string password)
        {
            tokenRequest.Init(userID, password);
            token = tokenRequest.Token;
            TokenManager = token;
        }

        public void GetLiveStreamInfor(string userID, string password, string serialNumber)
        {
            var request = inforRequest.Init();
            inforRequest.SendCommand(userID, password, token, serialNumber, request);
            link = inforRequest.LinkHttps;
            LinkManager = link;
        }

        public void BindDeviceLive(string userID, string password, string serialNumber)
        {
            var request = liveRequest.Init();
            liveRequest.SendCommand(userID, password, token, serialNumber, request);
            live = liveRequest.Live;
            LiveManager = live;
        }

        /// <summary>
        /// This parameter hides the token field, so this request sends the caller's token, not the
        /// one AccessToken stored.
        /// </summary>
        public void DeviceOnline(string userID, string password, string token, string serialNumber)
        {
            var request = onlineRequest.Init();
            onlineRequest.SendCommand(userID, password, token, serialNumber, request);
            online = onlineRequest.Online;
            OnlineManager = online;
        }
        #endregion
    }
}
