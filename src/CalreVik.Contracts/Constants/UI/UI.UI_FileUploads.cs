/*
 * A cookie name and the file-extension lists for uploads in the UI.
 */
namespace CalreVik.Contracts.Constants.UI
{
    public class UICookiesConsts
    {
        public static string AuthenticationCookie = "MetaAuthenticationCookie";
    }

    public static class UIFileUploads
    {
        /// <summary>
        /// Entries are lowercase and include the leading dot, so callers must compare extensions in
        /// that form or ignore case.
        /// </summary>
        public static readonly string[] UserPictureAllowedFileExtensions = { ".jpeg", ".jpg", ".png", ".tif", ".bmp" };
        /// <summary>
        /// A blocklist, unlike the allow lists around it.
        /// </summary>
        public static readonly string[] ProhibitedFileExtensions = { ".exe", ".bat" };
        /// <summary>
        /// Home pictures allow .svg but not .tif or .bmp; user and logo pictures allow the reverse.
        /// </summary>
        public static readonly string[] HomePictureAllowedFileExtensions = { ".jpeg", ".jpg", ".png", ".svg" };
        public static readonly string[] LogoPictureAllowedFileExtensions = { ".jpeg", ".jpg", ".png", ".tif", ".bmp" };
        public static readonly string[] ImportCsvAllowedFileExtensions = { ".csv" };
    }
}
