/*
 * Builds and saves a schedule trigger from a frequency id, a time of day and a set of weekdays.
 * Each DayOfWeek in selectedDays turns on the matching boolean flag. Days that are not listed keep
 * the record's default value. ScheduleSeedingOperations calls this while creating a schedule for a
 * new alias.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.DAL.Migrations.Seeding.Shared
{
    public class ScheduleTriggerSeedingOperations : IScheduleTriggerSeedingOperations
    {
        private readonly IScheduleTriggersRecordRepository _scheduleTriggersRecordRepository;

        public ScheduleTriggerSeedingOperations(IScheduleTriggersRecordRepository scheduleTriggersRecordRepository)
        {
            _scheduleTriggersRecordRepository = scheduleTriggersRecordRepository;
        }

        /// <summary>
        /// This is not get-or-create: every call saves a new trigger, even when an identical one
        /// already exists.
        /// </summary>
        public ScheduleTriggersRecord CreateScheduleTrigger(long scheduleFrequencyId, IEnumerable<DayOfWeek> selectedDays, TimeSpan scheduleTime)
        {
            var scheduleTriggersRecord = new ScheduleTriggersRecord
                {
                    ScheduleTime = scheduleTime,
                    ScheduleFrequencyId = scheduleFrequencyId
                };
            // Duplicate days do no harm, because setting a flag twice leaves it true. An empty
            // sequence saves a trigger with no day set by this loop. For example, Monday and
            // Friday set only the Monday and Friday flags.
            foreach (var day in selectedDays)
            {
                // The seven cases cover every named DayOfWeek value, and their order does not
                // matter. A value outside the enum matches no case and is ignored.
                switch (day)
                {
                    case DayOfWeek.Sunday:
                        scheduleTriggersRecord.Sunday = true;
                        break;
                    case DayOfWeek.Monday:
                        scheduleTriggersRecord.Monday = true;
                        break;
                    case DayOfWeek.Thursday:
                        scheduleTriggersRecord.Thursday = true;
                        break;
                    case DayOfWeek.Wednesday:
                        scheduleTriggersRecord.Wednesday = true;
                        break;
                    case DayOfWeek.Tuesday:
                        scheduleTriggersRecord.Tuesday = true;
                        break;
                    case DayOfWeek.Friday:
                        scheduleTriggersRecord.Friday = true;
                        break;
                    case DayOfWeek.Saturday:
                        scheduleTriggersRecord.Saturday = true;
                        break;
                }
            }

            _scheduleTriggersRecordRepository.Save(scheduleTriggersRecord);

            return scheduleTriggersRecord;
        }
    }
}
