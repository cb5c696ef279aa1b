namespace CalreVik.BLL.Services.Security.Associations.UserGroupRoleManagement;

/// <summary>
/// Result of a userGroupRole management action
/// </summary>
public class UserGroupRoleManagementResult
{
    /// <summary>
    /// Result of action
    /// </summary>
    public UserGroupRoleManagementResultEnum UserGroupRoleManagementResultEnum { get; set; }
}
