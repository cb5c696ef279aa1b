/*
 * Holds the default logical group colour as a hex string.
 */
namespace CalreVik.Front.BLL.ImpactAnalysis;

public static class ImpactAnalysisDiagramConsts
{
    public const string DefaulColorLogicalGroup = "#BBDEFB";
}
