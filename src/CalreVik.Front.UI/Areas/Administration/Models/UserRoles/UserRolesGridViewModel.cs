/*
 * Row model for a user's role grid: LoadUserRole copies identifiers, labels and internal names
 * from a UserRole and its Role and Domain navigation objects.
 */
using CalreVik.BLL.Core.Entities.Security.Associations;

namespace CalreVik.Front.UI.Areas.Administration.Models.UserRoles
{
    public class UserRolesGridViewModel
    {
        public long? UserRoleId { get; set; }
        public string RoleName { get; set; }
        public long? RoleId { get; set; }
        public string DomainName { get; set; }
        public long? DomainId { get; set; }
        public string RoleInternalName { get; set; }
        public string DomainInternalName { get; set; }

        public void LoadUserRole(UserRole userRole)
        {
            UserRoleId = userRole.Id;
            RoleId = userRole.RoleId;
            // Role and Domain are dereferenced without null checks, so both must be loaded on the
            // UserRole or this throws NullReferenceException.
            RoleName = userRole.Role.GetLabel();
            RoleInternalName = userRole.Role.InternalName;
            DomainInternalName = userRole.Domain.InternalName;
            var domain = userRole.Domain;
            DomainId = domain.Id;
            DomainName = domain.GetLabel();
        }
    }
}
