using CalreVik.BLL.Core.Entities.Security;

namespace CalreVik.Front.UI.Areas.Administration.Models.Users
{
    /// <summary>
    /// One user group together with the areas and controllers it may reach.
    /// </summary>
    public class AllowedUserAccesViewModel
    {
        public UserGroup Group { get; set; }

        /// <summary>
        /// Key -> domain internal name, Value -> the HTML cell showing the access
        /// </summary>
        public Dictionary<string, object> Access { get; set; } = new();
    }
}
