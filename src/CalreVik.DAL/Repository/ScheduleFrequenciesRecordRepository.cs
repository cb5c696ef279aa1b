/*
 * Loads schedule frequency records by numeric id or by internal name. Each lookup builds one
 * equality predicate and passes it to the base class's GetFirst, and the repository holds no state
 * beyond what the base keeps.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    /// <summary>
    /// Class providing all the methods for dealing with database in ScheduleFrequencyRepository
    /// </summary>
    public class ScheduleFrequenciesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, ScheduleFrequenciesRecord>,
        IScheduleFrequenciesRecordRepository
    {
        public ScheduleFrequenciesRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }
        public ScheduleFrequenciesRecord GetById(long id)
        {
            return GetFirst(e => e.ScheduleFrequencyId == id);
        }
        /// <summary>
        /// InternalName is compared with plain equality against the given string.
        /// </summary>
        public ScheduleFrequenciesRecord GetByInternalName(string internalName)
        {
            return GetFirst(e => e.InternalName == internalName);
        }
    }
}
