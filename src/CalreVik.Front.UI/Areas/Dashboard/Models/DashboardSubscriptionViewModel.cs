/*
 * Wraps the list of subscription rows shown on the dashboard, created empty by the constructor so
 * rows can be added directly.
 */
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Dashboard.Models
{
    public class DashboardSubscriptionViewModel
    {
        public DashboardSubscriptionViewModel()
        {
            DashboardMetadataInstanceSubscriptionViewModels = new List<DashboardMetadataInstanceSubscriptionViewModel>();
        }
        public List<DashboardMetadataInstanceSubscriptionViewModel> DashboardMetadataInstanceSubscriptionViewModels { get; set; }
    }
}
