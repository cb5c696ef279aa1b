using CalreVik.Framework.FileSystem.Types;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.Pictures.HomePicture
{
    /// <summary>
    /// Background pictures for the Home view, taken from the picture folder.
    /// </summary>
    public interface IHomePictureService
    {
        /// <summary>
        ///     Retrieves a picture for home in the fileSystem folder
        /// </summary>
        /// <returns>The picture to be used for background image in Home view</returns>
        string GetRandomPicture();

        /// <summary>
        ///     Retrieves the list of the pictures.
        /// </summary>
        /// <returns>List of the pictures</returns>
        IEnumerable<string> GetAll();

        /// <summary>
        /// Gets the background picture directory
        /// </summary>
        /// <returns>The background picture directory</returns>
        IDiskDirectory GetRootPictureDirectory();
    }
}
