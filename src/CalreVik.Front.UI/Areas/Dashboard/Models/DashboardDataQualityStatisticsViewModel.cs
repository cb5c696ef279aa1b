/*
 * Copies the four data quality counts from a statistics result into properties with private
 * setters; until Load is called they stay zero.
 */
using CalreVik.BLL.Services.Favorite;
using CalreVik.BLL.Services.Statistics;
using CalreVik.Framework.Helpers;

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
            NumberOfMetadataWithDataQuality = dataQualityStatistics.NumberOfMetadataWithDataQuality;
            NumberOfMetadataWithDataQualityInError = dataQualityStatistics.NumberOfMetadataWithDataQualityInError;
            NumberOfMetadataWithDataQualityInWarning = dataQualityStatistics.NumberOfMetadataWithDataQualityInWarning;
            // The "without" count comes from the result's
            // NumberOfMetadataWithoutDataQualityEntries, so the property and source names differ.
            NumberOfMetadataWithoutDataQuality = dataQualityStatistics.NumberOfMetadataWithoutDataQualityEntries;
        }
    }
}
