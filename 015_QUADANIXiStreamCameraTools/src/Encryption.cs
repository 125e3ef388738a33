using System;
using System.Security.Cryptography;
using System.Text;

namespace QUADANIX.iStreamCameraTools
{
    /// <summary>
    /// Class to encrypt md5 the input
    /// </summary>
    public class Encryption
    {
        /// <summary>
        /// Encrypt md5 the input
        /// </summary>
        /// <param name="userID">UserID to create token</param>
        /// <param name="password">Password to create token</param>
        /// <returns>Return the encrypted string</returns>
        public Parameters Encrypt(string userID, string password)
        {
            // Get current timestamp
            DateTime time = DateTime.Now;
            // This is the whole number of seconds since 1970-01-01 taken as local time. For
            // example, 90.6 seconds after that instant gives 91, since Convert.ToInt64 rounds.
            long seconds = Convert.ToInt64((time -
                                        (TimeZone.CurrentTimeZone.ToLocalTime(
                                        new DateTime(1970, 1, 1)))).TotalSeconds);

            // Create GUID
            string guid = Guid.NewGuid().ToString();

            // Create sign to create token
            string appId = userID;
            string appSecret = password;
            // The server recomputes the sign from the same time, nonce and secret, so this field
            // order and punctuation must not change.
            string nullStringToConvert = "time:" + seconds.ToString() + ",nonce:" + guid + ",appSecret:" + appSecret;
            // The hash is lower-cased here because MD5Encrypt32 returns upper-case hex.
            string sign = MD5Encrypt32(nullStringToConvert).ToLower();

            // Parameters
            Parameters parameter = new Parameters()
            {
                Time = seconds,
                Nonce = guid,
                AppID = appId,
                AppSecret = appSecret,
                Sign = sign
            };

            return parameter;
        }

        /// <summary>
        /// Create md5 on the input
        /// </summary>
        /// <param name="password">Input string</param>
        /// <returns>Upper-case hexadecimal hash</returns>
        private string MD5Encrypt32(string password)
        {
            string s = password;
            string secretdString = "";
            MD5 md5 = MD5.Create();
            Byte[] secreByte = md5.ComputeHash(Encoding.UTF8.GetBytes(s));
            for (int i = 0; i < secreByte.Length; i++)
            {
                // Each of the 16 hash bytes becomes two hex digits, giving a 32-character string.
                secretdString += secreByte[i].ToString("X2");
            }
            return secretdString;
        }
    }
}
