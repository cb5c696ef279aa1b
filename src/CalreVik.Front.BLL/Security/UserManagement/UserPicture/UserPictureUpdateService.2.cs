/*
 * Replaces or removes a user's profile picture stored as several scaled files on disk.
 * UpdateUserPicture rejects bad input in order: file size, extension, picture content, then
 * whether the image can be scaled to the Large format. It then deletes the files under the user's
 * current picture key and writes one rescaled file per predefined format under a key built from
 * the user's Id and Login. Finally it saves that key on the user. DeleteUserPictures removes the
 * files and clears the key.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Contracts.Constants.UI;
using CalreVik.Framework.FileSystem;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.ImageProcessing.Abstractions;
using NLog;

namespace CalreVik.Front.BLL.Security.UserManagement.UserPicture
{
    public class UserPictureUpdateService : IUserPictureUpdateService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IUserPictureService _userPictureService;
        private readonly IUserService _userService;
        private readonly IPictureRescaleManager _pictureRescaleManager;
        private readonly IPictureManager _pictureManager;
        private readonly IFileManager _fileManager;

        public UserPictureUpdateService(IUserPictureService userPictureService, 
            IUserService userService, 
            IPictureRescaleManager pictureRescaleManager,
            IPictureManager pictureManager, 
            IFileManager fileManager)
        {
            _userPictureService = userPictureService;
            _userService = userService;
            _pictureRescaleManager = pictureRescaleManager;
            _pictureManager = pictureManager;
            _fileManager = fileManager;
        }

        /// <summary>
        /// Null input throws before any check runs. Each rejected check returns its own result
        /// code, and failures inside the try block return InternalError.
        /// </summary>
        public Enums.PictureUpdateResult UpdateUserPicture(IUserInfos userInfos, IMemoryFile pictureFile, long actingUserId)
        {
            if (userInfos is not { Id: not null })
            {
                throw new ArgumentNullException(nameof(userInfos), "Unable to update picture for null user or user with null id");
            }

            if (pictureFile is null)
            {
                throw new ArgumentNullException(nameof(pictureFile));
            }

            // Accepts between 10240 and 4194304 bytes inclusive, that is, 10 KiB to 4 MiB. A
            // 9000-byte file or a 5000000-byte file returns InvalidSize.
            if (pictureFile.FileContent.LongLength < 10240L || pictureFile.FileContent.LongLength > 4194304L)
            {
                return Enums.PictureUpdateResult.InvalidSize;
            }

            // All returns true when no allowed extension matches, so the file is rejected. The
            // match ignores case, and an empty allowed list rejects every file.
            if (UIFileUploads.UserPictureAllowedFileExtensions.All(e => !string.Equals(e, Path.GetExtension(pictureFile.Filename), StringComparison.OrdinalIgnoreCase)))
            {
                return Enums.PictureUpdateResult.InvalidExtension;
            }

            // pictureInfo from this check is what the resolution check below uses.
            if (_pictureManager.VerifyIsPicture(pictureFile, out var pictureInfo) == false)
            {
                return Enums.PictureUpdateResult.NotAPicture;
            }

            if (_pictureRescaleManager.CanRescaleToSize(pictureInfo, UserPicturePredefinedFormats.Large) == false)
            {
                return Enums.PictureUpdateResult.InvalidResolution;
            }

            try
            {
                var user = _userService.GetById(userInfos.Id.Value);
                // The old files go first. When Id and Login are unchanged, the new key equals the
                // old one, so the new files take the same names.
                DeleteAllWithPictureKey(user.PictureKey);

                // If generation fails partway, the old files are already deleted and the user's
                // stored key is left unchanged.
                var pictureKey = ComputePictureKey(userInfos);

                GenerateAndStorePictures(pictureKey, pictureFile, UserPicturePredefinedFormats.GetList());

                // The key is saved only after every format has been written.
                user.PictureKey = pictureKey;
                user.ManageTrackingProperties(actingUserId);
                _userService.Save(user);

                return Enums.PictureUpdateResult.Success;

            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Unable to process or save new user picture");
                return Enums.PictureUpdateResult.InternalError;
            }
        }

        /// <summary>
        /// Deletes the files under the user's current key and then saves the user with a null
        /// PictureKey.
        /// </summary>
        public void DeleteUserPictures(IUserInfos userInfos)
        {
            if (userInfos is not { Id: not null })
            {
                throw new ArgumentException(nameof(userInfos), "Unable to update picture for null user or user with null id");
            }

            var user = _userService.GetById(userInfos.Id.Value);
            DeleteAllWithPictureKey(user.PictureKey);
            user.PictureKey = null;
            _userService.Save(user);
        }

        /// <summary>
        /// A blank key is only logged; the loop still runs for every format with that key.
        /// </summary>
        private void DeleteAllWithPictureKey(string? userPictureKey)
        {
            if (string.IsNullOrWhiteSpace(userPictureKey))
            {
                Logger.Debug("Picture key is null for pictureKey " + userPictureKey + ", no pictures to delete");
            }

            // Every predefined format is searched, and every file GetPictureForScale returns for
            // it is deleted.
            foreach (var format in UserPicturePredefinedFormats.GetList())
            {
                var diskPictures = _userPictureService.GetPictureForScale(userPictureKey, format);
                foreach (var diskPicture in diskPictures)
                {
                    Logger.Debug("Deleting picture " + diskPicture.FullName + " for user picture key " + userPictureKey);
                    diskPicture.Delete();
                }
            }
        }

        /// <summary>
        /// Joins Id and Login with an underscore: Id 42 and Login "abc" give "42_abc".
        /// </summary>
        private string ComputePictureKey(IUserInfos userInfos)
        {
            return userInfos.Id + "_" + userInfos.Login;
        }

        /// <summary>
        /// For each format, asks for the expected file name, rescales the reference picture keeping
        /// its aspect ratio, and writes the result into the pictures folder under the rescaled
        /// file's name.
        /// </summary>
        private void GenerateAndStorePictures(string pictureKey, IMemoryFile referencePicture, IEnumerable<UserPictureFormat> formats)
        {
            foreach (var format in formats)
            {
                var pictureName = _userPictureService.GetExpectedPictureName(pictureKey, format);
                var rescaledPicture = _pictureRescaleManager.ResizePreserveRatio(referencePicture, format, pictureName);
                
                Logger.Debug("New user picture file " + rescaledPicture.Filename + " have been generated.");

                var finalPath = Path.Combine(_userPictureService.GetPhysicalPathForPictures().FullName, rescaledPicture.Filename);
                _fileManager.SaveToDisk(rescaledPicture, finalPath);

                Logger.Debug("Picture " + finalPath + " have been stored to disk.");
            }
        }
    }
}
