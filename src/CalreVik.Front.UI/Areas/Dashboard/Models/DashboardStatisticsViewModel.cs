namespace CalreVik.Front.UI.Areas.Dashboard.Models
{
    public class DashboardStatisticsViewModel
    {
        public DashboardStatisticsViewModel()
        {
        }

        /// <summary>
        /// Determines if the user has view rights on the given type.
        /// </summary>
        public bool UserHasRights { get; set; }

        public long MetadataTypeId { get; set; }

        public long NumberOfMetadataInstances { get; set; }
        /// <summary>
        /// The label is set apart from NumberOfMetadataInstances and nothing here derives one from
        /// the other, so update both together.
        /// </summary>
        public string NumberOfMetadataInstancesLabel { get; set; }
        public string MetadataTypeMainLabel { get; set; }

    }
}
