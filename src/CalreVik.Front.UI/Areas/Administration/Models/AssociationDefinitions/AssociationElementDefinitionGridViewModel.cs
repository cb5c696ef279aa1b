/*
 * Flattens one association element definition into a grid row: its own nullable ids, plus nested
 * view models for the link termination and the metadata type. The constructor creates both nested
 * models, so Load can hand data to them straight away without creating them first.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Metadata.Structure;
using CalreVik.Front.UI.Models.Shared.Metadata.Association;
using CalreVik.Front.UI.Models.Shared.Metadata.Structure;

namespace CalreVik.Front.UI.Areas.Administration.Models.AssociationDefinitions
{
    public class AssociationElementDefinitionGridViewModel
    {
        public AssociationElementDefinitionGridViewModel()
        {
            MetadataType = new MetadataTypeViewModel();
            AssociationLinkTermination = new AssociationLinkTerminationsViewModel();
        }

        public long? Id { get; set; }
        public long? AssociationDefinitionId { get; set; }
        public long? MetadataTypeId { get; set; }
        public long? AssociationLinkTerminationId { get; set; }

        public AssociationLinkTerminationsViewModel AssociationLinkTermination { get; set; }

        public MetadataTypeViewModel MetadataType { get; set; }

        /// <summary>
        /// The ids are copied as they are, nulls included. The entity's termination and metadata
        /// type objects are passed unchecked to the nested models' Load methods, so the entity must
        /// carry whatever those methods need.
        /// </summary>
        public void Load(AssociationElementDefinition associationElementDefinition)
        {
            Id = associationElementDefinition.Id;
            AssociationDefinitionId = associationElementDefinition.AssociationDefinitionId;
            MetadataTypeId = associationElementDefinition.MetadataTypeId;
            AssociationLinkTerminationId = associationElementDefinition.AssociationLinkTerminationId;
            AssociationLinkTermination.Load(associationElementDefinition.AssociationLinkTermination);
            MetadataType.Load(associationElementDefinition.MetadataType);
        }


    }
}
