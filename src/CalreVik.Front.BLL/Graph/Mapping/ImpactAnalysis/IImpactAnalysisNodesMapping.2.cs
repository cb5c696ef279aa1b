/*
 * Maps impact analysis data to graph nodes, either one node for a hierarchy node or metadata
 * instance, or one grouped node for several hierarchy nodes, each placed at a given vertical
 * position.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Associations.AssociationHierarchy;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.Front.BLL.Graph.Model.Common;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.Graph.Mapping.ImpactAnalysis
{
    public interface IImpactAnalysisNodesMapping
    {
        /// <summary>
        /// Takes the search direction and an optional maximum depth along with the hierarchy node.
        /// </summary>
        GraphNodeModel GetMetadataNode(MetadataInstanceHierarchyNode hierarchyNode, AssociationHierarchySearchDirection searchDirection,
            long yPosition, short? maxDeepness);

        /// <summary>
        /// Both optional string lists default to null when a caller leaves them out.
        /// </summary>
        GraphNodeModel GetMetadataGroupNode(IEnumerable<MetadataInstanceHierarchyNode> hierarchyNodes, AssociationHierarchySearchDirection searchDirection,
            long yPosition, short? maxDeepness, List<string> metadataPrevious = null, List<string> metadataAfter = null);

        /// <summary>
        /// Overload built from a plain metadata instance and a neighbor flag instead of a hierarchy
        /// node and direction.
        /// </summary>
        GraphNodeModel GetMetadataNode(MetadataInstance metadataInstance, long yPosition, 
        bool hasNeighbors, List<string> metadataPrevious = null, List<string> metadataAfter = null);
    }
}
