/*
 * Adds a lookup by ScheduleExecutionDetailHistoryId to the shared create/update repository base
 * for ScheduleExecutionDetailHistoriesRecord rows.
 */
using LinqKit;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;


namespace CalreVik.DAL.Repository
{
    public class ScheduleExecutionDetailHistoriesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, ScheduleExecutionDetailHistoriesRecord>, IScheduleExecutionDetailHistoriesRecordRepository
    {
        public ScheduleExecutionDetailHistoriesRecordRepository(CalreVikContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        /// <summary>
        /// Compares the id with ScheduleExecutionDetailHistoryId alone and hands that predicate to
        /// the base GetFirst. The nullable result allows for a missing row.
        /// </summary>
        public ScheduleExecutionDetailHistoriesRecord? GetById(long id)
        {
            return GetFirst(e => e.ScheduleExecutionDetailHistoryId == id);
        }
    }
}
