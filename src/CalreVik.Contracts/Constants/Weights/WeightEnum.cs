/*
 * Weights start at 1 for Ignore, so the default value 0 matches no member.
 */
namespace CalreVik.Contracts.Constants.Weights;

public enum WeightEnum
{
    Ignore = 1,
    Low = 2,
    Normal = 3,
    Important = 4
}
