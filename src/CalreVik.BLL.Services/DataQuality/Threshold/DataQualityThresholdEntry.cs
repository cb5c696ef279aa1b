using CalreVik.Contracts.Constants.DataQuality;

namespace CalreVik.BLL.Services.DataQuality.Threshold
{
    /// <summary>
    /// One configured threshold. Notification type rates higher values as better; every other
    /// non-informational type rates lower values as better.
    /// </summary>
    public class DataQualityThresholdEntry
    {
        /// <summary>
        /// Threshold type enum
        /// </summary>
        public DataQualityThresholdTypeEnum ThresholdType { get; set; }

        /// <summary>
        /// Value of the threshold (Value used to determine state of the notification)
        /// References: From Administration of settings
        /// </summary>
        public double? ThresholdValue { get; set; }

        /// <summary>
        /// Value of the optimum threshold (Value used to determine state the Good one of the notification)
        /// References: From Administration of setting
        /// </summary>
        public double? OptimumThresholdValue { get; set; }
    }
}
