using CalreVik.BLL.Core.Entities.Security;

namespace CalreVik.Front.UI.Areas.Administration.Models.UserGroupInUserGroups
{
    /// <summary>
    /// View model for users in group user grid.
    /// </summary>
    public class UserGroupGridViewModel
    {
        /// <summary>
        /// Empty constructor.
        /// </summary>
        public UserGroupGridViewModel() { }

        /// <summary>
        /// Specific constructor.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        public UserGroupGridViewModel(long id, string name)
        {
            // Lets a grid row be built from plain values without loading the entity.
            this.Id = id;
            this.Name = name;
        }

        /// <summary>
        /// Identifier.
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Load method.
        /// </summary>
        /// <param name="userGroup"></param>
        public void Load(UserGroup userGroup)
        {
            // Value throws if the group has no identifier, so only persisted groups can be loaded.
            Id = userGroup.Id.Value;
            Name = userGroup.GetLabel();
        }
    }
}
