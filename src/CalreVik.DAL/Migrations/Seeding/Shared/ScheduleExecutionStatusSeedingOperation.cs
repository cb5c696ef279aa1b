/*
 * Get-or-create for schedule execution statuses, keyed by internal name. A missing status is built
 * from name, description and a nullable display order, saved and returned. An existing one is
 * returned as stored.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.DAL.Migrations.Seeding.Shared
{
    public class ScheduleExecutionStatusSeedingOperation : IScheduleExecutionStatusSeedingOperation
    {
        private readonly IScheduleExecutionStatusesRecordRepository _scheduleExecutionStatusesRepository;

        public ScheduleExecutionStatusSeedingOperation(IScheduleExecutionStatusesRecordRepository scheduleExecutionStatusesRepository)
        {
            _scheduleExecutionStatusesRepository = scheduleExecutionStatusesRepository;
        }

        /// <summary>
        /// Only internalName is used for matching. The description and order passed to a later call
        /// with the same name are ignored.
        /// </summary>
        public ScheduleExecutionStatusesRecord GetOrCreateScheduleExecutionStatus(string internalName, string internalDescription, int? displayOrder)
        {
            var scheduleExecutionStatus = GetScheduleExecutionStatus(internalName);
            if (scheduleExecutionStatus == null)
            {
                scheduleExecutionStatus = new ScheduleExecutionStatusesRecord
                {
                    InternalName = internalName,
                    InternalDescription = internalDescription,
                    DisplayOrder = displayOrder,
                };
                _scheduleExecutionStatusesRepository.Save(scheduleExecutionStatus);
            }
            return scheduleExecutionStatus;
        }

        /// <summary>
        /// Kept private so lookup and creation always agree on GetByInternalName as the key.
        /// </summary>
        private ScheduleExecutionStatusesRecord GetScheduleExecutionStatus(string internalName)
        {
            return _scheduleExecutionStatusesRepository.GetByInternalName(internalName);
        }
    }
}
