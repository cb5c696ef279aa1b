using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Associations.AssociationHierarchy;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy
{
    /// <summary>
    /// Defines the hierarchical relationship for a given metadata type (instance)
    /// </summary>
    public class MetadataInstanceHierarchy
    {
        public MetadataInstanceHierarchy()
        {
            Nodes = new List<MetadataInstanceHierarchyNode>();
        }

        /// <summary>
        /// Source metadata type
        /// </summary>
        public MetadataType InitialMetadataType { get; set; }

        /// <summary>
        /// Root nodes
        /// </summary>
        public IList<MetadataInstanceHierarchyNode> Nodes { get; set; }
    }

    /// <summary>
    /// Relation node
    /// </summary>
    public class MetadataInstanceHierarchyNode : HierarchyNodeBase<MetadataInstanceHierarchyNode>
    {
        /// <summary>
        /// The lists start empty so callers can add without null checks.
        /// </summary>
        public MetadataInstanceHierarchyNode()
        {
            MetadataAfter = new List<string>();
            MetadataPrevious = new List<string>();
        }

        /// <summary>
        /// Provide by the same source as its children
        /// </summary>
        public AssociationInstance AssociationInstance { get; set; }

        /// <summary>
        /// Source metadata instance
        /// </summary>
        public MetadataInstance MetadataInstance { get; set; }

        /// <summary>
        /// Association Link termination id
        /// </summary>
        public long? AssociationLinkTerminationId { get; set; }
        
        /// <summary>
        /// Indicate whether the metadata can be 'authorized' or not
        /// </summary>
        public bool AuthorizedDeployment { get; set; }


        public List<string> MetadataPrevious { get; set; }
        public List<string> MetadataAfter { get; set; }
        public bool IsPersonalData { get; set; }
        public bool IsKpiData { get; set; }
        public bool IsReferenceData { get; set; }

        /// <summary>
        /// Ranking Id
        /// </summary>
        public long? RankingId { get; set; }

        /// <summary>
        /// Indicate if this node's metadata is the reference data of the association
        /// </summary>
        public bool IsReferenceDataFromAssociation { get; set; }
        
        /// <summary>
        /// Detect if some elements of the hierarchy need an self-reference loop to be build.
        /// </summary>
        public bool LoopDetected { get; set; }

        /// <summary>
        /// Get the nodes from the parents or children
        /// </summary>
        public IEnumerable<MetadataInstanceHierarchyNode> GetParentsOrChildren(AssociationHierarchySearchDirection searchDirection)
        {
            // Bottom-to-top returns this node and everything below it, any other direction returns
            // this node and its ancestors.
            return searchDirection == AssociationHierarchySearchDirection.BottomToTop
                ? Descendants(true)
				: (IEnumerable<MetadataInstanceHierarchyNode>)AscendantsAndSelf();
        }

        /// <summary>
        /// Get all the nodes below this one, optionally including this node
        /// </summary>
        public override IEnumerable<MetadataInstanceHierarchyNode> Descendants(bool includeOneself)
        {
            // Recursive depth-first, pre-order: a node comes before its subnodes, and subnodes in
            // list order.
            if (includeOneself)
            {
                yield return this;
            }

            foreach (var subnode in Subnodes)
            {
                // Each level adds a nested iterator, so a very deep tree costs time per yielded
                // item proportional to its depth.
                foreach (var descendant in subnode.Descendants(true))
                {
                    yield return descendant;
                }
            }
        }
    }
}
