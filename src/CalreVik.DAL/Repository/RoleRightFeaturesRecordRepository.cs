/*
 * Reads RoleRightFeaturesRecord rows through the shared create/update repository base, either by
 * key or by a role and feature pair.
 */
using LinqKit;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;


namespace CalreVik.DAL.Repository
{
    public class RoleRightFeaturesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, RoleRightFeaturesRecord>, IRoleRightFeaturesRecordRepository
    {
        public RoleRightFeaturesRecordRepository(CalreVikContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        public RoleRightFeaturesRecord? GetById(long id)
        {
            return GetFirst(e => e.RoleRightFeatureId == id);
        }

        /// <summary>
        /// Both ids must match on the same row. If several rows share the pair, the base GetFirst
        /// decides which one comes back.
        /// </summary>
        public RoleRightFeaturesRecord? GetByRoleAndFeatureId(long roleId, long featureId)
        {
            return GetFirst(e => e.RoleId == roleId && e.ApplicationFeatureId == featureId);
        }
    }
}
