/*
 * Row model for a user's group memberships: Load takes both identifiers from the association and
 * the name and group identifier from the separate UserGroup, without checking that the two belong
 * together.
 */
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Security.Associations;

namespace CalreVik.Front.UI.Areas.Administration.Models.UserInUserGroups
{
    public class UserInUserGroupsGridViewModel
    {
        public long? UserInUserGroupId { get; set; }
        public long? UserId { get; set; }
        public string? Name { get; set; }
        public long? UserGroupId { get; set; }

        public void Load(UserInUserGroup userInUserGroup, UserGroup userGroup)
        {
            UserInUserGroupId = userInUserGroup.Id;
            UserId = userInUserGroup.UserId;
            Name = userGroup.GetLabel();
            UserGroupId = userGroup.Id;
        }
    }
}
