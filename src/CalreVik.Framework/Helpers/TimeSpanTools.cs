/*
 * Converts a time of day between a named system time zone and UTC, anchored to today's date so
 * that today's offset, including daylight saving, applies. It also generates random times of day.
 */
using System;

namespace CalreVik.Framework.Helpers
{
    public static class TimeSpanTools
    {
        private static readonly Random Rnd = new Random();

        public static TimeSpan GetRandomTime()
        {
            // NextDouble stays below 1, so the result lies in [0, 1 day).
            return new TimeSpan((long) (TimeSpan.TicksPerDay * Rnd.NextDouble()));
        }

        public static TimeSpan ToUtcTime(this TimeSpan localTime, string userTimeZone)
        {
            TimeZoneInfo local;
            if (!string.IsNullOrEmpty(userTimeZone))
            {
                // An unknown id throws TimeZoneNotFoundException, and an empty id means UTC.
                local = TimeZoneInfo.FindSystemTimeZoneById(userTimeZone);
            }
            else
            {
                local = TimeZoneInfo.Utc;
            }

            var localDate = TimeZoneInfo.ConvertTime(DateTime.Now, local);
            // Only hours, minutes and seconds are used; the days and milliseconds of localTime are
            // dropped.
            localDate = new DateTime(localDate.Year, localDate.Month, localDate.Day, localTime.Hours, localTime.Minutes, localTime.Seconds);
            var utc = TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(localDate, DateTimeKind.Unspecified), local, TimeZoneInfo.Utc);
            // The UTC date is discarded, so 01:00 at UTC+2 gives 23:00.
            return new TimeSpan(utc.Hour, utc.Minute, utc.Second);
        }

        public static TimeSpan ConvertToTimeZoneUser(TimeSpan timespan, string userTimeZone)
        {
            var utcTime = DateTime.UtcNow;
            var dt = new DateTime(utcTime.Year, utcTime.Month, utcTime.Day, timespan.Hours, timespan.Minutes, timespan.Seconds);
            TimeZoneInfo user;
            if (!string.IsNullOrEmpty(userTimeZone))
            {
                user = TimeZoneInfo.FindSystemTimeZoneById(userTimeZone);
            }
            else
            {
                user = TimeZoneInfo.Utc;
            }

            return TimeZoneInfo.ConvertTimeFromUtc(dt, user).TimeOfDay;
        }
    }
}
