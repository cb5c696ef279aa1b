/*
 * String names matching the WeightEnum members one for one, each equal to its member name through
 * nameof.
 */
namespace CalreVik.Contracts.Constants.Weights;

public static class WeightsKeys
{
    public const string Ignore = nameof(Ignore);
    public const string Low = nameof(Low);
    public const string Normal = nameof(Normal);
    public const string Important = nameof(Important);
}
