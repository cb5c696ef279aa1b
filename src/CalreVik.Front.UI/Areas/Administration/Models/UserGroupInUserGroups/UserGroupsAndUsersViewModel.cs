namespace CalreVik.Front.UI.Areas.Administration.Models.UserGroupInUserGroups
{
    /// <summary>
    /// View model for user and user group.
    /// </summary>
    public class UserGroupsAndUsersViewModel
    {
        /// <summary>
        /// Empty constructor.
        /// </summary>
        public UserGroupsAndUsersViewModel() { }

        /// <summary>
        /// Specific constructor.
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="itemName"></param>
        /// <param name="type"></param>
        public UserGroupsAndUsersViewModel(string itemId, string itemName, string type)
        {
            // Same shape as the grid row model; Type tells users and groups apart.
            this.Type = type;
            this.ItemId = itemId;
            this.ItemName = itemName;
        }

        /// <summary>
        /// User or group (type)
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Id of user or group..
        /// </summary>
        public string ItemId { get; set; }

        /// <summary>
        /// Name of user or group..
        /// </summary>
        public string ItemName { get; set; }
    }
}
