/*
 * Contract for UserGroupRole entities. It offers reads by id, role, user group or domain, saves
 * and physical deletes, a duplicate-removal helper for a given list, and a method that turns a
 * role list into string pairs for notification.
 */
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.Framework.IoC;

namespace CalreVik.BLL.Core.Services.Abstractions
{
    [Contract]
    public interface IUserGroupRoleService
    {
        IEnumerable<UserGroupRole> GetAll();
        UserGroupRole GetById(long id, bool allowNonExisting = false);
        void ClearCache();

        void Save(UserGroupRole userGroupRole);
        void SaveList(IList<UserGroupRole> userGroupRoles);

        void DeletePhysical(UserGroupRole userGroupRole);
        void DeletePhysical(long userGroupRoleId);
        void DeleteListPhysical(IList<UserGroupRole> userGroupRoles);

        IEnumerable<UserGroupRole> GetByRoleId(long id);

        IEnumerable<UserGroupRole> GetForUserGroup(long? userGroupId);

        /// <summary>
        /// domainId is nullable, and GetForUserGroup likewise takes a nullable id.
        /// </summary>
        IEnumerable<UserGroupRole> GetForDomain(long? domainId);

        List<UserGroupRole> RemoveDuplicatesUserGroupRoles(List<UserGroupRole> userGroupRoles);

        /// <summary>
        /// Each result is a Tuple of two strings built from the given roles.
        /// </summary>
        IEnumerable<Tuple<string, string>> GetUserGroupRolesForNotification(List<UserGroupRole> userGroupRoles);
    }
}
