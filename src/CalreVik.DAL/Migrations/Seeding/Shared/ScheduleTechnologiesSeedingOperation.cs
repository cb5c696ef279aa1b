/*
 * Get-or-create for schedule technologies keyed by internal name. A missing technology is built
 * from the given name, description, display order, category and job names, saved and returned. An
 * existing one is returned as stored. GetScheduleTechnology is also public, for plain lookups.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.DAL.Migrations.Seeding.Shared
{
    public class ScheduleTechnologiesSeedingOperation : IScheduleTechnologiesSeedingOperation
    {
        private readonly IScheduleTechnologiesRecordRepository _scheduleTechnologiesRepository;

        public ScheduleTechnologiesSeedingOperation(IScheduleTechnologiesRecordRepository scheduleTechnologiesRepository)
        {
            _scheduleTechnologiesRepository = scheduleTechnologiesRepository;
        }

        /// <summary>
        /// categoryName goes to CategoryInternalName and jobName to JobInternalName.
        /// DefaultScheduleAgentId starts as null, so a new technology has no default agent. All of
        /// these apply only on creation.
        /// </summary>
        public ScheduleTechnologiesRecord GetOrCreateScheduleTechnology(string internalName, string internalDescription, int? displayOrder, string categoryName, string jobName)
        {
            var scheduleTechnologies = GetScheduleTechnology(internalName);
            if (scheduleTechnologies == null)
            {
                scheduleTechnologies = new ScheduleTechnologiesRecord
                {
                    InternalName = internalName,
                    InternalDescription = internalDescription,
                    DisplayOrder = displayOrder,
                    JobInternalName = jobName,
                    CategoryInternalName = categoryName,
                    DefaultScheduleAgentId = null,
                };
                _scheduleTechnologiesRepository.Save(scheduleTechnologies);
            }
            return scheduleTechnologies;
        }

        /// <summary>
        /// Returns whatever GetByInternalName yields. The get-or-create path above treats null as
        /// not found.
        /// </summary>
        public ScheduleTechnologiesRecord GetScheduleTechnology(string internalName)
        {
            return _scheduleTechnologiesRepository.GetByInternalName(internalName);
        }
    }
}
