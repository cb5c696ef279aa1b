namespace CalreVik.BLL.Services.Security.RoleManagement;

public class RolesManageResult
{
    public string RoleName { get; set; }
    public long RoleId { get; set; }
    public RoleManageResultEnum ActionStatus { get; set; }
    /// <summary>
    /// Ids of users who were given the default role because they had no other role left.
    /// </summary>
    public List<long> UserWithDefaultRight { get; set; } = new List<long>();
    /// <summary>
    /// True when the role was removed, so the portal menu built from the roles' rights must be rebuilt.
    /// </summary>
    public bool RefreshPortal { get; set; }
}
