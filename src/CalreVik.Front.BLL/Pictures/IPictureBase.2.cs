using CalreVik.Front.BLL.Enums;
using CalreVik.Framework.ImageProcessing;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.BLL.Pictures
{
    /// <summary>
    /// Base interface for picture services 
    /// </summary>
    public interface IPictureBase
    {
        /// <summary>
        /// Check and copy a uploaded file
        /// </summary>
        /// <param name="file">uploaded file</param>
        /// <param name="pictureFormat">Picture format (height)</param>
        /// <param name="destFileName">File name for result file</param>
        /// <returns><see cref="PictureUpdateResult"/></returns>
        PictureUpdateResult CopyPicture(IFormFile file, PictureFormat pictureFormat, string destFileName = null);

        /// <summary>
        /// Check if destination folder contain the <paramref name="pictureName"/>
        /// </summary>
        /// <param name="pictureName">Picture's name</param>
        /// <returns>true/false</returns>
        bool HaveDefaultPicture(string pictureName);

        /// <summary>
        /// Relative Path of the logo
        /// </summary>
        string PictureDestinationPath { get; }

        /// <summary>
        /// Path of default logo
        /// </summary>
        string DefaultPicturePath { get; }

        /// <summary>
        /// Get picture name, in context of thesaurus, we need this function to change name of SVG picture
        /// </summary>
        /// <param name="picture">Picture (form)</param>
        /// <returns>picture's name</returns>
        string GetPictureName(IFormFile picture);
    }
}
