/*
 * Data quality states. Members have no explicit values, so Good_plus is 0 and Undefined is 4.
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
