namespace CalreVik.BLL.Services.Security.UserGroupManagement;

/// <summary>
/// Outcome of one user group operation.
/// </summary>
public class UserGroupManageResult
{
    public long? UserGroupId { get; set; }
    public string UserGroupName { get; set; }
    public UserGroupManageResultEnum ActionStatus { get; set; }
}
