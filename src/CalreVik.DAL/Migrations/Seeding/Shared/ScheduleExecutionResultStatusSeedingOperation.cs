/*
 * Get-or-create for schedule execution result statuses, keyed by internal name. The private lookup
 * wraps GetByInternalName. When it returns null, a record is built from the name, description and
 * display order, saved and returned. A second call with the same name therefore finds the saved
 * status instead of adding one.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.DAL.Migrations.Seeding.Shared
{
    public class ScheduleExecutionResultStatusSeedingOperation : IScheduleExecutionResultStatusSeedingOperation
    {
        private readonly IScheduleExecutionResultStatusesRecordRepository _scheduleExecutionResultStatusesRepository;

        public ScheduleExecutionResultStatusSeedingOperation(IScheduleExecutionResultStatusesRecordRepository scheduleExecutionResultStatusesRepository)
        {
            _scheduleExecutionResultStatusesRepository = scheduleExecutionResultStatusesRepository;
        }

        /// <summary>
        /// displayOrder may be null and is stored as given. Description and order apply only on
        /// creation, so changing them in a later seeding run leaves an existing status unchanged.
        /// </summary>
        public ScheduleExecutionResultStatusesRecord GetOrCreateScheduleExecutionResultStatus(string internalName, string internalDescription, int? displayOrder)
        {
            var scheduleExecutionResultStatus = GetScheduleExecutionResultStatus(internalName);
            if (scheduleExecutionResultStatus == null)
            {
                scheduleExecutionResultStatus = new ScheduleExecutionResultStatusesRecord
                {
                    InternalName = internalName,
                    InternalDescription = internalDescription,
                    DisplayOrder = displayOrder,
                };
                _scheduleExecutionResultStatusesRepository.Save(scheduleExecutionResultStatus);
            }
            return scheduleExecutionResultStatus;
        }

        private ScheduleExecutionResultStatusesRecord GetScheduleExecutionResultStatus(string internalName)
        {
            return _scheduleExecutionResultStatusesRepository.GetByInternalName(internalName);
        }
    }
}
