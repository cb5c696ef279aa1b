/*
 * View model for one end (termination) of an association link type. Load copies the ids, display
 * order, and picture and style keys, along with the localized texts.
 */
using CalreVik.BLL.Core.Entities.Associations;

namespace CalreVik.Front.UI.Models.Shared.Metadata.Association;

public class AssociationLinkTerminationsViewModel
{
    public AssociationLinkTerminationsViewModel()
    {
    }

    public long? Id { get; set; }
    public long? AssociationLinkTypeId { get; set; }
    
    public string InternalName { get; set; }
    public string InternalDescription { get; set; }
    
    public int? DisplayOrder { get; set; }
    public string PictureKey { get; set; }
    public string StyleKey { get; set; }

    public void Load(AssociationLinkTermination associationLinkTermination)
    {
        Id = associationLinkTermination.Id;
        AssociationLinkTypeId = associationLinkTermination.AssociationLinkTypeId;
        // Despite their names, InternalName and InternalDescription receive the entity's label and
        // description, not a raw internal name.
        InternalName = associationLinkTermination.GetLabel();
        InternalDescription = associationLinkTermination.GetDescription();
        DisplayOrder = associationLinkTermination.DisplayOrder;
        PictureKey = associationLinkTermination.PictureKey;
        StyleKey = associationLinkTermination.StyleKey;
    }
}
