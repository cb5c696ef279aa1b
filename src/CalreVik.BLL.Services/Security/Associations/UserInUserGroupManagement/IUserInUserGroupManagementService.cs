using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.Security.Associations.UserInUserGroupManagement;

/// <summary>
/// Manage Deletion of associations between user and user group
/// </summary>
public interface IUserInUserGroupManagementService
{
    /// <summary>
    /// Remove all user groups children to the given user
    /// </summary>
    UserInUserGroupManagementResult RemoveUserFromUserGroups(long userId);

    /// <summary>
    /// Remove all user groups children to the given users list
    /// </summary>
    UserInUserGroupManagementResult RemoveUsersFromUserGroups(List<long> userIds);

    /// <summary>
    /// Remove all users children to the given user group
    /// </summary>
    UserInUserGroupManagementResult RemoveAllUsersFromUserGroup(long userGroupId);
}

/// <summary>
/// The numeric values are explicit, so keep them stable if they are stored or compared elsewhere.
/// </summary>
public enum UserInUserGroupManagementResultEnum
{
    /// <summary>
    /// userInUserGroup list removal has been successful
    /// </summary>
    [LocalizedDescription("Enum.EnumUserInUserGroupManagementResult", "deleteUserInUserGroupListSuccess")]
    DeleteListSuccess = 0,

    /// <summary>
    /// Something wrong happened during userInUserGroup removal
    /// </summary>
    [LocalizedDescription("Enum.EnumUserInUserGroupManagementResult", "deleteUserInUserGroupErrorCatch")]
    Error = 1
}
