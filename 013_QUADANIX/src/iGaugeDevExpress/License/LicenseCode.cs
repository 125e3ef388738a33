/*
 * Outcome of a license check: success, not found, or failure, with fixed values.
 */
namespace iGaugeDevExpress.License
{
    public enum LicenseCode { OK = 0, NOTFOUND = 1, FAIL = 2}
}
