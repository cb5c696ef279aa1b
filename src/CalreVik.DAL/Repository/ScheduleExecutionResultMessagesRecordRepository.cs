/*
 * Reads ScheduleExecutionResultMessagesRecord rows through the shared create/update repository
 * base, either by key or by internal name.
 */
using LinqKit;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;


namespace CalreVik.DAL.Repository
{
    public class ScheduleExecutionResultMessagesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, ScheduleExecutionResultMessagesRecord>, IScheduleExecutionResultMessagesRecordRepository
    {
        public ScheduleExecutionResultMessagesRecordRepository(CalreVikContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        /// <summary>
        /// Passes the key comparison to the base GetFirst. The nullable result covers an id with no
        /// row.
        /// </summary>
        public ScheduleExecutionResultMessagesRecord? GetById(long id)
        {
            return GetFirst(e => e.ScheduleExecutionResultMessageId == id);
        }

        /// <summary>
        /// Compares internalName with the InternalName column by plain equality. If several rows
        /// share a name, the base GetFirst decides which one comes back.
        /// </summary>
        public ScheduleExecutionResultMessagesRecord? GetByInternalName(string internalName)
        {
            return GetFirst(e => e.InternalName == internalName);
        }
    }
}
