using CalreVik.BLL.Core.Entities.Security;

namespace CalreVik.Front.UI.Areas.Administration.Models.Roles
{
    /// <summary>
    /// Role grid model.
    /// </summary>
    public class RoleGridViewModel
    {
        /// <summary>
        /// Identifier.
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Role name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Indicates whether the role is deletable by a user.
        /// </summary>
        public bool UserDeletable { get; set; }

        /// <summary>
        /// Loads values from a role.
        /// </summary>
        /// <param name="role"></param>
        public void LoadRole(Role role)
        {
            // A role without an id becomes 0 here.
            this.Id = role.Id.GetValueOrDefault();
            this.Name = role.GetLabel();
            this.Description = role.GetDescription();
            this.UserDeletable = role.UserDeletable;
        }
    }
}
