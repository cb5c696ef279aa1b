/*
 * Looks up schedule execution status records, either by primary key or by their internal name.
 * Each method passes a single equality predicate to the inherited GetFirst, and all data access is
 * left to CreateUpdateRepositoryBase.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    /// <summary>
    /// Class providing all the methods for dealing with database in ScheduleExecutionStatusRepository
    /// </summary>
    public class ScheduleExecutionStatusesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, ScheduleExecutionStatusesRecord>,
        IScheduleExecutionStatusesRecordRepository
    {
        public ScheduleExecutionStatusesRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }
        public ScheduleExecutionStatusesRecord GetById(long id)
        {
            return GetFirst(e => e.ScheduleExecutionStatusId == id);
        }
        /// <summary>
        /// The match on InternalName is plain equality against the given string.
        /// </summary>
        public ScheduleExecutionStatusesRecord GetByInternalName(string internalName)
        {
            return GetFirst(e => e.InternalName == internalName);
        }
    }
}
