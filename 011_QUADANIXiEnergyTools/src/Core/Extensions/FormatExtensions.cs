/*
 * Picks a date-time format string for a time unit, with coarser units dropping the finer fields.
 */
namespace QUADANIX.iEnergyTools.Core.Extensions
{
    public static class FormatExtensions
    {
        public static string GetDateTimeFormatWithTimeUnit(TimeUnit frequency)

        {
            switch (frequency)
            {
                // Every unit from a minute up to an hour uses the same minute-level format.
                case TimeUnit.Minute: return "yyyy/MM/dd HH:mm";
                case TimeUnit.QuarterHour: return "yyyy/MM/dd HH:mm";
                case TimeUnit.HalfHour: return "yyyy/MM/dd HH:mm";
                case TimeUnit.Hour: return "yyyy/MM/dd HH:mm";
                case TimeUnit.Day: return "yyyy/MM/dd";
                case TimeUnit.Week: return "yyyy/MM/dd";
                case TimeUnit.Month: return "yyyy/MM";
                case TimeUnit.Year: return "yyyy";
                case TimeUnit.LifeTime: return "";

                // QuarterDay, HalfDay, QuarterYear and HalfYear have no case and land here,
                // getting an empty string like LifeTime.
                default: return "";
            }
        }
    }
}
