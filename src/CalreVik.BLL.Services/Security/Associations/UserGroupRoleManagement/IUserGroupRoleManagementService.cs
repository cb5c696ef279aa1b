using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.Security.Associations.UserGroupRoleManagement;

/// <summary>
/// Deletes role links of user groups and checks whether removing groups or members would leave some
/// access held by nobody.
/// </summary>
public interface IUserGroupRoleManagementService
{

    /// <summary>
    /// Function to delete all user group roles for a user group
    /// </summary>
    /// <param name="userGroupId">id of user group in user groups roles</param>
    /// <returns>return an enumerator of user_group_role delete info</returns>
    UserGroupRoleManagementResult DeleteUserGroupRolesForUserGroup(long userGroupId);

    /// <summary>
    /// The result leaves out child groups.
    /// </summary>
    IEnumerable<UserGroup> GetGroupsByApplicationFeaturesWithoutChilds(
        IEnumerable<ApplicationFeature> applicationFeature);
    /// <summary>
    /// Function to check whether we have another user group with the same access that the user_group that we want to delete
    /// </summary>
    /// <param name="userGroupId">id of the user Group</param>
    bool CheckIfAnotherGroupOrUserHaveSameSecurityAccessByDirect(long userGroupId);
    /// <summary>
    /// Function to check if we have another group or users with the same access that the user that we want to delete in a user_group
    /// </summary>
    /// <param name="userIdToDelete">id of the user that we want to delete in user_group</param>
    /// <param name="userGroupId">id of the user_group</param>
    bool CheckIfOtherUsersHaveSameSecurityAccessWhenDeletingUserInUserGroup(IEnumerable<long> userIdToDelete,
        IEnumerable<long> userGroupId);

    /// <summary>
    /// Checked before detaching child groups from a parent so the detach can be refused up front.
    /// </summary>
    bool CheckIfWeCanDeleteChildrenFromParent(long currentParentGroupId, List<long> children);
}

/// <summary>
/// List of all result possibles after the delete of user_group_role
/// </summary>
public enum UserGroupRoleManagementResultEnum
{
    /// <summary>
    /// userRoles list removal has been successful.
    /// </summary>
    [LocalizedDescription("Enum.EnumUserGroupRoleManagementResult", "deleteUserGroupRoleListSuccess")]
    DeleteListSuccess = 0,

    /// <summary>
    /// Something wrong happened during userRoles removal.
    /// </summary>
    [LocalizedDescription("Enum.EnumUserGroupRoleManagementResult", "deleteUserGroupRoleErrorCatch")]
    Error = 1
}
