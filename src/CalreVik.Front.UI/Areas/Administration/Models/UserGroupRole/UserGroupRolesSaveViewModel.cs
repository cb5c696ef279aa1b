namespace CalreVik.Front.UI.Areas.Administration.Models.UserGroupRole
{
    /// <summary>
    /// Save user group role view model
    /// </summary>
    public class UserGroupRolesSaveViewModel
    {
        /// <summary>
        /// Unlike the grid model, the domain is required here, so a posted row with no domain binds
        /// as zero.
        /// </summary>
        public long DomainId { get; set; }
        public long RoleId { get; set; }
        public long GroupId { get; set; }
    }
}
