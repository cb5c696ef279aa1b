/*
 * The sign of each value encodes the outcome: the negative values are failure kinds, zero is
 * Unknown, and the positive values say how the domain was obtained.
 */
namespace CalreVik.BLL.Services.ImportExportCommon.DomainSelection
{
    public enum DomainSelectionResult
    {
        Unknown = 0,
        UnknownName = -1,
        TooManyCandidates = -2,
        RightError = -3,
        SpecifiedOnRow = 1,
        UsedDefault = 2
    }
}
