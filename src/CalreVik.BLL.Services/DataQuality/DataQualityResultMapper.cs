using CalreVik.Contracts.Constants.DataQuality;

namespace CalreVik.BLL.Services.DataQuality
{
    /// <summary>
    /// Builds a DataQualityResult and rates it. The entry is read only when a threshold that is
    /// neither null nor informational is present.
    /// </summary>
    public class DataQualityResultMapper : IDataQualityResultMapper
    {
        /// <summary>
        /// Map DataQualityNotificationEntry & DataQualityThreshold to DataQualityResult
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="threshold"></param>
        /// <returns></returns>
        public DataQualityResult LoadDataQualityResult(DataQualityEntry entry, Threshold.DataQualityThresholdEntry threshold)
        {
            // The state must be set after Entry and Threshold are assigned, since the rating reads
            // both.
            var result = new DataQualityResult();

            result.Entry = entry;
            result.Threshold = threshold;

            // For a non-null threshold that is not informational, Entry must be non-null or the
            // comparison throws.
            LoadDataQualityState(result);

            return result;
        }

        /// <summary>
        /// Update DataQualityState based on the threshold 
        /// </summary>
        /// <param name="result"></param>
        private void LoadDataQualityState(DataQualityResult result)
        {
            //No threshold defined
            if (result.Threshold == null)
            {
                // Rating needs a threshold; without one the result is reported as unknown rather
                // than good or bad.
                result.QualityState = DataQualityStateEnum.Undefined;
                return;
            }

            //An information notification
            if (result.Threshold.ThresholdType == DataQualityThresholdTypeEnum.Undefined)
            {
                // Informational thresholds never rate a value, whatever the numbers are.
                result.QualityState = DataQualityStateEnum.Undefined;
                return;
            }

            //threshold type -> notification
            if (result.Threshold.ThresholdType == DataQualityThresholdTypeEnum.Ascending)
            {
                //Values for good, ok and bad
                if (result.Threshold.OptimumThresholdValue != null
                    && result.Threshold.OptimumThresholdValue > result.Threshold.ThresholdValue)
                {
                    //Good: Quality is greater or equal optimum
                    if (result.Entry.QualityValue >= result.Threshold.OptimumThresholdValue)
                        result.QualityState = DataQualityStateEnum.Good;

                    //OK: Quality is greater or equal threshold AND lower optimum
                    else if (result.Threshold.OptimumThresholdValue > result.Entry.QualityValue
                        && result.Entry.QualityValue >= result.Threshold.ThresholdValue)
                        result.QualityState = DataQualityStateEnum.Warning;

                    //Bad
                    else
                        result.QualityState = DataQualityStateEnum.Bad;
                }
                //Values for good and bad only: Good when quality is greater or equal threshold
                else
                    result.QualityState = result.Entry.QualityValue >= result.Threshold.ThresholdValue
                        ? DataQualityStateEnum.Good
                        : DataQualityStateEnum.Bad;
            }
            else
            {
                //Values for good, ok and bad
                if (result.Threshold.OptimumThresholdValue != null
                    && result.Threshold.OptimumThresholdValue < result.Threshold.ThresholdValue)
                {
                    //Good: Quality is lower or equal optimum
                    if (result.Entry.QualityValue <= result.Threshold.OptimumThresholdValue)
                        result.QualityState = DataQualityStateEnum.Good;

                    //OK: Quality is lower or equal threshold AND greater optimum
                    else if (result.Threshold.OptimumThresholdValue < result.Entry.QualityValue
                        && result.Entry.QualityValue <= result.Threshold.ThresholdValue)
                        result.QualityState = DataQualityStateEnum.Warning;

                    //Bad
                    else
                        result.QualityState = DataQualityStateEnum.Bad;
                }
                //Values for good and bad only: Good when quality is lower or equal threshold
                else
                    result.QualityState = result.Entry.QualityValue <= result.Threshold.ThresholdValue
                        ? DataQualityStateEnum.Good
                        : DataQualityStateEnum.Bad;
            }
        }
    }
}
