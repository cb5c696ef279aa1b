/*
 * Defines a tree node that pairs an association definition with the metadata type it was searched
 * from. It also checks the node's ancestors for a given type, which keeps a recursive build from
 * cycling.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using System.Linq;

namespace CalreVik.BLL.Services.Associations.AssociationHierarchy.AssociationDefinitionHierarchies
{
    public class AssociationDefinitionHierarchyNode : HierarchyNodeBase<AssociationDefinitionHierarchyNode>
    {
        public AssociationDefinition AssociationDefinition { get; set; }

        public MetadataType InitialMetadataType { get; set; }

        /// <summary>
        /// Starts at the parent, so the node's own type is not checked. It compares metadata type
        /// Ids up to the root. A root node returns false.
        /// </summary>
        public bool ParentsContain(MetadataType elementMetadataType)
        {
            if (Parent == null) { return false; }
            return Parent.AscendantsAndSelf().Any(p => p.InitialMetadataType.Id == elementMetadataType.Id);
        }

        /// <summary>
        /// Copies only this node's own data and shares its references. The base Clone sets Depth,
        /// copies the subnodes and links each cloned child to its new parent.
        /// </summary>
        protected override AssociationDefinitionHierarchyNode CreateInstanceForClone()
        {
            return new AssociationDefinitionHierarchyNode()
            {
                AssociationDefinition = AssociationDefinition,
                InitialMetadataType = InitialMetadataType,
            };
        }
    }
}
