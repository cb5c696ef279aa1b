namespace CalreVik.BLL.Services.Security.Associations.UserInUserGroupManagement;

/// <summary>
/// Result of a userInUserGroup management action
/// </summary>
public class UserInUserGroupManagementResult
{
    /// <summary>
    /// Result of action
    /// </summary>
    public UserInUserGroupManagementResultEnum UserInUserGroupManagementResultEnum { get; set; }

}
