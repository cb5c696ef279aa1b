using CalreVik.BLL.Core.Services.Abstractions;

namespace CalreVik.Front.UI.Areas.Administration.Models.UserGroupRole
{
    /// <summary>
    /// User or userGroup roles.
    /// </summary>
    public class UserOrUserGroupRoleViewModel
    {
        //Service for role
        private readonly IRoleService _roleService;

        /// <summary>
        /// Method for dependencies
        /// </summary>
        /// <param name="roleService"></param>
        public UserOrUserGroupRoleViewModel(IRoleService roleService)
        {
            // The role service is required because Load resolves the role label.
            _roleService = roleService;
        }

        /// <summary>
        /// Load user group role.
        /// </summary>
        public void Load(long roleId, string itemId, string itemName, string type, long userRoleId)
        {
            // One row type serves both users and groups; Type says which, and ItemId is a string
            // so both kinds of key fit.
            this.Type = type;
            this.ItemId = itemId;
            this.ItemName = itemName;
            this.RoleId = roleId;
            // Performs a service lookup per call; an unknown role id makes GetLabel throw.
            this.RoleName = _roleService.GetById(roleId).GetLabel();
            // Holds the id of the association record, not of the user or group, so it is the key
            // used to remove this row.
            this.UserRoleOrUserGroupRoleId = userRoleId;
        }

        /// <summary>
        /// User or group (type)
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Id of user or group.
        /// </summary>
        public string ItemId { get; set; }

        /// <summary>
        /// Name of user or group.
        /// </summary>
        public string ItemName { get; set; }

        /// <summary>
        /// Role name.
        /// </summary>
        public string RoleName { get; set; }

        /// <summary>
        /// Role identifier.
        /// </summary>
        public long RoleId { get; set; }

        /// <summary>
        /// Identifier of the user role or user group role.
        /// </summary>
        public long UserRoleOrUserGroupRoleId { get; set; }
    }
}
