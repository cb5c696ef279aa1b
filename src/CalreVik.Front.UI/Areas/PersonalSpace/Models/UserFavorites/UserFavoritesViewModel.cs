/*
 * Page model for the personal favorites page. The constructor fills the base model's controller,
 * action and area labels and enables help and the user profile button, while MenuKey and
 * OnlyOneDomainAccess are left for the caller to set.
 */
using CalreVik.Front.BLL.MVC.Models;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.PersonalSpace.Models.UserFavorites
{
    public class UserFavoritesViewModel : CalreVikViewModelBase
    {
        public string MenuKey { get; set; }
        public bool OnlyOneDomainAccess { get; set; }

        public UserFavoritesViewModel(IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
        {
            this.ControllerLabel = "UserFavorites";
            this.ActionLabel = "Index";
            this.AreaLabel = "PersonalSpace";
            DisplayingHelp = true;
            DisplayingUserProfileButton = true;
        }
    }
}
