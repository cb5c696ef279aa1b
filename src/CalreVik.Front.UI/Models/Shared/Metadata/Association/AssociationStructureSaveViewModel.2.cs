using System.Collections.Generic;

namespace CalreVik.Front.UI.Models.Shared.Metadata.Association
{
    /// <summary>
    /// ViewModel use to save AssociationDefinition structure.
    /// </summary>
    public class AssociationStructureSaveViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AssociationStructureSaveViewModel" /> class.
        /// </summary>
        public AssociationStructureSaveViewModel()
        {
            // Starts empty so a form post with no metadata types still binds to a non-null list.
            MetadataTypeIds = new List<MetadataTypeInAssociationElementDefinitionViewModel>();
        }

        /// <summary>
        /// Gets or sets the metadata type ids.
        /// </summary>
        public List<MetadataTypeInAssociationElementDefinitionViewModel> MetadataTypeIds { get; set; }

        /// <summary>
        /// Gets or sets the association link type id.
        /// </summary>
        public long AssociationLinkTypeId { get; set; }

        /// <summary>
        /// Gets or sets the association definition label name.
        /// </summary>
        public string AssociationDefinitionLabelName { get; set; }

        /// <summary>
        /// Gets or sets the association definition label description.
        /// </summary>
        public string AssociationDefinitionLabelDescription { get; set; }
    }

    /// <summary>
    /// ViewModel use for the list MetadataTypeIds.
    /// </summary>
    public class MetadataTypeInAssociationElementDefinitionViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataTypeInAssociationElementDefinitionViewModel" /> class.
        /// </summary>
        public MetadataTypeInAssociationElementDefinitionViewModel()
        {
        }

        /// <summary>
        /// Gets or sets the metadata type id.
        /// </summary>
        public long MetadataTypeId { get; set; }
    }
}
