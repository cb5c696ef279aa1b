/*
 * Builds the gauge for one data quality control. InnerLoad fills the shared fields, both
 * thresholds are copied, LoadState classifies the value and builds the threshold texts, and the
 * colour is picked from the resulting state. LoadState reads ThresholdValue and
 * OptimumThresholdValue, so they must be set before it runs.
 */
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.DataQuality;
using CalreVik.BLL.Services.DataQuality.Threshold;
using CalreVik.Contracts.Constants.DataQuality;

namespace CalreVik.Front.UI.Models.Shared.Metadata.DataQuality;

public class DataQualityGaugeSetViewModel : DataQualitySetViewModelBase
{
    public double? ThresholdValue { get; set; }

    public double? OptimumThresholdValue { get; set; }

    public DataQualityStateEnum QualityState { get; set; }

    public string GaugeColor { get; set; }
    public string ThresholdMessage { get; set; }
    public string OptimumThresholdMessage { get; set; }

    public void Load(DataQualityEntry entry, DataQualityThresholdEntry thresholdEntry, IUITranslationProvider translationProvider, ITagTransformationManager tagTransformationManager)
    {
        InnerLoad(entry, tagTransformationManager);
        OptimumThresholdValue = thresholdEntry.OptimumThresholdValue;
        ThresholdValue = thresholdEntry.ThresholdValue;
        LoadState(entry, thresholdEntry, translationProvider);

        // Undefined, like any other unmatched state, falls to the default and shows orange, the
        // same colour as Warning.
        switch (QualityState)
        {
            case DataQualityStateEnum.Good:
                GaugeColor = "#00FF00"; //Green
                break;
            case DataQualityStateEnum.Warning:
                GaugeColor = "#FFA500"; //Orange
                break;
            case DataQualityStateEnum.Bad:
                GaugeColor = "#FF0000"; //Red
                break;
            default:
                GaugeColor = "#FFA500"; //Orange
                break;
        }
    }

    private void LoadState(DataQualityEntry entry, DataQualityThresholdEntry thresholdEntry, IUITranslationProvider translationProvider)
    {
        string thresholdLabel = translationProvider.GetLabel("DataQuality", "thresholdLabel");
        string optimumThresholdLabel = translationProvider.GetLabel("DataQuality", "optimumThresholdLabel");
        // For example, label L with ">" and 80 gives "L > 80%". string.Format renders a null value
        // as empty, so a null threshold gives "L > %".
        string messageThresholdFormat = thresholdLabel + " {0} {1}%";
        string messageOptimumThresholdFormat = optimumThresholdLabel + " {0} {1}%";

        switch (thresholdEntry.ThresholdType)
        {
            case DataQualityThresholdTypeEnum.Ascending:
            {
                // Three bands are used only when both values are set and the optimum lies above
                // the threshold. For example, with threshold 70 and optimum 90, a value of 95 is
                // Good, 80 is Warning and 60 is Bad.
                if (OptimumThresholdValue != null && ThresholdValue != null && OptimumThresholdValue > ThresholdValue)
                {
                    if (entry.QualityValue >= OptimumThresholdValue)
                    {
                        QualityState = DataQualityStateEnum.Good;
                    }
                    else if (OptimumThresholdValue > entry.QualityValue && entry.QualityValue >= ThresholdValue)
                    {
                        QualityState = DataQualityStateEnum.Warning;
                    }
                    else
                    {
                        QualityState = DataQualityStateEnum.Bad;
                    }

                    // The optimum message is set only in the three-band case. Otherwise it stays
                    // null.
                    OptimumThresholdMessage = string.Format(messageOptimumThresholdFormat, ">", OptimumThresholdValue);
                }
                else
                {
                    // This is the two-band fallback. A comparison against a null ThresholdValue is
                    // false, so the state becomes Bad.
                    QualityState = entry.QualityValue >= ThresholdValue ? DataQualityStateEnum.Good : DataQualityStateEnum.Bad;
                }

                ThresholdMessage = string.Format(messageThresholdFormat, ">", ThresholdValue);
            }

                break;
            case DataQualityThresholdTypeEnum.Descending:
            {
                // Here a lower value is better. For example, with threshold 30 and optimum 10, a
                // value of 5 is Good, 20 is Warning and 40 is Bad.
                if (OptimumThresholdValue != null && ThresholdValue != null && OptimumThresholdValue < ThresholdValue)
                {
                    if (entry.QualityValue <= OptimumThresholdValue)
                    {
                        QualityState = DataQualityStateEnum.Good;
                    }
                    else if (OptimumThresholdValue < entry.QualityValue && entry.QualityValue <= ThresholdValue)
                    {
                        QualityState = DataQualityStateEnum.Warning;
                    }
                    else
                    {
                        QualityState = DataQualityStateEnum.Bad;
                    }

                    OptimumThresholdMessage = string.Format(messageOptimumThresholdFormat, "<", OptimumThresholdValue);
                }
                else
                {
                    // This is the two-band fallback. A null threshold again yields Bad.
                    QualityState = entry.QualityValue <= ThresholdValue ? DataQualityStateEnum.Good : DataQualityStateEnum.Bad;
                }

                ThresholdMessage = string.Format(messageThresholdFormat, "<", ThresholdValue);
            }

                break;
            default:
                // An unknown threshold type sets no messages and yields Undefined, which the gauge
                // shows as orange.
                QualityState = DataQualityStateEnum.Undefined;
                break;
        }
    }
}
