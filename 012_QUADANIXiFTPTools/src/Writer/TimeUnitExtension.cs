/*
 * Maps a TimeUnit to the matching DateTimeExtensions method to get the next write boundary.
 */
using System;

namespace QUADANIX.iFTPTools.Writer
{
    public static class TimeUnitExtension
    {
        public static DateTime GetTimeWriteWithTimeUnit(this DateTime dateTime, TimeUnit timeUnit)
        {
            switch (timeUnit)
            {
                case TimeUnit.Minute:
                    return dateTime.GetMinuteTimeWrite();
                case TimeUnit.FiveMinutes:
                    return dateTime.GetFiveMinutesTimeWrite();
                case TimeUnit.TenMinutes:
                    return dateTime.GetTenMinutesTimeWrite();
                case TimeUnit.QuarterHour:
                    return dateTime.GetQuarterHourTimeWrite();
                case TimeUnit.HalfHour:
                    return dateTime.GetHalfHourTimeWrite();
                case TimeUnit.Hour:
                    return dateTime.GetHourTimeWrite();
                // A value outside the enum yields DateTime.MaxValue, so TextFileController's now >
                // timeWrite check never passes and no file is ever written.
                default:
                    return DateTime.MaxValue;
            }
        }
    }
}
