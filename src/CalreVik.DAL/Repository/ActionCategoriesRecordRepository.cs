/*
 * Repository for ActionCategoriesRecord rows in the CalreVik7Entities context that the provider
 * supplies, with create and update operations from the shared base.
 */
using CalreVik.Framework.DAL.EF6;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.DAL.Repository
{
    public class ActionCategoriesRecordRepository
        : CreateUpdateRepositoryBase<CalreVik7Entities,ActionCategoriesRecord>
        , IActionCategoriesRecordRepository
    {
        public ActionCategoriesRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
            { }

        /// <summary>
        /// Looks a record up by ActionCategoryId using the base GetFirst.
        /// </summary>
        public ActionCategoriesRecord GetById(long id)
            => base.GetFirst(e => e.ActionCategoryId == id);
    }
}
