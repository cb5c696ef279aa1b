/*
 * Page model for the personal impact analysis page. The constructor fills the base model's
 * controller, action and area labels and turns on help and the user profile button; the caller
 * sets MenuKey, ActingUserFullName and OnlyOneDomainAccess.
 */
using CalreVik.Front.BLL.MVC.Models;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.PersonalSpace.Models.UserImpactAnalysis
{
    public class UserImpactAnalysisViewModel : CalreVikViewModelBase
    {
        public string MenuKey { get; set; }

        public UserImpactAnalysisViewModel(IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
        {
            this.ControllerLabel = "UserImpactAnalysis";
            this.ActionLabel = "Index";
            this.AreaLabel = "PersonalSpace";
            DisplayingHelp = true;
            DisplayingUserProfileButton = true;
        }

        public string ActingUserFullName { get; set; }
        public bool OnlyOneDomainAccess { get; set; }
    }
}
