/*
 * Threshold direction for data quality. An unset value defaults to Ascending (0), not Undefined.
 */
namespace CalreVik.Contracts.Constants.DataQuality;

public enum DataQualityThresholdTypeEnum
{
	Ascending,
	Descending,
	Undefined
}
