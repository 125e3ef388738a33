using System;

namespace QUADANIX.iEnergyTools.Core.Extensions
{
    /// <summary>
    /// Period bounds: starts are exact, ends are one tick before the next start, and the Kind of
    /// the input is kept.
    /// </summary>
    public static class DateTimeExtension
    {
        /// <summary>
        /// Get the start time of the minute
        /// </summary>
        /// <param name="dateTime">original DateTime instance</param>
        /// <returns>Start time of the minute</returns>
        public static DateTime GetMinuteStart(this DateTime dateTime)
        {
            int hour = dateTime.TimeOfDay.Hours;
            int minute = dateTime.TimeOfDay.Minutes;

            // Rebuilt from the date, hour and minute to drop seconds and ticks: 14:37:52 gives
            // 14:37:00.
            return dateTime.Date.AddHours(hour)
                                  .AddMinutes(minute);
        }

        /// <summary>
        /// Get the end times of the minute
        /// </summary>
        /// <param name="dateTime">original DateTime instance</param>
        /// <returns>The end time of the minute</returns>
        public static DateTime GetMinuteEnd(this DateTime dateTime)
        {
            int hour = dateTime.TimeOfDay.Hours;
            int minute = dateTime.TimeOfDay.Minutes;

            // Adding one minute then removing one tick gives the last instant of the minute:
            // 14:37:59.9999999.
            return dateTime.Date.AddHours(hour)
                                  .AddMinutes(minute + 1)
                                  .AddTicks(-1);
        }

        /// <summary>
        /// Get the start time of the quarter hour
        /// </summary>
        /// <param name="dateTime">original DateTime instance</param>
        /// <returns>Start time of the quarter hour</returns>
        public static DateTime GetQuarterHourStart(this DateTime dateTime)
        {
            int hour = dateTime.TimeOfDay.Hours;
            int minute = dateTime.TimeOfDay.Minutes;

            // Rounds minutes down to a multiple of 15: 14:37 gives 14:30.
            return dateTime.Date.AddHours(hour)
                                  .AddMinutes(minute - minute % 15);
        }

        /// <summary>
        /// Get the end time of the quarter hour
        /// </summary>
        /// <param name="dateTime">original DateTime instance</param>
        /// <returns>The end time of the quarter hour</returns>
        public static DateTime GetQuarterHourEnd(this DateTime dateTime)
        {
            int hour = dateTime.TimeOfDay.Hours;
            int minute = dateTime.TimeOfDay.Minutes;

            // 14:37 gives 14:44:59.9999999; at 23:50 the result rolls into the next day correctly.
            return dateTime.Date.AddHours(hour)
                                  .AddMinutes(minute - minute % 15 + 15)
                                  .AddTicks(-1);
        }

        /// <summary>
        /// Get the start time of the half hour
        /// </summary>
        /// <param name="dateTime">original DateTime instance</param>
        /// <returns>Start time of the half hour</returns>
        public static DateTime GetHalfHourStart(this DateTime dateTime)
        {
            int hour = dateTime.TimeOfDay.Hours;
            int minute = dateTime.TimeOfDay.Minutes;

            // 14:37 gives 14:30.
            return dateTime.Date.AddHours(hour)
                                  .AddMinutes(minute - minute % 30);
        }

        /// <summary>
        /// Get the end time of the half hour
        /// </summary>
        /// <param name="dateTime">original DateTime instance</param>
        /// <returns>The end time of the half hour</returns>
        public static DateTime GetHalfHourEnd(this DateTime dateTime)
        {
            int hour = dateTime.TimeOfDay.Hours;
            int minute = dateTime.TimeOfDay.Minutes;

            // 14:37 gives 14:59:59.9999999.
            return dateTime.Date.AddHours(hour)
                                  .AddMinutes(minute - minute % 30 + 30)
                                  .AddTicks(-1);
        }

        /// <summary>
        /// Get the start time of the hour
        /// </summary>
        /// <param name="dateTime">original DateTime instance</param>
        /// <returns>Start time of the hour</returns>
        public static DateTime GetHourStart(this DateTime dateTime)
        {
            int hour = dateTime.TimeOfDay.Hours;
            return dateTime.Date.AddHours(hour);
        }

        /// <summary>
        /// Get the end time of the hour
        /// </summary>
        /// <param name="dateTime">original DateTime instance</param>
        /// <returns>The end time of the hour</returns>
        public static DateTime GetHourEnd(this DateTime dateTime)
        {
            int hour = dateTime.TimeOfDay.Hours;
            // 14:37 gives 14:59:59.9999999; hour 23 moves to midnight and back one tick.
            return dateTime.Date.AddHours(hour + 1)
                                  .AddTicks(-1);
        }

        /// <summary>
        /// Get the start time of the qurater day
        /// </summary>
        /// <param name="dateTime">original DateTime instance</param>
        /// <returns>Start time of the qurater day</returns>
        public static DateTime GetQuarterDayStart(this DateTime dateTime)
        {
            int hour = dateTime.TimeOfDay.Hours;
            // Blocks of six hours starting at 0, 6, 12 and 18: 14:37 gives 12:00.
            return dateTime.Date.AddHours(hour - hour % 6);
        }

        /// <summary>
        /// Get the end time of the qurater day
        /// </summary>
        /// <param name="dateTime">original DateTime instance</param>
        /// <returns>The end time of the qurater day</returns>
        public static DateTime GetQuarterDayEnd(this DateTime dateTime)
        {
            int hour = dateTime.TimeOfDay.Hours;
            // 14:37 gives 17:59:59.9999999.
            return dateTime.Date.AddHours(hour - hour % 6 + 6)
                                  .AddTicks(-1);
        }

        /// <summary>
        /// Get the start time of the half day
        /// </summary>
        /// <param name="dateTime">original DateTime instance</param>
        /// <returns>Start time of the half day</returns>
        public static DateTime GetHalfDayStart(this DateTime dateTime)
        {
            int hour = dateTime.TimeOfDay.Hours;
            // Blocks of twelve hours: 14:37 gives 12:00.
            return dateTime.Date.AddHours(hour - hour % 12);
        }

        /// <summary>
        /// Get the end time of the half day
        /// </summary>
        /// <param name="dateTime">original DateTime instance</param>
        /// <returns>The end time of the half day</returns>
        public static DateTime GetHalfDayEnd(this DateTime dateTime)
        {
            int hour = dateTime.TimeOfDay.Hours;
            // 14:37 gives 23:59:59.9999999.
            return dateTime.Date.AddHours(hour - hour % 12 + 12)
                                  .AddTicks(-1);
        }

        /// <summary>
        /// Get the start time of the day
        /// </summary>
        /// <param name="dateTime">original DateTime instance</param>
        /// <returns>the start time of the day</returns>
        public static DateTime GetDayStart(this DateTime dateTime)
        {
            return dateTime.Date;
        }

        /// <summary>
        /// Get the end time of the day
        /// </summary>
        /// <param name="dateTime">original DateTime instance</param>
        /// <returns>The end time of the day</returns>
        public static DateTime GetDayEnd(this DateTime dateTime)
        {
            // Last tick of the same day.
            return dateTime.Date.AddDays(1).AddTicks(-1);
        }

        /// <summary>
        /// Get the start time of the week
        /// </summary>
        /// <param name="dateTime">original DateTime instance</param>
        /// <returns>the start time of the week</returns>
        public static DateTime GetWeekStart(this DateTime dateTime)
        {
            // Weeks begin on Sunday because DayOfWeek gives Sunday 0 and ends Saturday 6, whatever
            // the culture: a Wednesday goes back 3 days.
            int dayOfWeek = (int)dateTime.Date.DayOfWeek;
            return dateTime.Date.AddDays(-dayOfWeek);
        }

        /// <summary>
        /// Get the end time of the week
        /// </summary>
        /// <param name="dateTime">original DateTime instance</param>
        /// <returns>The end time of the week</returns>
        public static DateTime GetWeekEnd(this DateTime dateTime)
        {
            int dayOfWeek = (int)dateTime.Date.DayOfWeek;
            // Ends at the last tick of Saturday: a Wednesday adds 4 days less one tick.
            return dateTime.Date.AddDays((7 - dayOfWeek))
                                  .AddTicks(-1);
        }

        /// <summary>
        /// Get the start time of the month
        /// </summary>
        /// <param name="dateTime">original DateTime instance</param>
        /// <returns>the start time of the month</returns>
        public static DateTime GetMonthStart(this DateTime dateTime)
        {
            int day = dateTime.Day;
            // Goes back to day 1 of the month: the 17th moves back 16 days.
            return dateTime.Date.AddDays(1 - day);
        }

        /// <summary>
        /// Get the end time of the month
        /// </summary>
        /// <param name="dateTime">original DateTime instance</param>
        /// <returns>The end time of the month</returns>
        public static DateTime GetMonthEnd(this DateTime dateTime)
        {
            int day = dateTime.Day;
            // Moving from day 1 avoids short-month clamping, so 31 January ends on 31 January, not
            // at the end of February.
            return dateTime.Date.AddDays(1 - day)
                                  .AddMonths(1)
                                  .AddTicks(-1);
        }

        /// <summary>
        /// Get the start time of the quarter year
        /// </summary>
        /// <param name="dateTime">original DateTime instance</param>
        /// <returns>the start time of the quarter year</returns>
        public static DateTime GetQuarterYearStart(this DateTime dateTime)
        {
            int dayOfYear = dateTime.Date.DayOfYear;
            int month = dateTime.Month;

            // Goes to 1 January then forward to the first month of the quarter: May (month 5) adds
            // 3 months, giving 1 April.
            return dateTime.Date.AddDays(1 - dayOfYear)
                                  .AddMonths((month - 1) - ((month - 1) % 3));
        }

        /// <summary>
        /// Get the end time of the quarter year
        /// </summary>
        /// <param name="dateTime">original DateTime instance</param>
        /// <returns>The end time of the quarter year</returns>
        public static DateTime GetQuarterYearEnd(this DateTime dateTime)
        {
            int dayOfYear = dateTime.Date.DayOfYear;
            int month = dateTime.Month;

            return dateTime.Date.AddDays(1 - dayOfYear)
                                  .AddMonths((month - 1) - ((month - 1) % 3) + 3)
                                  .AddTicks(-1);
        }

        /// <summary>
        /// Get the start time of the half year
        /// </summary>
        /// <param name="dateTime">original DateTime instance</param>
        /// <returns>the start time of the half year</returns>
        public static DateTime GetHalfYearStart(this DateTime dateTime)
        {
            int dayOfYear = dateTime.Date.DayOfYear;
            int month = dateTime.Month;

            // Months 1 to 6 start on 1 January, months 7 to 12 on 1 July.
            return dateTime.Date.AddDays(1 - dayOfYear)
                                  .AddMonths((month - 1) - ((month - 1) % 6));
        }

        /// <summary>
        /// Get the end time of the half year
        /// </summary>
        /// <param name="dateTime">original DateTime instance</param>
        /// <returns>The end time of the half year</returns>
        public static DateTime GetHalfYearEnd(this DateTime dateTime)
        {
            int dayOfYear = dateTime.Date.DayOfYear;
            int month = dateTime.Month;

            // August ends at the last tick of 31 December.
            return dateTime.Date.AddDays(1 - dayOfYear)
                                  .AddMonths((month - 1) - ((month - 1) % 6) + 6)
                                  .AddTicks(-1);
        }

        /// <summary>
        /// Get the start time of the year
        /// </summary>
        /// <param name="dateTime">original DateTime instance</param>
        /// <returns>the start time of the year</returns>
        public static DateTime GetYearStart(this DateTime dateTime)
        {
            int dayOfYear = dateTime.Date.DayOfYear;
            // Goes back to 1 January whatever the year length.
            return dateTime.Date.AddDays(1 - dayOfYear);
        }

        /// <summary>
        /// Get the end time of the year
        /// </summary>
        /// <param name="dateTime">original DateTime instance</param>
        /// <returns>The end time of the year</returns>
        public static DateTime GetYearEnd(this DateTime dateTime)
        {
            int dayOfYear = dateTime.Date.DayOfYear;
            // Last tick of 31 December.
            return dateTime.Date.AddDays(1 - dayOfYear)
                                  .AddYears(1)
                                  .AddTicks(-1);
        }
    }
}
