/*
 * Wraps a list of user-role assignments that are posted together for saving.
 */
namespace CalreVik.Front.UI.Areas.Administration.Models.UserRoles
{
    public class UserRolesListSaveViewModel
    {
        public List<UserRolesSaveViewModel> ListUserRoles { get; set; }
    }
}
