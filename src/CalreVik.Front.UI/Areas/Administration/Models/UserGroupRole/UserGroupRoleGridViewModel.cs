using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Common;

namespace CalreVik.Front.UI.Areas.Administration.Models.UserGroupRole
{
    /// <summary>
    /// RBAC view model for a user group.
    /// </summary>
    public class UserGroupRoleGridViewModel
    {
        //Service for domain.
        private readonly IDomainService _domainService;

        //Service for role.
        private readonly IRoleService _roleService;

        //Service for user group.
        private readonly IUserGroupService _userGroupService;

        /// <summary>
        /// Empty constructor;
        /// </summary>
        public UserGroupRoleGridViewModel() { }

        /// <summary>
        /// Constructor with services.
        /// </summary>
        /// <param name="domainService"></param>
        /// <param name="roleService"></param>
        /// <param name="userGroupService"></param>
        public UserGroupRoleGridViewModel(IDomainService domainService, IRoleService roleService,
            IUserGroupService userGroupService)
        {
            // The parameterless constructor leaves these services null, so only an instance built
            // here can call the Load methods.
            _domainService = domainService;
            _roleService = roleService;
            _userGroupService = userGroupService;
        }

        /// <summary>
        /// Loads all items for user group.
        /// </summary>
        /// <param name="userGroupRole"></param>
        public void LoadForUserGroup(CalreVik.BLL.Core.Entities.Security.Associations.UserGroupRole userGroupRole)
        {
            // Fills the role and domain columns only; UserGroupId and UserGroupName keep their
            // defaults because the grid is already scoped to one group.
            this.Id = userGroupRole.Id;
            // Each label costs one service lookup per row, and a role id that resolves to nothing
            // makes GetLabel throw.
            this.RoleName = _roleService.GetById(userGroupRole.RoleId).GetLabel();
            this.RoleId = userGroupRole.RoleId;
            // DomainId is nullable, so this lookup receives whatever the association holds,
            // including null.
            this.DomainName = _domainService.GetById(userGroupRole.DomainId).GetLabel();
            this.DomainId = userGroupRole.DomainId;
        }

        /// <summary>
        /// Loads all items for a domain.
        /// </summary>
        /// <param name="userGroupRole"></param>
        public void LoadForDomain(CalreVik.BLL.Core.Entities.Security.Associations.UserGroupRole userGroupRole)
        {
            // Fills the role and user group columns only; DomainName stays unset because the grid
            // is already scoped to one domain.
            this.Id = userGroupRole.Id;
            this.RoleId = userGroupRole.RoleId;
            this.UserGroupId = userGroupRole.UserGroupId;
            this.RoleName = _roleService.GetById(userGroupRole.RoleId).GetLabel();
            this.UserGroupName = _userGroupService.GetById(userGroupRole.UserGroupId).GetLabel();
        }

        /// <summary>
        /// Identifier.
        /// </summary>
        public long? Id { get; set; }

        /// <summary>
        /// User group identifier.
        /// </summary>
        public long UserGroupId { get; set; }

        /// <summary>
        /// User group name.
        /// </summary>
        public string UserGroupName { get; set; }

        /// <summary>
        /// Role name.
        /// </summary>
        public string RoleName { get; set; }

        /// <summary>
        /// Role identifier.
        /// </summary>
        public long RoleId { get; set; }

        /// <summary>
        /// Domain name.
        /// </summary>
        public string DomainName { get; set; }

        /// <summary>
        /// Domain identifier.
        /// </summary>
        public long? DomainId { get; set; }
    }
}
