/*
 * Carries only the identifier of the currently selected user group.
 */
namespace CalreVik.Front.UI.Areas.Administration.Models.UserGroupRole
{
    public class UserGroupRoleActionViewModel
    {
        public long CurrentGroup { get; set; }
    }
}
