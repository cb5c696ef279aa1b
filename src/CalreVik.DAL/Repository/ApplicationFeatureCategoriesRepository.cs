/*
 * Repository for ApplicationFeatureCategoriesRecord rows in the CalreVik7Entities context, with
 * lookups by id or by internal name.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    public class ApplicationFeatureCategoriesRepository
        : CreateUpdateRepositoryBase<CalreVik7Entities,ApplicationFeatureCategoriesRecord>
        , IApplicationFeatureCategoriesRepository
    {
        public ApplicationFeatureCategoriesRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
            { }

        public ApplicationFeatureCategoriesRecord GetById(long id)
            => base.GetFirst(e => e.ApplicationFeatureCategoryId == id);
        /// <summary>
        /// Matches InternalName by exact equality and returns the first hit from the base GetFirst.
        /// </summary>
        public ApplicationFeatureCategoriesRecord GetByName(string name)
            => base.GetFirst(e => e.InternalName == name);
    }
}
