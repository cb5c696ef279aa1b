/*
 * Builds a Quartz cron schedule that fires on the first given weekdays of each month at a set hour
 * and minute. It formats a cron string from three-letter day labels and wraps any parse failure in
 * a general exception.
 */
using Quartz;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.Scheduling.Execution.Utils
{
    public static class CronScheduleCustomBuilder
    {
        #region Methods

        public static CronScheduleBuilder MonthlyOnMultipleFirstDaysAndHourAndMinute(IEnumerable<DayOfWeek> days, int hour, int minute)
        {
            DateBuilder.ValidateHour(hour);
            DateBuilder.ValidateMinute(minute);
            var weekdaysList = days?.ToList();

            // Both a null and an empty day set throw ArgumentNullException.
            if (weekdaysList == null || !weekdaysList.Any())
                throw new ArgumentNullException(nameof(days));

            var daysString = string.Join(",", weekdaysList.Select(GetDayCronLabel));

            // Seconds are fixed at 0 and day-of-month is ?; for Monday and Friday at 9:30 this
            // gives 0 30 9 ? * MON,FRI#1.
            var cronExpression = $"0 {minute} {hour} ? * {daysString}#{1}";
            return CronScheduleOrThrowException(cronExpression);
        }

        private static CronScheduleBuilder CronScheduleOrThrowException(string presumedValidCronExpression)
        {
            try
            {
                return CronScheduleBuilder.CronSchedule(new CronExpression(presumedValidCronExpression));
            }
            catch (FormatException ex)
            {
                // Rethrows a parse error with the offending expression in the message.
                throw new Exception($"CronExpression '{presumedValidCronExpression}' is invalid.", ex);
            }
        }

        /// <summary>
        /// Takes the first three letters of the enum name in upper case, so Wednesday becomes WED.
        /// </summary>
        private static string GetDayCronLabel(DayOfWeek dayOfWeek) => dayOfWeek.ToString().Substring(0, 3).ToUpper();

        #endregion Methods
    }
}
