/*
 * Carries only the current domain id for the user group role window.
 */
namespace CalreVik.Front.UI.Areas.Administration.Models.Domains
{
    public class UserGroupRoleWindowViewModel
    {
        public long CurrentDomainId { get; set; }
    }
}
