/*
 * Groups the options for a definition-hierarchy build: search direction, starting metadata type,
 * depth limit and filters on which association definitions are followed.
 */
namespace CalreVik.BLL.Services.Associations.AssociationHierarchy.AssociationDefinitionHierarchies
{
    public class AssociationDefinitionHierarchyCriteria
    {
        public AssociationHierarchySearchDirection SearchDirection { get; set; }

        public CalreVik.BLL.Core.Entities.Meta.MetadataType MetadataType { get; set; }

        /// <summary>
        /// When null, the depth check in the service compares against null, which is false, so
        /// there is no depth limit.
        /// </summary>
        public short? MaxDeepness { get; set; }

        public bool EnableSourceToTarget { get; set; }

        public bool EnableParentToChild { get; set; }

        public bool OnlyVisibleInPortal { get; set; }

        public bool SelfAssociationsOnly { get; set; }
    }
}
