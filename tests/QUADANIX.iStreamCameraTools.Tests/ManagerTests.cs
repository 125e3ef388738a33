/*
 * CloudFixture starts a CameraCloudServer once for the class, with an app id, a secret and two
 * devices whose states are "1" and "0". It points the static Parameters.OpenApiUrl at that server,
 * so every Manager call in ManagerTests goes to it. Manager methods return nothing here; their
 * answers land in TokenManager, OnlineManager, LiveManager and LinkManager, and a refused call
 * leaves these as they were. The last test recomputes the request sign from Encryption's time and
 * nonce with MD5.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using CameraCloud;
using QUADANIX.iStreamCameraTools;
using Xunit;
using static QUADANIX.Tests.TestSupport;

namespace QUADANIX.Tests
{
    /// <summary>The camera cloud stand-in on 127.0.0.1, holding one online and one offline device.</summary>
    public class CloudFixture : IDisposable
    {
        public static readonly int Port = int.Parse(Setting("CAMERA_CLOUD_TEST_PORT", "18151"));
        public const string AppId = "t015-app", Secret = "t015-secret";
        private readonly CameraCloudServer cloud;

        public CloudFixture()
        {
            cloud = new CameraCloudServer(Port, AppId, Secret, new Dictionary<string, string> { ["CAM-ON"] = "1", ["CAM-OFF"] = "0" });
            cloud.Start();
            // Parameters.OpenApiUrl is static, so this one setting sends the calls of every test
            // to this server.
            Parameters.OpenApiUrl = $"http://127.0.0.1:{Port}/openapi/";
        }

        /// <summary>
        /// xUnit disposes the fixture once the class's tests have run, which stops the server.
        /// </summary>
        public void Dispose() => cloud.Dispose();
    }

    public class ManagerTests : IClassFixture<CloudFixture>
    {
        const string AppId = CloudFixture.AppId, Secret = CloudFixture.Secret;

        /// <summary>
        /// Most calls need a token first, so this fetches one before the test starts.
        /// </summary>
        static Manager WithToken()
        {
            var manager = new Manager();
            manager.AccessToken(AppId, Secret);
            return manager;
        }

        [Fact]
        public void AccessTokenGetsATokenThatTheCloudTakes()
        {
            var manager = WithToken();
            Assert.False(string.IsNullOrEmpty(manager.TokenManager));
            manager.DeviceOnline(AppId, Secret, manager.TokenManager, "CAM-ON");
            Assert.Equal("1", manager.OnlineManager);
        }

        [Theory]
        [InlineData("CAM-ON", "0")]
        [InlineData("NOT-HELD", null)]
        public void BindDeviceLiveIsAnsweredForTheDevicesOfTheAccount(string serialNumber, string live)
        {
            var manager = WithToken();
            manager.BindDeviceLive(AppId, Secret, serialNumber);
            // A serial number the account does not hold gets no answer, so LiveManager stays null.
            Assert.Equal(live, manager.LiveManager);
        }

        [Fact]
        public void GetLiveStreamInforGivesTheHttpsLinkOfTheBoundLive()
        {
            var manager = WithToken();
            manager.GetLiveStreamInfor(AppId, Secret, "CAM-OFF");
            // Before the device is bound there is no live link, so LinkManager stays null.
            Assert.Null(manager.LinkManager);
            manager.BindDeviceLive(AppId, Secret, "CAM-OFF");
            manager.GetLiveStreamInfor(AppId, Secret, "CAM-OFF");
            Assert.Equal($"https://127.0.0.1:{CloudFixture.Port}/live/CAM-OFF/0/1.m3u8", manager.LinkManager);
        }

        [Theory]
        [InlineData("CAM-ON", "1")]
        [InlineData("CAM-OFF", "0")]
        public void DeviceOnlineGivesTheStateOfTheDevice(string serialNumber, string online)
        {
            var manager = WithToken();
            manager.DeviceOnline(AppId, Secret, manager.TokenManager, serialNumber);
            Assert.Equal(online, manager.OnlineManager);
        }

        [Fact]
        public void AWrongSecretIsRefused()
        {
            var manager = new Manager();
            manager.AccessToken(AppId, "wrong");
            Assert.Null(manager.TokenManager);

            string token = WithToken().TokenManager;
            // A valid token with a wrong secret is still refused, so the secret is checked on each
            // call and not only when the token is issued.
            manager.DeviceOnline(AppId, "wrong", token, "CAM-ON");
            Assert.Null(manager.OnlineManager);
        }

        [Fact]
        public void ARefusedCallKeepsTheValueOfTheLastAnsweredOne()
        {
            var manager = WithToken();
            manager.DeviceOnline(AppId, Secret, manager.TokenManager, "CAM-ON");
            // The unknown token is refused, so OnlineManager keeps the "1" from the CAM-ON call.
            manager.DeviceOnline(AppId, Secret, "At_unknown", "CAM-OFF");
            Assert.Equal("1", manager.OnlineManager);
        }

        [Fact]
        public void TheSignIsTheMd5OfTimeNonceAndSecretAtTheUnixTime()
        {
            Parameters parameters = new Encryption().Encrypt(AppId, Secret);
            using (MD5 md5 = MD5.Create())
            {
                // The sign is the lowercase hex MD5 of the UTF-8 text built from time, nonce and
                // secret.
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes($"time:{parameters.Time},nonce:{parameters.Nonce},appSecret:{Secret}"));
                Assert.Equal(string.Concat(hash.Select(b => b.ToString("x2"))), parameters.Sign);
            }
            // Time is in Unix seconds, within 5 s of now.
            Assert.InRange(parameters.Time, DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 5, DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 5);
            Assert.Equal(AppId, parameters.AppID);
            // A fresh nonce on each call makes two signs for the same secret differ.
            Assert.NotEqual(parameters.Nonce, new Encryption().Encrypt(AppId, Secret).Nonce);
        }
    }
}
