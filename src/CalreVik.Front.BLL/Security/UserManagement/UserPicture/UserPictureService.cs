/*
 * Finds user picture files in one folder under the web root and turns them into web paths, and
 * picks a fallback colour for users. File names come from GetExpectedPictureName. GetForUser
 * searches through GetPictureForScale and returns the last match with a timestamp query, or null
 * when there is no key or no file.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Contracts.Constants.UI;
using CalreVik.Front.BLL.MVC;
using CalreVik.Framework.FileSystem;
using CalreVik.Framework.FileSystem.Types;
using NLog;

namespace CalreVik.Front.BLL.Security.UserManagement.UserPicture
{
    public class UserPictureService : IUserPictureService
    {
        private readonly IWebsiteHostingHelper _hostingHelper;
        private readonly IDirectoryManager _directoryManager;

        public UserPictureService(IWebsiteHostingHelper hostingHelper, IDirectoryManager directoryManager)
        {
            _hostingHelper = hostingHelper;
            _directoryManager = directoryManager;
        }

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// DefaultUSerColors.Count Should be the same as the default pictures count
        /// </summary>
        private static List<string> DefaultUserColors = new List<string>()
        {
            "#1abc9c",
            "#2ecc71",
            "#3498db",
            "#f1c40f",
        };

        /// <summary>
        /// Closed by convention to all pictures have the same base folder
        /// </summary>
        private static string UsersPicturePath = UIPathsConsts.UserPicturesDefaultPath;

        /// <summary>
        /// Get a default color for the supplied user, depending on its Identifier
        /// </summary>
        public string GetDefaultColorForUser(IUserExtendedInfos user)
        {
            // Spreads users over the four colours by Id. For example, Id 10 gives 10 % 4 = 2, so
            // "#3498db". A user without an Id yields null, and .Value then throws.
            var defaultColorMod = user.Id % DefaultUserColors.Count;
            return DefaultUserColors[(int)defaultColorMod!.Value];
        }

        public string? GetForUser(IUserExtendedInfos user, UserPictureFormat format)
        {
            // No disk access happens without a picture key, so users without one always get null.
            if (string.IsNullOrWhiteSpace(user.PictureKey))
            {
                Logger.Trace("Picture key is null for user " + user.PrintableIdentifier + ", picture search will be aborted");
                return null;
            }

            var files = GetPictureForScale(user.PictureKey, format).ToList();
            var src = "";
            if (!files.Any())
            {
                Logger.Info("No picture of type " + format.StringKey + " found for user " + user.PrintableIdentifier + " with picturekey " + user.PictureKey);
            }
            else
            {
                //this log is utile to detect duplicate in case of problem with name or overwrite of extention
                if (files.Count > 1)
                    Logger.Debug("Found more than one matching file for " + format.StringKey + " found for user " + user.PrintableIdentifier + " with picturekey " + user.PictureKey + ". Found " + files.Count + " files. The last one will be returned");

                // we only take the last version of the picture

                var fileToGet = files.Last();
                // The path starts with a directory separator followed by the shared folder. For
                // example, key "abc" at Thumbnail gives separator, folder, separator, then
                // "abc_thumbnail" plus the extension.
                src = $"{Path.DirectorySeparatorChar}{UsersPicturePath}{Path.DirectorySeparatorChar}{fileToGet.Name}";
                // Adds the write time to the minute as a query string, so a replaced picture gets
                // a new URL. If the file has no write time, the path is returned without a query.
                if (fileToGet.LastWriteTime != null)
                    src += "?" + fileToGet.LastWriteTime?.ToString("yyyyMMddHHmm");
            }

            // src stays empty when no file matched, so that case returns null, as does a missing
            // key.
            if (!string.IsNullOrEmpty(src))
                return src;

            return null;
        }

        public IEnumerable<IDiskFile> GetPictureForScale(string pictureKey, UserPictureFormat format)
        {
            var directory = GetPhysicalPathForPictures();
            // The expected name is compared ignoring case, and only the picture folder itself is
            // searched, not its subfolders.
            return _directoryManager.GetFilesFromDirectory(directory, filter: f => f.Name.Equals(GetExpectedPictureName(pictureKey, format), StringComparison.OrdinalIgnoreCase), includeSubdirectories: false).ToList();
        }

        public IDiskDirectory GetPhysicalPathForPictures()
        {
            var basePath = _hostingHelper.GetWebRootPath();
            return _directoryManager.GetDirectory(Path.Combine(basePath, UsersPicturePath), true);
        }

        public string GetExpectedPictureName(string pictureKey, UserPictureFormat format)
        {
            // Joins the key, an underscore, the format key and the format's file extension. For
            // example, key "abc" at Large gives "abc_large" plus the Jpg extension.
            return pictureKey + "_" + format.StringKey + format.Type.Extension;
        }
    }
}
