/*
 * Validates a serial key against a remote HTTP service and keeps accepted keys on disk.
 * CheckLicenseFromAPI is the only method that talks to the server. The other two checks wrap it:
 * one stores the key after a successful online check, and one reads a stored key back and checks
 * it online again. Both file-based methods first make sure the license folder exists. Every public
 * check turns any exception into FAIL instead of throwing.
 */
using System;
using System.IO;
using System.Management;
using System.Net.Http;
using System.Threading.Tasks;
using iGaugeDevExpress.License;

namespace QUADANIX.iLEANTools.License
{
    public static class LicenseHelper
    {
        // The licence server's address is the setting LICENSE_SERVER (an environment variable), by default the maker's.
        private static string REQUEST_URI => (Environment.GetEnvironmentVariable("LICENSE_SERVER") ?? "http://203.0.113.10") + "/license/api/license?serialkey={0}&product={1}&computerid={2}";
        /// <summary>
        /// Absolute folder used by both file-based checks; each product's key is kept in it as
        /// "&lt;Product&gt;.lic".
        /// </summary>
        private const string LICENSE_FOLDER_PATH = @"C:\Program Files\CalreZa\QUADANIX\License";

        public static void CreateLicenseFolderIfNotExists()
        {
            if (!Directory.Exists(LICENSE_FOLDER_PATH))
            {
                DirectoryInfo info = Directory.CreateDirectory(LICENSE_FOLDER_PATH);
                // The attributes are set only when the folder is newly created; a folder that
                // already exists is left as it is.
                if (info != null) info.Attributes = FileAttributes.Hidden | FileAttributes.Directory;
            }
        }

        /// <summary>
        /// Check license from API
        /// </summary>
        public static LicenseCode CheckLicenseFromAPI(LicenseParametter parametter)
        {
            try
            {
                using (var client = new HttpClient())
                {
                    string requestUri = string.Format(REQUEST_URI, parametter.SerialKey, parametter.Product, parametter.ComputerID);

                    Task<string> task = client.GetStringAsync(requestUri);
                    // Waits at most 5 seconds. A request that times out leaves IsCompleted false
                    // and yields FAIL, while a faulted request makes Wait throw, which the catch
                    // also maps to FAIL.
                    task.Wait(5000);
                    // The reply body must be the computer ID itself: quote characters become
                    // spaces and the result is trimmed, so a body of "ABC" becomes ABC and matches
                    // a ComputerID of ABC; any other body gives FAIL.
                    return (task.IsCompleted) ? (task.Result.Replace('"', ' ').Trim() == parametter.ComputerID) ? LicenseCode.OK : LicenseCode.FAIL : LicenseCode.FAIL;
                }
            }
            catch
            {
                return LicenseCode.FAIL;
            }
        }

        /// <summary>
        /// Check license from API and create file.lic
        /// </summary>
        public static LicenseCode CheckLicenseAndCreateFileLic(LicenseParametter parametter)
        {
            try
            {
                CreateLicenseFolderIfNotExists();

                LicenseCode checkLicense = CheckLicenseFromAPI(
                    new LicenseParametter { SerialKey = parametter.SerialKey, Product = parametter.Product, ComputerID = parametter.ComputerID });
                if (checkLicense != LicenseCode.OK)
                {
                    return LicenseCode.FAIL;
                }

                // The key is written only after the server has accepted it, and it overwrites any
                // earlier file for the same product.
                string fileLicPath = LICENSE_FOLDER_PATH + @"\" + parametter.Product + ".lic";
                File.WriteAllText(fileLicPath, parametter.SerialKey);
                return checkLicense;
            }
            catch
            {
                return LicenseCode.FAIL;
            }
        }

        /// <summary>
        /// Check license from file.lic
        /// </summary>
        public static LicenseCode CheckLicenseFromFileLic(LicenseParametter parametter)
        {
            try
            {
                CreateLicenseFolderIfNotExists();

                string fileLicPath = LICENSE_FOLDER_PATH + @"\" + parametter.Product + ".lic";
                if (File.Exists(fileLicPath))
                {
                    // The caller's SerialKey is ignored here; the stored key replaces it and is
                    // checked online again, so a stored file on its own never yields OK.
                    string serialKey = File.ReadAllText(fileLicPath);
                    LicenseCode checkLicense = CheckLicenseFromAPI(new LicenseParametter { SerialKey = serialKey, Product = parametter.Product, ComputerID = parametter.ComputerID });
                    return checkLicense;
                }
                else
                {
                    return LicenseCode.NOTFOUND;
                }
            }
            catch
            {
                return LicenseCode.FAIL;
            }
        }
    }
}
