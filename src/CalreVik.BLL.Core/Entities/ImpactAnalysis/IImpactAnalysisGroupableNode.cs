/*
 * Marks a node with a nullable group key and a logical-group flag.
 */
namespace CalreVik.BLL.Core.Entities.ImpactAnalysis;

public interface IImpactAnalysisGroupableNode
{
    public string? GroupKey { get; set; }
    public bool InLogicalGroup { get; set; }
}
