/*
 * Page model for impact analysis management: two lists of grid rows, the published analyses and
 * those for the user, plus a flag on deleting published ones.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Front.BLL.MVC.Models;

namespace CalreVik.Front.UI.Areas.Organization.Models.ImpactAnalysisManagement
{
    public class ImpactAnalysisManagementViewModel : CalreVikViewModelBase
    {
        public ImpactAnalysisManagementViewModel()
        {
            // nameof(ImpactAnalysisManagement) yields the enclosing namespace segment,
            // "ImpactAnalysisManagement".
            ControllerLabel = nameof(ImpactAnalysisManagement);
            ActionLabel = "Index";
            AreaLabel = "Organization";

            DisplayingHelp = true;
            DisplayingUserProfileButton = true;
            ActiveActionTracking = true;
            ActionTrackingContext = "Management";
        }

        public string MenuKey { get; set; }
        public bool CanDeletePublishedImpactAnalysis { get; set; }

        /// <summary>
        /// Not initialized here, so both lists stay null until the caller assigns them.
        /// </summary>
        public List<ImpactAnalysisManagementGridViewModel> ImpactAnalysisInstancesPublished { get; set; }
        public List<ImpactAnalysisManagementGridViewModel> ImpactAnalysisInstancesForUser { get; set; }
    }
}
