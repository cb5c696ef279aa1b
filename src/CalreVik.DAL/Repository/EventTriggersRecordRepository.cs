/*
 * Fetches an event trigger record by its EventTriggerId through the base GetFirst. Any other reads
 * and writes come from the generic create/update base.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    public class EventTriggersRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, EventTriggersRecord>, IEventTriggersRecordRepository
    {
        public EventTriggersRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider) { }

        public EventTriggersRecord GetById(long id)
        {
            return GetFirst(e => e.EventTriggerId == id);
        }
    }
}
