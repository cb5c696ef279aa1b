using CalreVik.Front.BLL.MVC.Models;

namespace CalreVik.Front.UI.Areas.PersonalSpace.Models.UserApiToken
{
    /// <summary>
    /// Represents the view model for user API tokens.
    /// </summary>
    public class UserApiTokenViewModel : CalreVikViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserApiTokenViewModel"/> class.
        /// </summary>
        public UserApiTokenViewModel()
        {
            // These labels identify the page's controller, action and area for the shared view
            // model base.
            this.ControllerLabel = "UserApiToken";
            this.ActionLabel = "Index";
            this.AreaLabel = "PersonalSpace";
            this.DisplayingHelp = true;
            this.DisplayingUserProfileButton = true;
        }

        /// <summary>
        /// Gets or sets the key for the menu item.
        /// </summary>
        public string MenuKey { get; set; }

        /// <summary>   Gets or sets the Swagger URL. </summary>
        public string SwaggerUrl { get; set; }
    }
}
