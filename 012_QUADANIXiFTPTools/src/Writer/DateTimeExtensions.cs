/*
 * Computes the first interval boundary after a time for each supported interval length;
 * TextFileController uses these through GetTimeWriteWithTimeUnit as its next write time.
 */
using System;

namespace QUADANIX.iFTPTools.Writer
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Drops the seconds and adds one minute, e.g. 10:37:45 gives 10:38:00; at 23:59 the result
        /// rolls over to midnight of the next day.
        /// </summary>
        public static DateTime GetMinuteTimeWrite(this DateTime dateTime)
        {
            TimeSpan timeSpan = dateTime.TimeOfDay;
            int hour = timeSpan.Hours;
            int minute = timeSpan.Minutes;
            return dateTime.Date.AddHours(hour).AddMinutes(minute + 1);
        }

        /// <summary>
        /// Takes the hour and minute from the current clock and the date from dateTime, rounds the
        /// minute down to a multiple of 5 and adds 5: minute 37 gives 35 + 5 = 40.
        /// </summary>
        public static DateTime GetFiveMinutesTimeWrite(this DateTime dateTime)
        {
            TimeSpan timeSpan = DateTime.Now.TimeOfDay;
            int hour = timeSpan.Hours;
            int minute = timeSpan.Minutes;
            return dateTime.Date.AddHours(hour).AddMinutes((minute - (minute % 5)) + 5);
        }

        public static DateTime GetTenMinutesTimeWrite(this DateTime dateTime)
        {
            TimeSpan timeSpan = DateTime.Now.TimeOfDay;
            int hour = timeSpan.Hours;
            int minute = timeSpan.Minutes;
            return dateTime.Date.AddHours(hour).AddMinutes((minute - (minute % 10)) + 10);
        }

        public static DateTime GetQuarterHourTimeWrite(this DateTime dateTime)
        {
            TimeSpan timeSpan = DateTime.Now.TimeOfDay;
            int hour = timeSpan.Hours;
            int minute = timeSpan.Minutes;
            return dateTime.Date.AddHours(hour).AddMinutes((minute - (minute % 15)) + 15);
        }

        public static DateTime GetHalfHourTimeWrite(this DateTime dateTime)
        {
            TimeSpan timeSpan = DateTime.Now.TimeOfDay;
            int hour = timeSpan.Hours;
            int minute = timeSpan.Minutes;
            return dateTime.Date.AddHours(hour).AddMinutes((minute - (minute % 30)) + 30);
        }

        /// <summary>
        /// Next full hour; at 23:xx AddHours(24) yields midnight of the following day.
        /// </summary>
        public static DateTime GetHourTimeWrite(this DateTime dateTime)
        {
            TimeSpan timeSpan = DateTime.Now.TimeOfDay;
            int hour = timeSpan.Hours;
            return dateTime.Date.AddHours(hour + 1);
        }
    }
}
