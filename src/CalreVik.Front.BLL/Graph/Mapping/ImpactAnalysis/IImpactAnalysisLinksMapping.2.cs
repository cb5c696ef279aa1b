/*
 * Maps impact analysis relations to graph links, either one link between two instance ids for an
 * association instance or one link for a group of hierarchy nodes.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Services.Associations.AssociationHierarchy;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.Front.BLL.Graph.Model.Common;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.Graph.Mapping.ImpactAnalysis
{
    public interface IImpactAnalysisLinksMapping
    {
        GraphLinkModel GetAssociationInstanceLink(long from, long to, AssociationLinkType associationLinkType, AssociationInstance associationInstance);

        /// <summary>
        /// Takes no from and to ids; the link comes from the node group, the search direction and
        /// the link type.
        /// </summary>
        GraphLinkModel GetNodeGroupLink(List<MetadataInstanceHierarchyNode> nodeGroup, AssociationHierarchySearchDirection searchDirection, AssociationLinkType associationLinkType);
    }
}
