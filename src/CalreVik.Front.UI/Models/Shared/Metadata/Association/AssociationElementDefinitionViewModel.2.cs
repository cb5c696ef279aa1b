using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.Front.UI.Models.Shared.Metadata.Structure;

namespace CalreVik.Front.UI.Models.Shared.Metadata.Association
{
    /// <summary>
    /// View model for <see cref="AssociationElementDefinition"/>
    /// </summary>
    public class AssociationElementDefinitionViewModel
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        public AssociationElementDefinitionViewModel()
        {
        }

        /// <summary>
        /// Gets or sets the Id of the <see cref="AssociationElementDefinitionViewModel"/>
        /// </summary>
        public long? Id { get; set; }

        /// <summary>
        /// Gets or sets the id of the associationdefinition.
        /// </summary>
        /// <value>
        /// The association definition id.
        /// </value>
        public long? AssociationDefinitionId { get; set; }

        /// <summary>
        /// Gets or sets the id of the metadatatype.
        /// </summary>
        /// <value>
        /// The metadata type id
        /// </value>
        public long? MetadataTypeId { get; set; }

        /// <summary>
        /// Gets or sets the association link termination id.
        /// </summary>
        /// <value>
        /// The association link termination id.
        /// </value>
        public long? AssociationLinkTerminationId { get; set; }

        /// <summary>
        /// Gets or sets the metadata type.
        /// </summary>
        public MetadataTypeViewModel MetadataType { get; set; }

        /// <summary>
        /// Loads the specified association element definition.
        /// </summary>
        /// <param name="associationElementDefinition">The association element definition.</param>
        public void Load(AssociationElementDefinition associationElementDefinition)
        {
            Id = associationElementDefinition.Id;
            AssociationDefinitionId = associationElementDefinition.AssociationDefinitionId;
            MetadataTypeId = associationElementDefinition.MetadataTypeId;
            AssociationLinkTerminationId = associationElementDefinition.AssociationLinkTerminationId;
            // MetadataType stays null when the entity has no type loaded, so views must check it
            // before use.
            if (associationElementDefinition.MetadataType != null)
            {
                var metadataTypeViewModel = new MetadataTypeViewModel();
                metadataTypeViewModel.Load(associationElementDefinition.MetadataType);
                MetadataType = metadataTypeViewModel;
            }
        }
    }
}
