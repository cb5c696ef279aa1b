using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy
{
    /// <summary>
    /// Represent a metadata instance hierarchy
    /// </summary>
    public class MetadataInstanceHierarchy<T> where T : IAssociation
    {
        public MetadataInstanceHierarchy()
        {
            // Starts empty rather than null, so callers can add root nodes without a null check.
            this.Nodes = new List<MetadataInstanceHierarchyNode<T>>();
        }

        /// <summary>
        /// Holds the metadata type the search started from, copied from the criteria that built
        /// this hierarchy.
        /// </summary>
        public MetadataType InitialMetadataType { get; set; }

        /// <summary>
        /// List of the Metadata nodes
        /// </summary>
        public IList<MetadataInstanceHierarchyNode<T>> Nodes { get; set; }
    }
}
