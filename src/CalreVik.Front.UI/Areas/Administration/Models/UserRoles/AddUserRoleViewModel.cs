/*
 * Holds a user's identifier and full name for the add-role popup; FullName is first and last name
 * joined by one space.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Areas.Administration.Models.UserRoles
{
    public class AddUserRoleViewModel
    {
        public long? Id { get; set; }
        public string FullName { get; set; }
        
        public void LoadUserForPopup(User user)
        {
            Id = user.Id.GetValueOrThrow();
            FullName = user.FirstName + " " + user.LastName;
        }
    }
}
