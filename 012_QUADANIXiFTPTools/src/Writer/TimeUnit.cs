/*
 * Interval lengths between text file writes, from one minute to one hour.
 */
namespace QUADANIX.iFTPTools.Writer
{
    public enum TimeUnit
    {
        Minute,
        FiveMinutes,
        TenMinutes,
        QuarterHour,
        HalfHour,
        Hour,
    }

}
