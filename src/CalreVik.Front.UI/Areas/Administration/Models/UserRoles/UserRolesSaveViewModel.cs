/*
 * One user-role assignment to save: a user identifier, a role identifier and a domain identifier.
 */
namespace CalreVik.Front.UI.Areas.Administration.Models.UserRoles;

public class UserRolesSaveViewModel
{
    public UserRolesSaveViewModel() { }

    public long UserId { get; set; }
    public long RoleId { get; set; }
    public long DomainId { get; set; }
}
