/*
 * Adds a lookup by ScheduleExecutionHistoryId to the shared create/update repository base for
 * ScheduleExecutionHistoriesRecord rows.
 */
using LinqKit;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;


namespace CalreVik.DAL.Repository
{
    public class ScheduleExecutionHistoriesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, ScheduleExecutionHistoriesRecord>, IScheduleExecutionHistoriesRecordRepository
    {
        public ScheduleExecutionHistoriesRecordRepository(CalreVikContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        /// <summary>
        /// Hands the key comparison to the base GetFirst. The nullable return type leaves room for
        /// an id with no matching row.
        /// </summary>
        public ScheduleExecutionHistoriesRecord? GetById(long id)
        {
            return GetFirst(e => e.ScheduleExecutionHistoryId == id);
        }
    }
}
