/*
 * Read and create/update contract for UserGroupRolesRecord, with an id lookup, a sequence query by
 * role id and an association lookup.
 */
using System.Collections.Generic;
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IUserGroupRolesRecordRepository : IReadDataRepository<UserGroupRolesRecord>, ICreateUpdateDataRepository<UserGroupRolesRecord>
    {
        public UserGroupRolesRecord GetById(long id);
        /// <summary>
        /// Returns IEnumerable rather than a list, so callers get no Count or indexer without
        /// materializing it.
        /// </summary>
        public IEnumerable<UserGroupRolesRecord> GetByRoleId(long id);
        public UserGroupRolesRecord GetAssociation(long userGroupId, long roleId, long domainId);
    }
}
