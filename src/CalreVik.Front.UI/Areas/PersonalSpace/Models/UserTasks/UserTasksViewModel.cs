/*
 * Page model for the personal tasks page. The constructor fills the base model's controller,
 * action and area labels and enables help and the user profile button, and the caller sets MenuKey
 * and OnlyOneDomainAccess.
 */
using CalreVik.Front.BLL.MVC.Models;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.PersonalSpace.Models.UserTasks
{
    public class UserTasksViewModel : CalreVikViewModelBase
    {
        public UserTasksViewModel(IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
        {
            this.ControllerLabel = "UserTasks";
            this.ActionLabel = "Index";
            this.AreaLabel = "PersonalSpace";
            DisplayingHelp = true;
            DisplayingUserProfileButton = true;
        }

        #region Properties

        public string MenuKey { get; set; }
        public bool OnlyOneDomainAccess { get; set; }

        #endregion
    }
}
