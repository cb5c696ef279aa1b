/*
 * Read and create/update contract for RoleRightFeaturesRecord, with lookups by id and by a role id
 * paired with a feature id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IRoleRightFeaturesRecordRepository : IReadDataRepository<RoleRightFeaturesRecord>, ICreateUpdateDataRepository<RoleRightFeaturesRecord>
    {
        public RoleRightFeaturesRecord GetById(long id);
        public RoleRightFeaturesRecord GetByRoleAndFeatureId(long roleId, long featureId);
    }
}
