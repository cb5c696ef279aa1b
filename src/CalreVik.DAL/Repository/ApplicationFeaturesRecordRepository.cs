/*
 * Repository for ApplicationFeaturesRecord rows in the CalreVik7Entities context, with lookups by
 * id, by internal name, or by category.
 */
using System.Collections.Generic;

using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    public class ApplicationFeaturesRecordRepository
        : CreateUpdateRepositoryBase<CalreVik7Entities,ApplicationFeaturesRecord>
        , IApplicationFeaturesRecordRepository
    {
        public ApplicationFeaturesRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
            { }

        public ApplicationFeaturesRecord GetById(long id)
            => base.GetFirst(e => e.ApplicationFeatureId == id);
        public ApplicationFeaturesRecord GetByName(string name)
            => base.GetFirst(e => e.InternalName == name);
        /// <summary>
        /// A null categoryId makes the first clause true for every row, so all features are
        /// returned. Otherwise only rows in that category are returned. A default
        /// PaginationCriteria is passed on to the base GetList.
        /// </summary>
        public IEnumerable<ApplicationFeaturesRecord> GetByCategory(long? categoryId)
            => base.GetList(t => categoryId == null || t.ApplicationFeatureCategoryId == categoryId.Value, default(CalreVik.Framework.Criteria.Criteria.PaginationCriteria));
    }
}
