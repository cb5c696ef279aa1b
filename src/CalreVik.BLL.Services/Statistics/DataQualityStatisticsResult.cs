namespace CalreVik.BLL.Services.Statistics
{
    /// <summary>
    /// Counts of metadata grouped by data quality state; each count is a long so large catalogues
    /// fit.
    /// </summary>
    public class DataQualityStatisticsResult
    {
        /// <summary>
        /// Number of metadata with data quality count
        /// </summary>
        public long NumberOfMetadataWithDataQuality { get; set; }

        /// <summary>
        /// Number of metadata without data quality entries count
        /// </summary>
        public long NumberOfMetadataWithoutDataQualityEntries { get; set; }

        /// <summary>
        /// Number of metadata with data quality in error count
        /// </summary>
        public long NumberOfMetadataWithDataQualityInError { get; set; }

        /// <summary>
        /// Number of metadata with data quality in warning count
        /// </summary>
        public long NumberOfMetadataWithDataQualityInWarning { get; set; }
    }
}
