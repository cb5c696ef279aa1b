/*
 * Holds a user's identifier and display name for the add-to-group window; FullName joins first and
 * last name with one space, and a null part counts as empty.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Areas.Administration.Models.UserInUserGroups
{
    public class AddUserInUserGroupsViewModel
    {
        public long? UserId { get; set; }
        public string FullName { get; set; }

        public void LoadUserForWindow(User user)
        {
            UserId = user.Id.GetValueOrThrow();
            FullName = user.FirstName + " " + user.LastName;
        }
    }
}
