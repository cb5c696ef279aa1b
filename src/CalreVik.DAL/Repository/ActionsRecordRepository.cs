/*
 * Repository for ActionsRecord rows in the CalreVik7Entities context, with create and update
 * operations from the shared base.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    public class ActionsRecordRepository
        : CreateUpdateRepositoryBase<CalreVik7Entities,ActionsRecord>
        , IActionsRecordRepository
    {
        public ActionsRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
            { }

        /// <summary>
        /// Looks a record up by ActionId.
        /// </summary>
        public ActionsRecord GetById(long id)
            => base.GetFirst(e => e.ActionId == id);
    }
}
