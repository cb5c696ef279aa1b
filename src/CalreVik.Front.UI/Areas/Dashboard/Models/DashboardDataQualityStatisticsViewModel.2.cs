/*
 * Copies the four data-quality counters from a statistics service result into properties that only
 * Load can set, so they stay zero until it runs.
 */
using CalreVik.BLL.Services.Statistics;

namespace CalreVik.Front.UI.Areas.Dashboard.Models
{
    public class DashboardDataQualityStatisticsViewModel
    {
        public long NumberOfMetadataWithDataQuality { get; private set; }

        public long NumberOfMetadataWithoutDataQuality { get; private set; }

        public long NumberOfMetadataWithDataQualityInError { get; private set; }

        public long NumberOfMetadataWithDataQualityInWarning { get; private set; }

        public void Load(DataQualityStatisticsResult dataQualityStatistics)
        {
            this.NumberOfMetadataWithDataQuality = dataQualityStatistics.NumberOfMetadataWithDataQuality;
            this.NumberOfMetadataWithDataQualityInError = dataQualityStatistics.NumberOfMetadataWithDataQualityInError;
            this.NumberOfMetadataWithDataQualityInWarning = dataQualityStatistics.NumberOfMetadataWithDataQualityInWarning;
            // The source property carries an extra "Entries" suffix that this property's name
            // drops.
            this.NumberOfMetadataWithoutDataQuality = dataQualityStatistics.NumberOfMetadataWithoutDataQualityEntries;
        }
    }
}
