/*
 * Creates schedules keyed by alias, together with their triggers. CreateSchedule looks up the
 * alias first. Only when the alias is absent does it ask the injected trigger operations for a new
 * trigger, then save a schedule that points at that trigger's id. GetSchedule is the shared
 * lookup.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.DAL.Migrations.Seeding.Shared
{
    public class ScheduleSeedingOperations : IScheduleSeedingOperations
    {
        private readonly ISchedulesRecordRepository _schedulesRecordRepository;
        private readonly IScheduleTriggerSeedingOperations _scheduleTriggerSeedingOperations;

        public ScheduleSeedingOperations(ISchedulesRecordRepository schedulesRecordRepository, IScheduleTriggerSeedingOperations scheduleTriggerSeedingOperations)
        {
            _schedulesRecordRepository = schedulesRecordRepository;
            _scheduleTriggerSeedingOperations = scheduleTriggerSeedingOperations;
        }

        /// <summary>
        /// If a schedule with this alias exists, it is returned unchanged and every other argument
        /// is ignored, including frequency, days and time. No trigger is created in that case.
        /// </summary>
        public SchedulesRecord CreateSchedule(long userId, long scheduleTechnolgyId, string alias, int priority, long scheduleFrequencyId,
            IEnumerable<DayOfWeek> selectedDays, TimeSpan scheduleTime)
        {
            var scheduleRecord = GetSchedule(alias);
            if (scheduleRecord == null)
            {
               // The trigger is created and saved first because the new schedule stores its
               // ScheduleTriggerId, read from the returned trigger.
               var scheduleTrigger = _scheduleTriggerSeedingOperations.CreateScheduleTrigger(scheduleFrequencyId, selectedDays, scheduleTime); 
               scheduleRecord = new SchedulesRecord()
               {
                   UserId = userId,
                   ScheduleTechnologyId = scheduleTechnolgyId,
                   ScheduleTriggerId = scheduleTrigger.ScheduleTriggerId,
                   Alias = alias,
                   Priority = priority
               };
               _schedulesRecordRepository.Save(scheduleRecord);
            }
            return scheduleRecord;
        }

        /// <summary>
        /// Matches on alias alone. CreateSchedule treats a null result as absent.
        /// </summary>
        public SchedulesRecord GetSchedule(string alias)
        {
            return _schedulesRecordRepository.GetFirst(s => s.Alias == alias);
        }
    }
}
