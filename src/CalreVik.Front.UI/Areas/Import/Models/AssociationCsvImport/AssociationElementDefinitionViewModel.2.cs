/*
 * Maps an association element definition entity onto a view model for association CSV import. Load
 * copies the entity's own id, association definition id, metadata type id and link termination id
 * as nullable longs. It builds a nested metadata type view model only when the entity carries one.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.UI.Models.Shared.Metadata.Structure;
using System.Text.Json.Serialization;

namespace CalreVik.Front.UI.Areas.Import.Models.AssociationCsvImport
{
    public class AssociationElementDefinitionViewModel
    {
        public AssociationElementDefinitionViewModel()
        {
        }

        public long? Id { get; set; }

        public long? AssociationDefinitionId { get; set; }

        public long? MetadataTypeId { get; set; }

        public long? AssociationLinkTerminationId { get; set; }

        public MetadataTypeViewModel MetadataType { get; set; }

        public void Load(AssociationElementDefinition associationElementDefinition)
        {
            Id = associationElementDefinition.Id;
            AssociationDefinitionId = associationElementDefinition.AssociationDefinitionId;
            MetadataTypeId = associationElementDefinition.MetadataTypeId;
            AssociationLinkTerminationId = associationElementDefinition.AssociationLinkTerminationId;
            // When the entity has no metadata type attached, MetadataType stays null even though
            // MetadataTypeId may hold a value. Views must therefore read the id, not the nested
            // model, to get the type.
            if (associationElementDefinition.MetadataType != null)
            {
                MetadataType = new MetadataTypeViewModel();
                MetadataType.Load(associationElementDefinition.MetadataType);
            }
        }
    }
}
