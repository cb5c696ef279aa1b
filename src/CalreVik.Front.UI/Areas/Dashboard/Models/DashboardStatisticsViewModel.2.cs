/*
 * Carries the per-metadata-type summary figures for the dashboard statistics block: the instance
 * count and its label, six-month added and deleted counts, the main type label and a rights flag.
 */
namespace CalreVik.Front.UI.Areas.Dashboard.Models
{
    public class DashboardStatisticsViewModel
    {
        public DashboardStatisticsViewModel()
        {
        }

        public bool UserHasRights { get; set; }
        public long MetadataTypeId { get; set; }
        public long NumberOfMetadataInstances { get; set; }
        public string NumberOfMetadataInstancesLabel { get; set; }
        public long NumberOfMetadataInstancesAddedLastSixMonths { get; set; }
        public long NumberOfMetadataInstancesDeletedLastSixMonths { get; set; }
        public string MetadataTypeMainLabel { get; set; }
    }
}
