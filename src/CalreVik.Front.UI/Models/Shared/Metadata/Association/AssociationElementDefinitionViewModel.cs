/*
 * Copies an association element definition's ids and, when one is present, its metadata type into
 * a view model used to show which metadata type takes part in an association.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.Front.UI.Models.Shared.Metadata.Structure;

namespace CalreVik.Front.UI.Models.Shared.Metadata.Association;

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

        // When the entity carries no MetadataType, the property stays null and views must check it
        // before use.
        if (associationElementDefinition.MetadataType != null)
        {
            var metadataType = new MetadataTypeViewModel();
            metadataType.Load(associationElementDefinition.MetadataType);
            MetadataType = metadataType;
        }
    }
}
