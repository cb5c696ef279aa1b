using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
namespace CalreVik.Front.UI.Areas.Administration.Models.PortalPersonalization
{
    /// <summary>
    /// View model for a metadata type of portal personalization
    /// </summary>
    public class CustomPortalMetadataTypeViewModel
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public CustomPortalMetadataTypeViewModel()
        {

        }

        /// <summary>
        /// Identifier of the metadata type. type's identifier
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Name of the metadata type
        /// </summary>
        public string MainLabel { get; set; }

        /// <summary>
        /// Internal name of the metadata type
        /// </summary>
        public string InternalName { get; set; }

        /// <summary>
        /// Order in Portal
        /// </summary>
        public int? PortalDisplayOrder { get; set; }

        /// <summary>
        /// Getting and setting icons of metadata type
        /// </summary>
        public string IconPath { get; set; }

        /// <summary>
        ///  Load custom portal metadata type
        /// </summary>
        /// <param name="metadataType"></param>
        /// <param name="metadataTypePictureService"></param>
        public void Load(MetadataType metadataType, IMetadataTypePictureService metadataTypePictureService)
        {
            // The cast throws if the type has no id, so only persisted types load.
            Id = (long)metadataType.Id;
            MainLabel = metadataType.GetLabel();
            InternalName = metadataType.InternalName;
            PortalDisplayOrder = metadataType.PortalDisplayOrder;
            // The icon path comes from the picture service, not from a field of the type.
            IconPath = metadataTypePictureService.GetPictureFor(metadataType);
        }
    }
}
