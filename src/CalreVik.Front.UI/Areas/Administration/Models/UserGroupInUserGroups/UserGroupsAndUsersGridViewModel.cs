namespace CalreVik.Front.UI.Areas.Administration.Models.UserGroupInUserGroups
{
    /// <summary>
    /// View model for user and user group.
    /// </summary>
    public class UserGroupsAndUsersGridViewModel
    {
        /// <summary>
        /// Empty constructor.
        /// </summary>
        public UserGroupsAndUsersGridViewModel() { }

        /// <summary>
        /// Specific constructor.
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="itemName"></param>
        /// <param name="type"></param>
        public UserGroupsAndUsersGridViewModel(string itemId, string itemName, string type)
        {
            // Type tells users and groups apart because both share the string ItemId column.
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
