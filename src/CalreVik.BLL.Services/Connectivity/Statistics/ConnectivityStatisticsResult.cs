namespace CalreVik.BLL.Services.Connectivity.Statistics
{
    /// <summary>
    /// Per-run counts built by ConnectivityStatisticsService. Every figure is zero for an empty
    /// run, and rows with an unlisted status are not counted.
    /// </summary>
    public class ConnectivityStatisticsResult
    {
        /// <summary>
        /// Number of metadata added
        /// </summary>
        public long AddedMetadataCount { get; set; }

        /// <summary>
        /// Number of metadata updated
        /// </summary>
        public long UpdatedMetadataCount { get; set; }

        /// <summary>
        /// Number of metadata deleted
        /// </summary>
        public long DeletedMetadataCount { get; set; }

        /// <summary>
        /// Number of metadata in baseline and in warning
        /// </summary>
        public long InWarningMetadataCount { get; set; }

        /// <summary>
        /// Number of metadata in error
        /// </summary>
        public long InErrorMetadataCount { get; set; }

        /// <summary>
        /// Number of associations added
        /// </summary>
        public long AddedAssociationsCount { get; set; }

        /// <summary>
        /// Number of associations updated
        /// </summary>
        public long UpdatedAssociationsCount { get; set; }

        /// <summary>
        /// Number of associations deleted
        /// </summary>
        public long DeletedAssociationsCount { get; set; }

        /// <summary>
        /// Number of associations in baseline and in warning
        /// </summary>
        public long InWarningAssociationsCount { get; set; }

        /// <summary>
        /// Number of associations in error
        /// </summary>
        public long InErrorAssociationsCount { get; set; }

        /// <summary>
        /// Number of transversal errors
        /// </summary>
        public long GeneralErrorCount { get; set; }

        /// <summary>
        /// Number of transversal warnings
        /// </summary>
        public long GeneralWarningCount { get; set; }
    }
}
