/*
 * Fetches schedule execution result status records by numeric key or by internal name. It builds a
 * predicate for each lookup and hands it to the base class's GetFirst. All data access goes
 * through the base and the provider it receives, and the class keeps no state of its own.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    /// <summary>
    /// Class providing all the methods for dealing with database in ScheduleExecutionResultStatusRepository
    /// </summary>
    public class ScheduleExecutionResultStatusesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, ScheduleExecutionResultStatusesRecord>,
        IScheduleExecutionResultStatusesRecordRepository
    {
        /// <summary>
        /// The provider is only passed on to the base class.
        /// </summary>
        public ScheduleExecutionResultStatusesRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }
        public ScheduleExecutionResultStatusesRecord GetById(long id)
        {
            return GetFirst(e => e.ScheduleExecutionResultStatusId == id);
        }
        /// <summary>
        /// The predicate compares InternalName with plain equality against the given string.
        /// </summary>
        public ScheduleExecutionResultStatusesRecord GetByInternalName(string internalName)
        {
            return GetFirst(e => e.InternalName == internalName);
        }
    }
}
