/*
 * String keys for link categories; nameof makes each value equal its own identifier, so Neutral
 * holds "Neutral" and renaming a constant changes its stored value.
 */
namespace CalreVik.BLL.Core.Entities.ImpactAnalysis;

public static class ImpactAnalysisLinkCategoryKeys
{
    public const string Neutral = nameof(Neutral);
    public const string SourceTarget = nameof(SourceTarget);
    public const string SourceTargetReferenceData = nameof(SourceTargetReferenceData);
    public const string ParentChild = nameof(ParentChild);
}
