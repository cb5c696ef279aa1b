/*
 * Describes one metadata type on the portal personalization screen, with its id, label, internal
 * name, portal display order and icon. The picture service comes in as a Load argument rather than
 * through a constructor, so any instance can be loaded.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.BLL.Pictures.MetadataPicture;

namespace CalreVik.Front.UI.Areas.Administration.Models.PortalPersonalization;

#region Using Directives

#endregion

public class CustomPortalMetadataTypeViewModel
{
    #region Constructors

    public CustomPortalMetadataTypeViewModel()
    {
    }

    #endregion

    public long Id { get; set; }
    public string MainLabel { get; set; }
    public string InternalName { get; set; }
    public int? PortalDisplayOrder { get; set; }
    public string IconPath { get; set; }
    public string IconColor { get; set; }

    #region Loading

    public void Load(MetadataType metadataType, IMetadataTypePictureService metadataTypePictureService)
    {
        // Id is read with .Value, so a type without an id throws here; PortalDisplayOrder may stay
        // null.
        Id = metadataType.Id.Value;
        MainLabel = metadataType.GetLabel();
        InternalName = metadataType.InternalName;
        PortalDisplayOrder = metadataType.PortalDisplayOrder;
        IconPath = metadataTypePictureService.GetPictureFor(metadataType, true);
        IconColor = metadataType.Color;
    }
    #endregion
}
