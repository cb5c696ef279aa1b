using CalreVik.Front.BLL.MVC.Models;

namespace CalreVik.Front.UI.Areas.PersonalSpace.Models.UserExport
{
    /// <summary>
    /// Represents the view model for the user export feature.
    /// </summary>
    public class UserExportViewModel : CalreVikViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserExportViewModel"/> class.
        /// </summary>
        public UserExportViewModel()
        {
            // These labels identify the page's controller, action and area for the shared view
            // model base.
            this.ControllerLabel = "UserExport";
            this.ActionLabel = "Index";
            this.AreaLabel = "PersonalSpace";
            this.DisplayingHelp = true;
            this.DisplayingUserProfileButton = true;
        }

        /// <summary>
        /// Gets or sets the key for the menu item.
        /// </summary>
        public string MenuKey { get; set; }
    }
}
