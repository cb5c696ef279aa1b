/*
 * Option model for the user-group multi-select: LoadUserGroupsForMultiSelect takes the group's
 * label and stores its identifier as text, so 42 becomes "42".
 */
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Areas.Administration.Models.UserInUserGroups
{
    public class UserGroupsMultiSelectViewModel
    {
        public UserGroupsMultiSelectViewModel()
        {
        }

        public string UserGroupLabel { get; set; }
        public string UserGroupId { get; set; }

        public void LoadUserGroupsForMultiSelect(UserGroup userGroup)
        {
            UserGroupLabel = userGroup.GetLabel();
            UserGroupId = userGroup.Id.GetValueOrThrow().ToString();
        }
    }
}
