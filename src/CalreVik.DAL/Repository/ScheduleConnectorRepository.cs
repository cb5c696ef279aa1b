/*
 * Adds a lookup by ScheduleConnectorId to the shared create/update repository base for
 * ScheduleConnectorRecord rows.
 */
using LinqKit;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;


namespace CalreVik.DAL.Repository
{
    public class ScheduleConnectorRepository : CreateUpdateRepositoryBase<CalreVik7Entities, ScheduleConnectorRecord>, IScheduleConnectorRepository
    {
        public ScheduleConnectorRepository(CalreVikContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        /// <summary>
        /// Passes the key comparison to the base GetFirst. The nullable result covers an id with no
        /// row.
        /// </summary>
        public ScheduleConnectorRecord? GetById(long id)
        {
            return GetFirst(e => e.ScheduleConnectorId == id);
        }
    }
}
