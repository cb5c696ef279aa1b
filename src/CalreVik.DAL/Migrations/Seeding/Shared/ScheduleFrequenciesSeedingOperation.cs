/*
 * Get-or-create for schedule frequencies keyed by internal name, plus a strict lookup of the
 * frequency named Daily. Both go through the private GetScheduleFrequency.
 * GetOrCreateScheduleFrequency saves a new record when the name is unknown. GetDailyFrequency
 * never creates a record and throws instead.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Exceptions.Technical;

namespace CalreVik.DAL.Migrations.Seeding.Shared
{
    public class ScheduleFrequenciesSeedingOperation: IScheduleFrequenciesSeedingOperation
    {
        private readonly IScheduleFrequenciesRecordRepository _scheduleFrequenciesRecordRepository;

        public ScheduleFrequenciesSeedingOperation(IScheduleFrequenciesRecordRepository scheduleFrequenciesRecordRepository)
        {
            _scheduleFrequenciesRecordRepository = scheduleFrequenciesRecordRepository;
        }

        /// <summary>
        /// Description and display order are applied only when the frequency is created. An
        /// existing frequency is returned with its stored values.
        /// </summary>
        public ScheduleFrequenciesRecord GetOrCreateScheduleFrequency(string internalName, string internalDescription, int? displayOrder)
        {
            var scheduleFrequency = GetScheduleFrequency(internalName);
            if (scheduleFrequency == null)
            {
                scheduleFrequency = new ScheduleFrequenciesRecord
                {
                    InternalName = internalName, 
                    InternalDescription = internalDescription,
                    DisplayOrder = displayOrder,
                };
                _scheduleFrequenciesRecordRepository.Save(scheduleFrequency);
            }
            return scheduleFrequency;
        }

        private ScheduleFrequenciesRecord GetScheduleFrequency(string internalName)
        {
            return _scheduleFrequenciesRecordRepository.GetByInternalName(internalName);
        }

        /// <summary>
        /// Reads but never creates. A frequency with the exact internal name Daily must already be
        /// stored, for example through GetOrCreateScheduleFrequency with that name, or a
        /// SeedingException is thrown.
        /// </summary>
        public ScheduleFrequenciesRecord GetDailyFrequency()
        {
            var frequency = GetScheduleFrequency("Daily");
            if (frequency == null)
            {
                throw new SeedingException("Unable to find daily frequency" );
            }
            return frequency;
        }
    }

}
