namespace CalreVik.Contracts.Constants.UI
{
    /// <summary>
    /// UI File Uploads Constants
    /// </summary>
    public static class UIFileUploads
    {
        /// <summary>
        /// The user picture allowed file extensions
        /// </summary>
        public static readonly string[] UserPictureAllowedFileExtensions = [".jpeg", ".jpg", ".png", ".tif", ".bmp"];

        /// <summary>
        /// The prohibited file extensions
        /// </summary>
        public static readonly string[] ProhibitedFileExtensions = [".exe", ".bat"];

        /// <summary>
        /// The home picture allowed file extensions
        /// </summary>
        public static readonly string[] HomePictureAllowedFileExtensions = [".jpeg", ".jpg", ".png", ".svg"];

        /// <summary>
        /// The logo picture allowed file extensions
        /// </summary>
        public static readonly string[] LogoPictureAllowedFileExtensions = [".jpeg", ".jpg", ".png", ".tif", ".bmp"];

        /// <summary>
        /// The import CSV allowed file extensions
        /// </summary>
        public static readonly string[] ImportCsvAllowedFileExtensions = [".csv"];
    }
}
