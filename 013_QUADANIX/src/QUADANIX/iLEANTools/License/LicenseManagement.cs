/*
 * Re-checks the license of one product on a timer, through a single lazily created instance.
 * Nothing runs until Start is called, because the constructor only configures a repeating
 * 30-minute timer. On each tick the handler reads the processor ID and asks LicenseHelper to
 * recheck the stored key. It then adapts: repeated failures shorten the interval to 30 seconds and
 * eventually show the activation dialog, a missing key shows the dialog at once, and any other
 * result restores the long interval.
 */
using System.Timers;
using iGaugeDevExpress.License;

namespace QUADANIX.iLEANTools.License
{
    public class LicenseManagement
    {
        private static readonly object keyLock = new object();
        private const string PRODUCT = "iGaugeDevExpress";
        private readonly Timer tmrLicense;
        private static volatile LicenseManagement instance;
        /// <summary>
        /// Counts consecutive FAIL results. It is reset by any result other than FAIL or NOTFOUND,
        /// or after the dialog is shown, and NOTFOUND leaves it unchanged.
        /// </summary>
        private int licenseCounter;

        public static LicenseManagement Instance
        {
            get
            {
                // Double-checked locking: the outer test avoids taking the lock once the instance
                // exists, and the inner test stops two threads that both saw null from building
                // two instances. Because the field is volatile, other threads see the published
                // reference.
                if (instance == null)
                {
                    lock (keyLock)
                    {
                        if (instance == null)
                        {
                            instance = new LicenseManagement();
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Start timer for check license
        /// </summary>
        public void Start()
        {
            if (tmrLicense == null) return;
            tmrLicense.Start();
        }

        private LicenseManagement()
        {
            tmrLicense = new Timer
            {
                AutoReset = true,
                Interval = 30 * 60 * 1000,
            };
            tmrLicense.Elapsed += TmrLicense_Elapsed;

        }

        /// <summary>
        /// Check license from file.lic at [every 30 minutes]
        /// </summary>
        private void TmrLicense_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The timer stays stopped while the check and any modal dialog run, so ticks cannot
            // pile up. It restarts at the end with whatever interval the result chose.
            tmrLicense.Stop();

            string computerID = GetComputerID();
            LicenseCode checkLicense = LicenseHelper.CheckLicenseFromFileLic(new LicenseParametter { Product = PRODUCT, ComputerID = computerID });
            if (checkLicense == LicenseCode.FAIL)
            {
                tmrLicense.Interval = 30000; //[30 seconds]
                licenseCounter++;
                // Example: after the first failing tick, nine more failures at 30-second spacing
                // bring the count to 10, so the dialog appears about four and a half minutes after
                // the first failure.
                if (licenseCounter >= 10)
                {
                    new frmLicense(PRODUCT, computerID).ShowDialog(); // Show GUI for active license
                    licenseCounter = 0;
                }
            }
            else if (checkLicense == LicenseCode.NOTFOUND)
            {
                new frmLicense(PRODUCT, computerID).ShowDialog(); // Show GUI for active license
            }
            else
            {
                tmrLicense.Interval = 30 * 60 * 1000; //[30 minutes]
                licenseCounter = 0;
            }

            tmrLicense.Start();
        }

        private string GetComputerID()
        {
            string serialNum = string.Empty;
            try
            {
                System.Management.ManagementClass managementClass = new System.Management.ManagementClass("win32_processor");
                System.Management.ManagementObjectCollection managementObjectCollection = managementClass.GetInstances();

                foreach (System.Management.ManagementObject managementObject in managementObjectCollection)
                {
                    // Only the first processor's ID is taken; if no processor is listed, the ID
                    // stays empty.
                    serialNum = managementObject.Properties["processorID"].Value.ToString();
                    break;
                }
            }
            catch (System.NotImplementedException)
            {
                // Without WMI (as under Mono) no processor is listed: the ID stays empty and the check goes on, rather
                // than ending the timer's tick before it restarts the timer.
            }

            return serialNum;
        }
    }
}
