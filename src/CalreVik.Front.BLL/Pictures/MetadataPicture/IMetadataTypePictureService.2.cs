using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.BLL.Pictures;

namespace CalreVik.Front.BLL.Pictures.MetadataPicture
{
    /// <summary>
    /// Interface for metadata type picture service
    /// </summary>
    public interface IMetadataTypePictureService : IPictureBase
    {
        /// <summary>
        /// Get picture for a given metadata type key with an optional picture name
        /// </summary>
        /// <param name="pictureKey">Should be the meta data type code</param>
        /// <param name="customPicture">Picture name (not path)</param>
        /// <returns>Picture name (not path)</returns>
        string GetPictureFor(string pictureKey, string customPicture = null);

        /// <summary>
        /// Get picture for a given metadata type
        /// </summary>
        /// <param name="metadataType">Metadata type</param>
        /// <returns>Picture name (not path)</returns>
        string GetPictureFor(MetadataType metadataType);

        /// <summary>
        /// Get class for a given metadata type
        /// </summary>
        /// <param name="metadataType">Metadata type</param>
        /// <returns>Picture class</returns>
        string GetClassFor(MetadataType metadataType);

      
        /// <summary>
        /// Delete the custom picture matching the passed picture key
        /// </summary>
        /// <param name="pictureKey">Picture key</param>
        /// <returns>true/false</returns>
        bool DeleteCustomPicture(string pictureKey);
    }
}
