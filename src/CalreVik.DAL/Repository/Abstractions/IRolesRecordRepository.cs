/*
 * Read, create/update and deletable-entity read contract for RolesRecord, with lookups by long id
 * and by internal name.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IRolesRecordRepository : IReadDataRepository<RolesRecord>, ICreateUpdateDataRepository<RolesRecord>, IReadDeletableEntityRepository<RolesRecord>
    {
        public RolesRecord GetById(long id);
        public RolesRecord GetByInternalName(string roleName);
    }
}
