/*
 * Contract for UserRole entities. It offers reads by id, role, user or domain, ClearCache, saves
 * and physical deletes, a duplicate-removal helper, and id-level queries that map user roles to
 * role ids and a role-and-domain pair to user ids.
 */
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.Framework.IoC;

namespace CalreVik.BLL.Core.Services.Abstractions
{
    [Contract]
    public interface IUserRoleService
    {
        IEnumerable<UserRole> GetAll();
        UserRole GetById(long id, bool allowNonExisting = false);
        IEnumerable<UserRole> GetByRoleId(long id);
        IEnumerable<long> GetRolesIds(IEnumerable<long> userRoleIds);

        void ClearCache();

        void Save(UserRole userRole);
        void SaveList(IList<UserRole> userRoles);

        void DeletePhysical(UserRole userRole);
        void DeleteListPhysical(IList<UserRole> userRoles);

        IEnumerable<UserRole> GetForUser(long? userId);

        IEnumerable<UserRole> GetForDomain(long? domainId);

        List<UserRole> RemoveDuplicatesUserRoles(List<UserRole> userRoles);
        /// <summary>
        /// Both roleId and domainId are required here, unlike GetForDomain, which takes a nullable
        /// domain id.
        /// </summary>
        List<long> GetUserIdsForRoleDomain(long roleId, long domainId);
    }
}
