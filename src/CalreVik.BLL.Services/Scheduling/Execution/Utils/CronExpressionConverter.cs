/*
 * Turns a stored schedule trigger into a Quartz cron schedule builder. A trigger is passed in
 * directly or loaded by id through the trigger service. Its frequency record is then looked up,
 * and the frequency's internal name picks a monthly, weekly or daily schedule built from the
 * trigger's selected weekdays and time of day. The builder is set to UTC and to ignore misfires,
 * while any other frequency name yields null.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Scheduler;
using Quartz;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.Scheduling.Execution.Utils
{
    public class CronExpressionConverter : ICronExpressionConverter
    {
        #region Fields

        /// <summary>
        /// Resolves the frequency record whose internal name selects the schedule shape.
        /// </summary>
        private readonly IScheduleFrequencyService _scheduleFrequencyService;
        /// <summary>
        /// Used only by the id overload, to load the trigger before building.
        /// </summary>
        private readonly IScheduleTriggerService _scheduleTriggerService;

        #endregion Fields

        #region Ctor

        public CronExpressionConverter(IScheduleFrequencyService scheduleFrequencyService, IScheduleTriggerService scheduleTriggerService)
        {
            _scheduleFrequencyService = scheduleFrequencyService ?? throw new ArgumentNullException(nameof(scheduleFrequencyService));
            _scheduleTriggerService = scheduleTriggerService ?? throw new ArgumentNullException(nameof(scheduleTriggerService));
        }

        #endregion Ctor

        #region Methods

        /// <summary>
        /// Returns null rather than throwing for a frequency name other than Monthly, Weekly or
        /// Daily, so callers must check the result.
        /// </summary>
        public CronScheduleBuilder BuildFromTrigger(ScheduleTrigger scheduleTrigger)
        {
            if (scheduleTrigger == null)
                throw new ArgumentNullException(nameof(scheduleTrigger));

            var frequency = _scheduleFrequencyService.GetById(scheduleTrigger.ScheduleFrequencyId);

            // Materialised once because the monthly and weekly branches both consume it; the daily
            // branch ignores the selected days.
            var selectedDays = ExtractSelectedDaysFromTrigger(scheduleTrigger).ToList();

            var triggerTime = scheduleTrigger.ScheduleTime;

            CronScheduleBuilder cronScheduleBuilder;
            switch (frequency.InternalName)
            {
                case "Monthly":
                    // Fires on the first occurrence in the month of each selected weekday; for
                    // example, Monday only at 08:15 gives 0 15 8 ? * MON#1.
                    cronScheduleBuilder = CronScheduleCustomBuilder.MonthlyOnMultipleFirstDaysAndHourAndMinute(selectedDays, triggerTime.Hours, triggerTime.Minutes);
                    break;
                case "Weekly":
                    cronScheduleBuilder = CronScheduleBuilder.AtHourAndMinuteOnGivenDaysOfWeek(triggerTime.Hours, triggerTime.Minutes, selectedDays.ToArray());
                    break;
                case "Daily":
                    cronScheduleBuilder = CronScheduleBuilder.DailyAtHourAndMinute(triggerTime.Hours, triggerTime.Minutes);
                    break;
                default:
                    cronScheduleBuilder = null;
                    break;
            }

            // These calls change the builder itself and their return value is dropped; when no
            // case matched, the null-conditional skips them.
            cronScheduleBuilder
            ?.InTimeZone(TimeZoneInfo.Utc)
            .WithMisfireHandlingInstructionIgnoreMisfires();

            return cronScheduleBuilder;
        }

        public CronScheduleBuilder BuildFromTrigger(long? scheduleTriggerId)
        {
            if (scheduleTriggerId == null)
                throw new ArgumentNullException(nameof(scheduleTriggerId));

            var scheduleTrigger = _scheduleTriggerService.GetById(scheduleTriggerId.Value);
            return BuildFromTrigger(scheduleTrigger);
        }

        /// <summary>
        /// Each true weekday flag adds that day once, so a trigger with no flags set yields an
        /// empty list, which the monthly builder rejects.
        /// </summary>
        private IEnumerable<DayOfWeek> ExtractSelectedDaysFromTrigger(ScheduleTrigger scheduleTrigger)
        {
            var selectedDays = new List<DayOfWeek>();
            if (scheduleTrigger.Sunday)
                selectedDays.Add(DayOfWeek.Sunday);
            if (scheduleTrigger.Monday)
                selectedDays.Add(DayOfWeek.Monday);
            if (scheduleTrigger.Thursday)
                selectedDays.Add(DayOfWeek.Thursday);
            if (scheduleTrigger.Wednesday)
                selectedDays.Add(DayOfWeek.Wednesday);
            if (scheduleTrigger.Tuesday)
                selectedDays.Add(DayOfWeek.Tuesday);
            if (scheduleTrigger.Friday)
                selectedDays.Add(DayOfWeek.Friday);
            if (scheduleTrigger.Saturday)
                selectedDays.Add(DayOfWeek.Saturday);
            return selectedDays;
        }

        #endregion Methods
    }
}
