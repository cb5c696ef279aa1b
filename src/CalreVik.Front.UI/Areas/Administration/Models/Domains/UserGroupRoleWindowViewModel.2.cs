namespace CalreVik.Front.UI.Areas.Administration.Models.Domains
{
    /// <summary>
    /// Carries the current domain id to the user group role window.
    /// </summary>
    public class UserGroupRoleWindowViewModel
    {
        /// <summary>
        /// Id du domaine courent
        /// </summary>
        public long CurrentDomainId { get; set; }
    }
}
