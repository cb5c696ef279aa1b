namespace CalreVik.Front.UI.Areas.Administration.Models.UserGroupInUserGroups
{
    /// <summary>
    /// Action view model for user group in user groups.
    /// </summary>
    public class UserGroupInUserGroupsActionViewModel
    {
        /// <summary>
        /// Current group id.
        /// </summary>
        public long CurrentGroupId { get; set; }

        /// <summary>
        /// Current group label.
        /// </summary>
        public string CurrentGroupLabel { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public UserGroupInUserGroupsActionViewModel() { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="label"></param>
        public UserGroupInUserGroupsActionViewModel(long id, string label)
        {
            // Carries the group being edited so the page can show its label without another
            // lookup.
            this.CurrentGroupId = id;
            this.CurrentGroupLabel = label;
        }
    }
}
