using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.BLL.Pictures.MetadataPicture;

/// <summary>
/// Shares upload handling with other pictures through IPictureBase. Lookups are by key, by type or
/// by instance.
/// </summary>
public interface IMetadataTypePictureService : IPictureBase
{
    /// <summary>
    /// Loads from the conventional path, the picture associated with the metadatatype key
    /// </summary>
    /// <param name="pictureKey">Name of the admin directory section</param>
    /// <param name="customPicture">If given, names of the custom picture for this metadatatype</param>
    /// <param name="withComplement"></param>
    /// <returns></returns>
    string GetPictureFor(string pictureKey, string customPicture = null, bool withComplement = true);

    /// <summary>
    /// Return the fullpath to the picture associated with the given metadata. If no picture is found, trying to load picture from metadataType.
    /// if nothing is found, return fullpath from default metadata picture.
    /// </summary>
    /// <param name="metadata"></param>
    /// <param name="isPicturePathWithType"></param>
    /// <returns></returns>
    string GetPictureFor(MetadataInstance metadata, out bool isPicturePathWithType);

    /// <summary>
    /// withComplement defaults to true here, matching the string-key overload.
    /// </summary>
    string GetPictureFor(MetadataType metadataType, bool withComplement = true);

    string GetClassFor(MetadataType metadataType);

    /// <summary>
    /// Delete custome picture
    /// </summary>
    /// <returns></returns>
    bool DeleteCustomPicture(string pictureKey);
}
