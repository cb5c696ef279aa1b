/*
 * Page model for the personal export page. The constructor fills the base model's controller,
 * action and area labels and enables help and the user profile button; the controller's Index sets
 * MenuKey.
 */
using CalreVik.Front.BLL.MVC.Models;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.PersonalSpace.Models.UserExport
{
    public class UserExportViewModel : CalreVikViewModelBase
    {
        public UserExportViewModel(IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
        {
            ControllerLabel = "UserExport";
            ActionLabel = "Index";
            AreaLabel = "PersonalSpace";
            DisplayingHelp = true;
            DisplayingUserProfileButton = true;
        }

        public string MenuKey { get; set; }
    }
}
