/*
 * Describes one row of the metadata type ordering grid, with its id, label, visibility, display
 * order, category and icon. Load needs the picture service, which only the second constructor
 * stores. The parameterless constructor leaves that service null, so only instances built with the
 * service can be loaded.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.BLL.Pictures.MetadataPicture;

namespace CalreVik.Front.UI.Areas.Administration.Models.MetadataTypesOrder;

#region Using Directives

#endregion

public class MetadataTypeGridOrderViewModel
{
    /// <summary>
    /// For the rows that the order list's Update action binds.
    /// </summary>
    public MetadataTypeGridOrderViewModel()
    {
    }

    public MetadataTypeGridOrderViewModel(IMetadataTypePictureService metadataTypePictureService)
    {
        _metadataTypePictureService = metadataTypePictureService;
    }

    #region Properties Exposed

    public long? Id { get; set; }

    public string LabelName { get; set; }

    public bool IsVisible { get; set; }

    public int? Order { get; set; }

    public long? CategoryID { get; set; }

    public string IconPath { get; set; }

    public string IconColor { get; set; }

    private readonly IMetadataTypePictureService _metadataTypePictureService;

    #endregion Properties Exposed

    #region Public Methods

    public void Load(MetadataType metadataType)
    {
        // Id is read with .Value, so a type without an id throws here.
        Id = metadataType.Id.Value;
        LabelName = metadataType.GetLabel();
        IsVisible = metadataType.IsVisible;
        Order = metadataType.DisplayOrder;
        IconPath = _metadataTypePictureService.GetPictureFor(metadataType, true);
        IconColor = metadataType.Color;

        // CategoryID stays null when the type has no category object; the check tests
        // MetadataCategory, while the value is read from MetadataCategoryId, which must then be
        // non-null.
        if (metadataType.MetadataCategory != null)
        {
            CategoryID = metadataType.MetadataCategoryId.Value;
        }
    }

    #endregion Public Methods
}
