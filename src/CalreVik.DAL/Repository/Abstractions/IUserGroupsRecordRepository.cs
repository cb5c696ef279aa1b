/*
 * Read and create/update contract for UserGroupsRecord, with lookups by long id and by a group
 * name string.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IUserGroupsRecordRepository : IReadDataRepository<UserGroupsRecord>, ICreateUpdateDataRepository<UserGroupsRecord>
    {
        public UserGroupsRecord GetById(long id);
        public UserGroupsRecord GetByInternalName(string userGroupName);
    }
}
