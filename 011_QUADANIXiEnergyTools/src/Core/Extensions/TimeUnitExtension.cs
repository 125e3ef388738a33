/*
 * Maps a TimeUnit to the matching start or end helper in DateTimeExtension, so callers get the
 * bounds of the period that holds a time. Start and end for one unit bracket one period, and the
 * end is one tick before the next period starts. For example, 10:37 with QuarterHour gives
 * 10:30:00 to 10:44:59.9999999.
 */
using System;

namespace QUADANIX.iEnergyTools.Core.Extensions
{
    public static class TimeUnitExtension
    {
        /// <summary>
        /// Get the start time of the DateTime instance with given TimeUnit
        /// </summary>
        /// <param name="dateTime">original DateTime instance</param>
        /// <param name="timeUnit">TimeUnit</param>
        /// <returns>The start time</returns>
        public static DateTime GetStartWithTimeUnit(this DateTime dateTime, TimeUnit timeUnit)
        {
            // The helpers rebuild the time from the date, hours and minutes, so seconds and
            // smaller parts of the input never reach the result.
            switch (timeUnit)
            {
                case TimeUnit.Minute: return dateTime.GetMinuteStart();
                case TimeUnit.QuarterHour: return dateTime.GetQuarterHourStart();
                case TimeUnit.HalfHour: return dateTime.GetHalfHourStart();
                case TimeUnit.Hour: return dateTime.GetHourStart();
                case TimeUnit.QuarterDay: return dateTime.GetQuarterDayStart();
                case TimeUnit.HalfDay: return dateTime.GetHalfDayStart();
                case TimeUnit.Day: return dateTime.GetDayStart();
                // Weeks start on Sunday because DayOfWeek counts Sunday as 0, so a Wednesday (3)
                // moves back three days.
                case TimeUnit.Week: return dateTime.GetWeekStart();
                case TimeUnit.Month: return dateTime.GetMonthStart();
                // Quarters begin in months 1, 4, 7 and 10. For May, (5 - 1) - (4 % 3) = 3 months
                // past January 1 gives April 1.
                case TimeUnit.QuarterYear: return dateTime.GetQuarterYearStart();
                case TimeUnit.HalfYear: return dateTime.GetHalfYearStart();
                case TimeUnit.Year: return dateTime.GetYearStart();
                // LifeTime has no bounded period, so it starts at the earliest DateTime, as
                // unknown values also do.
                case TimeUnit.LifeTime: return DateTime.MinValue;
                default: return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Get the end time of the DateTime instance with given TimeUnit
        /// </summary>
        /// <param name="dateTime">original DateTime instance</param>
        /// <param name="timeUnit">TimeUnit</param>
        /// <returns>The end time</returns>
        public static DateTime GetEndWithTimeUnit(this DateTime dateTime, TimeUnit timeUnit)
        {
            switch (timeUnit)
            {
                case TimeUnit.Minute: return dateTime.GetMinuteEnd();
                case TimeUnit.QuarterHour: return dateTime.GetQuarterHourEnd();
                case TimeUnit.HalfHour: return dateTime.GetHalfHourEnd();
                case TimeUnit.Hour: return dateTime.GetHourEnd();
                case TimeUnit.QuarterDay: return dateTime.GetQuarterDayEnd();
                case TimeUnit.HalfDay: return dateTime.GetHalfDayEnd();
                case TimeUnit.Day: return dateTime.GetDayEnd();
                case TimeUnit.Week: return dateTime.GetWeekEnd();
                // The end adds one month to the first of the month and steps back one tick, so the
                // calendar sets month length, including leap Februaries.
                case TimeUnit.Month: return dateTime.GetMonthEnd();
                case TimeUnit.QuarterYear: return dateTime.GetQuarterYearEnd();
                case TimeUnit.HalfYear: return dateTime.GetHalfYearEnd();
                case TimeUnit.Year: return dateTime.GetYearEnd();
                // Together with the LifeTime start, this end spans every time DateTime can hold.
                case TimeUnit.LifeTime: return DateTime.MaxValue;
                default: return DateTime.MaxValue;
            }
        }
    }
}
