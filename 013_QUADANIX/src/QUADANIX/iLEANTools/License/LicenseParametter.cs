/*
 * Carries the serial key, product and computer ID between the license checks.
 */
namespace QUADANIX.iLEANTools.License
{
    public class LicenseParametter
    {
        public string SerialKey { get; set; }
        public string Product { get; set; }
        public string ComputerID { get; set; }
    }
}
