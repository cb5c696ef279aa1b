/*
 * Threshold directions, numbered implicitly: Ascending 0, Descending 1, Undefined 2.
 */
namespace CalreVik.Contracts.Constants.DataQuality;

public enum DataQualityThresholdTypeEnum
{
    Ascending,
    Descending,
    Undefined
}
