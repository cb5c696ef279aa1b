using CalreVik.Front.BLL.MVC.Models;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Dashboard.Models
{
    /// <summary>
    /// Statistics and live-item blocks are created here; DomainIds is not, so it stays null until
    /// set.
    /// </summary>
    public class DashboardViewModel : CalreVikViewModelBase
    {
        public DashboardViewModel()
        {
            this.DashboardStatisticsViewModel = new DashboardStatisticsViewModel();
            this.DashboardLiveMetadataInstancesViewModel = new DashboardLiveMetadataInstancesViewModel();
        }

        public DashboardStatisticsViewModel DashboardStatisticsViewModel { get; set; }

        public DashboardLiveMetadataInstancesViewModel DashboardLiveMetadataInstancesViewModel { get; set; }

        public string ActiveMenuPath { get; set; }
        /// <summary>
        /// Gets or sets if the user has domains rights
        /// this is different from data rights
        /// this is used to limit the subject with profil value
        /// in the statisctics graph only
        /// </summary>
        public bool HasSubjectsRights { get; set; }
        /// <summary>
        /// Gets or sets the user' group ids
        /// </summary>
        public List<long> DomainIds { get; set; }
    }
}
