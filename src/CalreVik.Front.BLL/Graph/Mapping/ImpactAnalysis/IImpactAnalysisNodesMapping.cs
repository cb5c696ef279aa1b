/*
 * Contract for turning impact analysis hierarchy nodes, or a bare metadata instance, into
 * GraphNodeModel diagram nodes. Single and grouped hierarchy nodes share the search direction, y
 * position and optional max depth inputs, while the instance overload takes a neighbor flag
 * instead.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Associations.AssociationHierarchy;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.Front.BLL.Graph.Model.Common;

namespace CalreVik.Front.BLL.Graph.Mapping.ImpactAnalysis;

public interface IImpactAnalysisNodesMapping
{
    /// <summary>
    /// Returns a GraphNodeModel for a metadata node used in an impact analysis diagram
    /// </summary>
    /// <param name="hierarchyNode"></param>
    /// <param name="searchDirection"></param>
    /// <param name="yPosition"></param>
    /// <param name="maxDeepness"></param>
    /// <returns></returns>
    GraphNodeModel GetMetadataNode(MetadataInstanceHierarchyNode<AssociationInstance> hierarchyNode, AssociationHierarchySearchDirection searchDirection, long yPosition, short? maxDeepness);

    /// <summary>
    /// Builds one node from several hierarchy nodes; both string lists default to null, so callers
    /// may omit them.
    /// </summary>
    GraphNodeModel GetMetadataGroupNode(IEnumerable<MetadataInstanceHierarchyNode<AssociationInstance>> hierarchyNodes, 
        AssociationHierarchySearchDirection searchDirection, 
        long yPosition, 
        short? maxDeepness, 
        List<string> metadataPrevious = null, 
        List<string> metadataAfter = null);

    /// <summary>
    /// Overload with no hierarchy or direction: it works from the instance alone, and hasNeighbors
    /// comes from the caller.
    /// </summary>
    GraphNodeModel GetMetadataNode(MetadataInstance metadataInstance, long yPosition, bool hasNeighbors, List<string> metadataPrevious = null, List<string> metadataAfter = null);
}
