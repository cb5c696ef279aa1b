/*
 * Grid row for one element of an association definition. Load copies the ids from the entity, then
 * loads the nested link-termination and metadata-type view models from the entity's navigation
 * properties.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.Front.UI.Models.Shared.Metadata.Association;
using CalreVik.Front.UI.Models.Shared.Metadata.Structure;

namespace CalreVik.Front.UI.Areas.Administration.Models.AssociationDefinitions
{
    public class AssociationElementDefinitionGridViewModel
    {
        /// <summary>
        /// Creates both nested models up front so that Load can call their Load methods without
        /// null checks.
        /// </summary>
        public AssociationElementDefinitionGridViewModel()
        {
            MetadataType = new MetadataTypeViewModel();
            AssociationLinkTermination = new AssociationLinkTerminationsViewModel();
        }

        public long? Id { get; set; }

        public long? AssociationDefinitionId { get; set; }

        public long? MetadataTypeId { get; set; }

        public long? AssociationLinkTerminationId { get; set; } //Flag si c'est l'élément source ou destination

        public AssociationLinkTerminationsViewModel AssociationLinkTermination { get; set; }

        public MetadataTypeViewModel MetadataType { get; set; }

        public void Load(AssociationElementDefinition associationElementDefinition)
        {
            Id = associationElementDefinition.Id;
            AssociationDefinitionId = associationElementDefinition.AssociationDefinitionId;
            MetadataTypeId = associationElementDefinition.MetadataTypeId;
            AssociationLinkTerminationId = associationElementDefinition.AssociationLinkTerminationId;

            // Runs after the scalar copy, and each nested model reads its own part from the
            // matching navigation property.
            AssociationLinkTermination.Load(associationElementDefinition.AssociationLinkTermination);
            MetadataType.Load(associationElementDefinition.MetadataType);
        }
    }
}
