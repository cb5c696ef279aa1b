/*
 * Holds one metadata type id posted within an association structure save.
 */
namespace CalreVik.Front.UI.Models.Shared.Metadata.Association;

public class MetadataTypeInAssociationElementDefinitionViewModel
{
    public MetadataTypeInAssociationElementDefinitionViewModel()
    {
    }

    public long MetadataTypeId { get; set; }
}
