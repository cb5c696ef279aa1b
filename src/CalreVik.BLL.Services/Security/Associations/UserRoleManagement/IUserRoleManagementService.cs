using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.Security.Associations.UserRoleManagement;

/// <summary>
/// Manage Deletion of associations between users, user roles and domains.
/// </summary>
public interface IUserRoleManagementService
{
    /// <summary>
    /// Removes all domains and roles attached to a given user.
    /// </summary>
    /// <param name="userId">The user who's userRoles we want to remove.</param>
    /// <returns>A <see cref="UserRoleManagementResultEnum"/> depending on the success of the operation.</returns>
    UserRoleManagementResult DeleteUserRolesForUser(long userId);

    /// <summary>
    /// Removes all domains and roles attached to the givens user.
    /// </summary>
    /// <param name="userIds">A user id list.</param>
    /// <returns>A <see cref="UserRoleManagementResultEnum"/> depending on the success of the operation.</returns>
    UserRoleManagementResult DeleteUserRolesForUsers(List<long> userIds);
    /// <summary>
    /// Removes users roles for a given domain.
    /// </summary>
    /// <param name="userRoleId">The user role we want to remove from the given domain.</param>
    /// <returns>A <see cref="UserRoleManagementResultEnum"/> depending on the success of the operation.</returns>
    UserRoleManagementResult DeleteUserRolesForDomain(long userRoleId);

    /// <summary>
    /// Checked before deleting users, so a removal that would leave some access held by nobody can
    /// be refused.
    /// </summary>
    bool CheckIfOtherUsersHaveSameSecurityAccess(IEnumerable<long> userIdToDelete);
    /// <summary>
    /// This check takes user role ids rather than user ids.
    /// </summary>
    bool CheckIfOtherUsersHaveSameSecurityAccessByRoles(IEnumerable<long> userRolesIdsToDelete);

    /// <summary>
    /// Can run after a user's roles are deleted so the user is not left without a role.
    /// </summary>
    void AddDefaultUserRoleForUser(long userId);
}

/// <summary>
/// List of all result possibles after the deletion of user userRoles
/// </summary>
public enum UserRoleManagementResultEnum
{
    /// <summary>
    /// userRoles list removal has been successful.
    /// </summary>
    [LocalizedDescription("Enum.EnumUserRoleManagementResult", "deleteUserRolesListSuccess")]
    DeleteListSuccess = 0,

    /// <summary>
    /// Something wrong happened during userRoles removal.
    /// </summary>
    [LocalizedDescription("Enum.EnumUserRoleManagementResult", "deleteUserRolesErrorCatch")]
    Error = 1
}
