/*
 * Read and create/update contract for UserGroupInUserGroupsRecord, with an id lookup and an
 * association lookup by two group ids.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IUserGroupInUserGroupsRecordRepository : IReadDataRepository<UserGroupInUserGroupsRecord>, ICreateUpdateDataRepository<UserGroupInUserGroupsRecord>
    {
        public UserGroupInUserGroupsRecord GetById(long id);
        /// <summary>
        /// Both arguments are long, so swapping parent and child compiles without error.
        /// </summary>
        public UserGroupInUserGroupsRecord GetAssociation(long parentUserGroupId, long childUserGroupId);
    }
}
