/*
 * Data quality states run from Good_plus (0) to Undefined (4), so an unset value reads as
 * Good_plus.
 */
namespace CalreVik.Contracts.Constants.DataQuality;

public enum DataQualityStateEnum
{
	Good_plus,
	Good,
	Warning,
	Bad,
	Undefined
}
