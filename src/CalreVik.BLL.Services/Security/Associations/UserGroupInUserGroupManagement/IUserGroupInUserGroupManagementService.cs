using CalreVik.BLL.Services.Globalization.Attributes;
namespace CalreVik.BLL.Services.Security.Associations.UserGroupInUserGroupManagement;
/// <summary>
/// Manages deletion of nesting links between user groups and checks whether a parent link may be
/// removed.
/// </summary>
public interface IUserGroupInUserGroupManagementService
{
    /// <summary>
    /// Function to delete all user group in user group for all user groups
    /// </summary>
    /// <param name="userGroupId">id of user group in user groups</param>
    /// <returns>return an enumerator of user_group_in_user_group delete info</returns>
    UserGroupInUserGroupManagementResult DeleteUserGroupInUserGroupForUserGroup(long userGroupId);

    /// <summary>
    /// Checked before removing parent links from a group, so the removal can be refused up front.
    /// </summary>
    bool CheckIfPossibleToRemoveParentByChildren(long currentParentGroupId, List<long> parentsId);
}

/// <summary>
/// The numeric values are explicit, so keep them stable if they are stored or compared elsewhere.
/// </summary>
public enum UserGroupInUserGroupManagementResultEnum
{
    /// <summary>
    /// User group in user group list removal has been successful.
    /// </summary>
    [LocalizedDescription("Enum.EnumUserInUserGroupManagementResult", "deleteUserGroupInUserGroupListSuccess")]
    DeleteListSuccess = 0,

    /// <summary>
    /// Something wrong happened during user group in user group removal.
    /// </summary>
    [LocalizedDescription("Enum.EnumUserInUserGroupManagementResult", "deleteUserGroupInUserGroupErrorCatch")]
    Error = 1
}
