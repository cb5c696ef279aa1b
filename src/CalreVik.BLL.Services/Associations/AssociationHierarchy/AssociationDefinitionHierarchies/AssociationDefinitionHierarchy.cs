/*
 * Holds a finished hierarchy build: the metadata type the search started from and the top-level
 * nodes found from it.
 */
using CalreVik.BLL.Core.Entities.Meta;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Associations.AssociationHierarchy.AssociationDefinitionHierarchies
{
    public class AssociationDefinitionHierarchy
    {
        public MetadataType InitialMetadataType { get; set; }

        public List<AssociationDefinitionHierarchyNode> Nodes { get; set; }
    }
}
