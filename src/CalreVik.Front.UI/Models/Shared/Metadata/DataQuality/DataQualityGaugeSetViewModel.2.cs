/*
 * Builds the gauge view of one data quality measure. The shared base fills the date, value and
 * control text, then the threshold entry decides whether the value counts as optimum, tolerable,
 * poor or unknown, and that state picks the gauge color. Load copies both threshold values onto
 * the model before calling LoadState, which reads them from these properties rather than from the
 * threshold entry, so that order matters. LoadState also builds the translated threshold captions
 * shown beside the gauge.
 */
namespace CalreVik.Front.UI.Models.Shared.Metadata.DataQuality
{
  using CalreVik.BLL.Core.Services.Globalization.Abstractions;
  using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
  using CalreVik.BLL.Services.DataQuality;
  using CalreVik.BLL.Services.DataQuality.Threshold;
  using CalreVik.Contracts.Constants.DataQuality;

  public class DataQualityGaugeSetViewModel : DataQualitySetViewModelBase
  {
    public double? ThresholdValue { get; set; }
    public double? OptimumThresholdValue { get; set; }

    public DataQualityStateEnum QualityState { get; set; }
    public string GaugeColor { get; set; }
    public string ThresholdMessage { get; set; }
    public string OptimumThresholdMessage { get; set; }


    public void Load(
      DataQualityEntry entry
      , DataQualityThresholdEntry thresholdEntry
      , IUITranslationProvider translationProvider
      , ITagTransformationManager tagTransformationManager
)
    {
      this.InnerLoad(entry, tagTransformationManager);

      this.OptimumThresholdValue = thresholdEntry.OptimumThresholdValue;
      this.ThresholdValue = thresholdEntry.ThresholdValue;
      this.LoadState(entry, thresholdEntry, translationProvider);

      // Only Optimum and Poor have their own colors, green and red; Tolerable and Unknown both get
      // orange.
      switch (this.QualityState)
      {
        case DataQualityStateEnum.Optimum:
          this.GaugeColor = "#00FF00";
          break;
        case DataQualityStateEnum.Poor:
          this.GaugeColor = "#FF0000";
          break;
        default:
          this.GaugeColor = "#FFA500";
          break;
      }
    }
    /// <summary>
    /// Classifies entry.QualityValue against the thresholds. For UnderMinimalTolerability a higher
    /// value is better, and for AboveMaximumTolerated a lower value is better. Any other threshold
    /// type gives Unknown and leaves both messages null.
    /// </summary>
    private void LoadState(DataQualityEntry entry, DataQualityThresholdEntry thresholdEntry, IUITranslationProvider translationProvider)
    {
      var thresholdLabel = translationProvider.GetLabel("DataQuality", "thresholdLabel", null);
      var optimumThresholdLabel = translationProvider.GetLabel("DataQuality", "optimumThresholdLabel", null);
      // Each caption is the translated label followed by a comparison sign and a percentage, so a
      // threshold of 80 with the sign '>' formats as the label plus ' > 80%'.
      var thresholdLabelWithValue = thresholdLabel + " {0} {1}%";
      var optimumThresholdLabelWithValue = optimumThresholdLabel + " {0} {1}%";

      switch (thresholdEntry.ThresholdType)
      {
        case DataQualityThresholdTypeEnum.UnderMinimalTolerability:
          // The three-level scale applies only when an optimum exists and lies above the
          // threshold. If either value is null, the lifted comparison is false and the two-level
          // rule below is used. Example: threshold 80 and optimum 95 give Tolerable for 90,
          // Optimum for 96 and Poor for 70.
          if (this.OptimumThresholdValue != null && this.OptimumThresholdValue > this.ThresholdValue)
          {
            if (entry.QualityValue >= this.OptimumThresholdValue)
            {
              this.QualityState = DataQualityStateEnum.Optimum;
            }
            else if (this.OptimumThresholdValue > entry.QualityValue && entry.QualityValue >= this.ThresholdValue)
            {
              this.QualityState = DataQualityStateEnum.Tolerable;
            }
            else
            {
              this.QualityState = DataQualityStateEnum.Poor;
            }

            this.OptimumThresholdMessage = string.Format(optimumThresholdLabelWithValue, ">", this.OptimumThresholdValue);
          }
          else
          {
            // Without a usable optimum the value is either Optimum or Poor. A null value or
            // threshold makes the comparison false, which gives Poor, and OptimumThresholdMessage
            // stays unset.
            this.QualityState = entry.QualityValue >= this.ThresholdValue ? DataQualityStateEnum.Optimum : DataQualityStateEnum.Poor;
          }

          this.ThresholdMessage = string.Format(thresholdLabelWithValue, ">", this.ThresholdValue);
          break;
        case DataQualityThresholdTypeEnum.AboveMaximumTolerated:
          // Mirrors the case above, but here the optimum must lie below the threshold. Example:
          // threshold 20 and optimum 5 give Tolerable for 10, Optimum for 4 and Poor for 25.
          if (this.OptimumThresholdValue != null && this.OptimumThresholdValue < this.ThresholdValue)
          {
            if (entry.QualityValue <= this.OptimumThresholdValue)
            {
              this.QualityState = DataQualityStateEnum.Optimum;
            }
            else if (this.OptimumThresholdValue < entry.QualityValue && entry.QualityValue <= this.ThresholdValue)
            {
              this.QualityState = DataQualityStateEnum.Tolerable;
            }
            else
            {
              this.QualityState = DataQualityStateEnum.Poor;
            }

            this.OptimumThresholdMessage = string.Format(optimumThresholdLabelWithValue, "<", this.OptimumThresholdValue);
          }
          else
          {
            this.QualityState = entry.QualityValue <= this.ThresholdValue ? DataQualityStateEnum.Optimum : DataQualityStateEnum.Poor;
          }

          this.ThresholdMessage = string.Format(thresholdLabelWithValue, "<", this.ThresholdValue);
          break;
        default:
          this.QualityState = DataQualityStateEnum.Unknown;
          break;
      }
    }
  }
}
