using CalreVik.BLL.Services.DataQuality.Threshold;
using CalreVik.Contracts.Constants.DataQuality;

namespace CalreVik.BLL.Services.DataQuality
{
    /// <summary>
    /// Result of rating one entry against one threshold. QualityState is filled by the mapper; it
    /// is UnknownState when Threshold is null or informational.
    /// </summary>
    public class DataQualityResult
    {
        /// <summary>
        /// Contains DataQualityThreshold
        /// </summary>
        public DataQualityThresholdEntry Threshold { get; set; }

        /// <summary>
        /// Contains DataQualityEntry
        /// </summary>
        public DataQualityEntry Entry { get; set; }

        /// <summary>
        /// Datat quality state
        /// </summary>
        public DataQualityStateEnum QualityState { get; set; }
    }
}
