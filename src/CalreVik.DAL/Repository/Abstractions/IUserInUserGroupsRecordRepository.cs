/*
 * Read and create/update contract for UserInUserGroupsRecord, extended with one lookup by a long
 * id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IUserInUserGroupsRecordRepository : IReadDataRepository<UserInUserGroupsRecord>, ICreateUpdateDataRepository<UserInUserGroupsRecord>
    {
        public UserInUserGroupsRecord GetById(long id);
    }
}
