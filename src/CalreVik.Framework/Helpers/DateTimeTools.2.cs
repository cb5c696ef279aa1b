/*
 * Truncates a DateTime to whole seconds, so 10:00:05.750 loses 7,500,000 ticks and becomes
 * 10:00:05.
 */
using System;

namespace CalreVik.Framework.Helpers
{
    public class DateTimeTools
    {
        public static DateTime GetDateTimeWithoutMilliseconds(DateTime value)
        {
            return value.AddTicks(-(value.Ticks % TimeSpan.TicksPerSecond));
        }
    }
}
