/*
 * Two contexts: LogicalGroup (0, the default) and Annotation (1).
 */
namespace CalreVik.Front.BLL.ImpactAnalysis;

public enum PopInNodeAppearanceContextEnum
{
    LogicalGroup,
    Annotation
}
