/*
 * Rates a measured value with DataQualityResultMapper.LoadDataQualityResult against a threshold
 * entry and reads back the state. Rate builds the entry and the threshold and returns only the
 * state.
 */
using CalreVik.BLL.Services.DataQuality;
using CalreVik.BLL.Services.DataQuality.Threshold;
using CalreVik.Contracts.Constants.DataQuality;
using Xunit;

namespace CalreVik.Tests.BLLServices
{
    public class DataQualityRatingTests
    {
        private static DataQualityStateEnum Rate(double value, DataQualityThresholdTypeEnum type, double threshold, double? optimum = null)
        {
            var entry = new DataQualityEntry();
            // Only the value and a time are given, with every other argument null, so the state
            // depends on the value and the threshold alone.
            entry.Load(null, null, value, DateTime.UtcNow, null, null, null);
            var thresholdEntry = new DataQualityThresholdEntry { ThresholdType = type, ThresholdValue = threshold, OptimumThresholdValue = optimum };
            return new DataQualityResultMapper().LoadDataQualityResult(entry, thresholdEntry).QualityState;
        }

        [Fact]
        public void An_ascending_threshold_with_an_optimum_gives_good_warning_or_bad()
        {
            // With threshold 80 and optimum 90, an ascending rating gives 95 as Good (at or above
            // 90), 85 as Warning (between 80 and 90), and 70 as Bad (below 80).
            Assert.Equal(DataQualityStateEnum.Good, Rate(95, DataQualityThresholdTypeEnum.Ascending, 80, 90));
            Assert.Equal(DataQualityStateEnum.Warning, Rate(85, DataQualityThresholdTypeEnum.Ascending, 80, 90));
            Assert.Equal(DataQualityStateEnum.Bad, Rate(70, DataQualityThresholdTypeEnum.Ascending, 80, 90));
        }

        [Fact]
        public void A_descending_threshold_without_optimum_is_good_up_to_the_threshold_only()
        {
            // With threshold 5 and no optimum, a descending rating gives 5 as Good, so the bound
            // is included. 6 is already Bad, with no Warning band in between.
            Assert.Equal(DataQualityStateEnum.Good, Rate(5, DataQualityThresholdTypeEnum.Descending, 5));
            Assert.Equal(DataQualityStateEnum.Bad, Rate(6, DataQualityThresholdTypeEnum.Descending, 5));
        }

        [Fact]
        public void A_missing_or_undefined_threshold_does_not_rate_the_entry()
        {
            var entry = new DataQualityEntry();
            entry.Load(null, null, 50, DateTime.UtcNow, null, null, null);
            var mapper = new DataQualityResultMapper();

            // A null threshold entry gives Undefined instead of an exception.
            Assert.Equal(DataQualityStateEnum.Undefined, mapper.LoadDataQualityResult(entry, null).QualityState);
            Assert.Equal(DataQualityStateEnum.Undefined, Rate(99, DataQualityThresholdTypeEnum.Undefined, 10, 20));
        }
    }
}
