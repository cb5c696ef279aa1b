/*
 * Repository for ActionsHistoriesRecord rows in the CalreVik7Entities context, with create and
 * update operations from the shared base class.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    public class ActionsHistoriesRecordRepository
        : CreateUpdateRepositoryBase<CalreVik7Entities,ActionsHistoriesRecord>
        , IActionsHistoriesRecordRepository
    {
        public ActionsHistoriesRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
            { }

        /// <summary>
        /// Looks a record up by ActionsHistoryId using the base GetFirst.
        /// </summary>
        public ActionsHistoriesRecord GetById(long id)
            => base.GetFirst(e => e.ActionsHistoryId == id);
    }
}
