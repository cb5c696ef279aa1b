/*
 * Contract for a row carrying a metadata type label, picture and state color.
 */
namespace CalreVik.Front.BLL.Pictures.MetadataPicture;

public interface IMetadataTypePictureViewModel
{
    string MetadataTypeLabel { get; set; }
    string MetadataTypePicture { get; set; }
    string StateColor { get; set; }
}
