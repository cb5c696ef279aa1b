/*
 * Read and create/update contract for RoleRightMetadataRecord, with an id lookup and a lookup
 * keyed on three ids.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IRoleRightMetadataRecordRepository : IReadDataRepository<RoleRightMetadataRecord>, ICreateUpdateDataRepository<RoleRightMetadataRecord>
    {
        public RoleRightMetadataRecord GetById(long id);
        /// <summary>
        /// All three ids are required, including fieldCategoryId, which the method name leaves out.
        /// </summary>
        public RoleRightMetadataRecord GetByRoleAndMetadataTypeId(long roleId, long metadataTypeId, long fieldCategoryId);
    }
}
