/*
 * One option in a picker that mixes users and roles: an item id, a display name and a type string.
 * The parameterless constructor leaves all three null.
 */
namespace CalreVik.Front.UI.Areas.Common.Models.Tasks
{
    public class UsersAndRolesMultiSelectViewModel
    {
        public UsersAndRolesMultiSelectViewModel() { }

        /// <summary>
        /// Note the argument order: id, name, then type.
        /// </summary>
        public UsersAndRolesMultiSelectViewModel(string itemId, string itemName, string type)
        {
            Type = type;
            ItemId = itemId;
            ItemName = itemName;
        }

        public string Type { get; set; }

        public string ItemId { get; set; }

        public string ItemName { get; set; }
    }
}
