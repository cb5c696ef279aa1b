/*
 * Carries, for one metadata instance of a given type, the association types shown with it. Each
 * entry has its grid fields, its associated metadata rows, its association element definition ids
 * and flags for creation, deletion and an existing parent. Both constructors start every list
 * empty, so a new object never holds a null collection unless a setter assigns one.
 */
using CalreVik.Front.UI.Areas.AdvancedModule.Models;

namespace CalreVik.Front.UI.Areas.Common.Models.Associations
{
    public class AssociatedMetadataTypeListViewModel
    {
        public AssociatedMetadataTypeListViewModel()
        {
            AssociatedMetadataTypes = new List<AssociatedMetadataTypeViewModel>();
        }
        public long MetadataTypeId { get; set; }

        public long MetadataInstanceId { get; set; }

        public string? PortalBreadCrumb { get; set; }

        public List<AssociatedMetadataTypeViewModel> AssociatedMetadataTypes { get; set; }
    }

    public class AssociatedMetadataTypeViewModel
    {
        public AssociatedMetadataTypeViewModel()
        {
            Fields = new List<FieldGridViewModel>();
            AssociatedMetadata = new List<AssociatedMetadataStructureGridViewModel>();
            AssociationElementDefinitionIds = new List<long>();
        }

        public long MetadataTypeId { get; set; }

        public long AssociationDefinitionId { get; set; }

        public string AssociationInstanceLabelName { get; set; }

        public List<long> AssociationElementDefinitionIds { get; set; }

        /// <summary>
        /// A single link termination id per entry, while AssociationElementDefinitionIds can hold
        /// several ids.
        /// </summary>
        public long AssociationLinkTerminationId { get; set; }

        public bool IsParent { get; set; }

        public List<FieldGridViewModel> Fields { get; set; }

        public bool AllowCreation { get; set; }
        
        public bool AllowDeletion { get; set; }

        public bool ParentAlreadyExist { get; set; }

        public List<AssociatedMetadataStructureGridViewModel> AssociatedMetadata { get; set; }
    }
}
