/*
 * Maps a time stamp to one of three price levels. Before 04:00 and from 22:00 onward it is
 * off-peak on every day. Otherwise Sunday is standard, while on other days 09:30–11:30 and
 * 17:00–20:00 are peak and the rest is standard. For example, Monday 10:00 is peak, Sunday 10:00
 * is standard and Saturday 23:00 is off-peak.
 */
using System;

namespace QUADANIX.iEnergyTools.Power.Price.ThreeRate
{
    public static class TimeLevelExtensions
    {
        public static TimeLevel GetTimeLevel(this DateTime dateTime)
        {
            var dayOfWeek = dateTime.DayOfWeek;
            var date = dateTime.Date;

            // Off peak
            // 00:00:00 -> 03:59:59
            // 22:00:00 -> 23:59:59
            if (dateTime < date.Add(new TimeSpan(4, 0, 0))) return TimeLevel.OffPreakHour;
            if (dateTime >= date.Add(new TimeSpan(22, 0, 0))) return TimeLevel.OffPreakHour;

            // Standard hour
            // Sunday
            if (dayOfWeek == DayOfWeek.Sunday) return TimeLevel.StandardHour;

            // Peak
            // 09:30:00 -> 11:29:59
            if (dateTime >= date.Add(new TimeSpan(9, 30, 0)) && dateTime < date.Add(new TimeSpan(11, 30, 0)))
                return TimeLevel.PeakHour;

            // 17:00:00 -> 19:59:59
            if (dateTime >= date.Add(new TimeSpan(17, 0, 0)) && dateTime < date.Add(new TimeSpan(20, 0, 0)))
                return TimeLevel.PeakHour;

            return TimeLevel.StandardHour;
        }
    }
}
