/*
 * Holds the created-or-updated instance rows for the dashboard's live feed; the constructor starts
 * the list empty so it isn't null before rows are added.
 */
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Dashboard.Models
{
    public class DashboardLiveMetadataInstancesViewModel
    {
        public DashboardLiveMetadataInstancesViewModel()
        {
            DashboardCreatedAndUpdatedMetadataInstancesViewModels = new List<DashboardCreatedAndUpdatedMetadataInstancesViewModel>();
        }
        public List<DashboardCreatedAndUpdatedMetadataInstancesViewModel> DashboardCreatedAndUpdatedMetadataInstancesViewModels { get; set; }
    }
}
