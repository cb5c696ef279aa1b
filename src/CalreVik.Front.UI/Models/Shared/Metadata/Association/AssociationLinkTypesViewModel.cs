/*
 * View model for an association link type. Load copies the id and display order, plus the label
 * and description resolved through GetLabel and GetDescription.
 */
using CalreVik.BLL.Core.Entities.Associations;

namespace CalreVik.Front.UI.Models.Shared.Metadata.Association;

public class  AssociationLinkTypesViewModel
{
    public AssociationLinkTypesViewModel()
    {
    }

    public long? Id { get; set; }
    public string LabelName { get; set; }
    public string LabelDescription { get; set; }
    public int? DisplayOrder { get; set; }

    public void Load(AssociationLinkType associationLinkType)
    {
        Id = associationLinkType.Id;
        LabelName = associationLinkType.GetLabel();
        LabelDescription = associationLinkType.GetDescription();
        DisplayOrder = associationLinkType.DisplayOrder;
    }
}
