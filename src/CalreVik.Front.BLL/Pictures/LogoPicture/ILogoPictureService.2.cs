namespace CalreVik.Front.BLL.Pictures.LogoPicture
{
    /// <summary>
    /// Product logo picture
    /// </summary>
    public interface ILogoPictureService : IPictureBase
    {
        /// <summary>
        /// Retrieve actual logo picture path
        /// </summary>
        /// <returns>logo picture path</returns>
        string GetActualLogo();

        /// <summary>
        /// Retrive default logo picture path
        /// </summary>
        /// <returns>default logo picture path</returns>
        string GetDefaultLogo();

        /// <summary>
        /// Save the logo's path
        /// </summary>
        /// <param name="path">Logo's path</param>
        void SaveLogoPath(string path);

        /// <summary>
        /// Get the logo's destination path
        /// </summary>
        /// <param name="pictureName">The picture name</param>
        /// <returns>File path</returns>
        string GetLogoDestinationPath(string pictureName);
    }
}
