/*
 * Loads schedule records by ScheduleId. The lookup passes a single equality predicate to the
 * inherited GetFirst, and the constructor only hands the context provider to the base class.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    /// <summary>
    /// Class providing all the methods for dealing with database in ScheduleRepository
    /// </summary>
    public class SchedulesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, SchedulesRecord>,
        ISchedulesRecordRepository
    {
        public SchedulesRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }
        public SchedulesRecord GetById(long id)
        {
            return GetFirst(e => e.ScheduleId == id);
        }
    }
}
