/*
 * Wraps the dashboard's task rows in a list that the constructor creates empty, ready for rows to
 * be appended.
 */
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Dashboard.Models
{
    public class DashboardTaskViewModel
    {
        public DashboardTaskViewModel()
        {
            this.DashboardMetadataTasksViewModel = new List<DashboardMetadataTasksViewModel>();
        }

        public List<DashboardMetadataTasksViewModel> DashboardMetadataTasksViewModel { get; set; }
    }
}
