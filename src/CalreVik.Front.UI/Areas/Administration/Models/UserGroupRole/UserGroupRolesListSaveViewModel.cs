using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Administration.Models.UserGroupRole
{
    /// <summary>
    /// Save user group role view model
    /// </summary>
    public class UserGroupRolesListSaveViewModel
    {
        /// <summary>
        /// Batch of role assignments posted in one save; each entry names a domain, a role and a
        /// group.
        /// </summary>
        public List<UserGroupRolesSaveViewModel> ListUserGroupRoles { get; set; }
    }
}
