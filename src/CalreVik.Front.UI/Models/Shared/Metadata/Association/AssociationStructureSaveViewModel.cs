/*
 * Form payload for creating an association structure: the link type, the definition label and
 * description, and the metadata types taking part.
 */
namespace CalreVik.Front.UI.Models.Shared.Metadata.Association;

public class AssociationStructureSaveViewModel
{
    public AssociationStructureSaveViewModel()
    {
        // The list starts empty so that binding with no metadata types gives an empty list rather
        // than null.
        MetadataTypeIds = new List<MetadataTypeInAssociationElementDefinitionViewModel>();
    }

    public List<MetadataTypeInAssociationElementDefinitionViewModel> MetadataTypeIds { get; set; }
    public long AssociationLinkTypeId { get; set; }
    public string AssociationDefinitionLabelName { get; set; }
    public string AssociationDefinitionLabelDescription { get; set; }
}
