/*
 * Replaces or removes a user's profile picture. An upload is checked for size, extension, image
 * content and resolution; then every predefined format is regenerated from it, written to the
 * pictures folder and tied to the user through a picture key. The key stored on the user is what
 * links the record to its files, which are found per format through IUserPictureService. Rejected
 * uploads return a PictureUpdateResult value, null arguments throw, and failures after validation
 * are logged and returned as InternalError.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Contracts.Constants.UI;
using CalreVik.Framework.FileSystem;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.ImageProcessing.Abstractions;
using CalreVik.Front.BLL.Enums;
using CalreVik.Front.BLL.Security.UserManagement.UserPicture;
using NLog;
using System.IO;

namespace CalreVik.Front.BLL.Security.UserManagement.UserPicture
{
    /// <summary>
    /// Service applicatif de gestion des images de profil utilisateur.
    /// Combine les services de téléchargement, redimensionnement, stockage et accès aux images.
    /// </summary>
    public class UserPictureUpdateService : IUserPictureUpdateService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IUserPictureService _userPictureService;
        private readonly IUserService _userService;
        private readonly IPictureRescaleManager _pictureRescaleManager;
        private readonly IPictureManager _pictureManager;
        private readonly IFileManager _fileManager;

        /// <summary>
        /// Constructeur principal.
        /// </summary>
        public UserPictureUpdateService(
            IUserPictureService userPictureService,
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

        public PictureUpdateResult UpdateUserPicture(IUserInfos userInfos, IMemoryFile pictureFile, long actingUserId)
        {
            #region Sanity checks

            if (userInfos == null || !userInfos.Id.HasValue)
                throw new ArgumentNullException(nameof(userInfos), "Unable to update picture for null user or user with null id");

            if (pictureFile == null)
                throw new ArgumentNullException(nameof(pictureFile));

            // Size bounds are in bytes and inclusive, from 10240 (10 KiB) to 4194304 (4 MiB); a
            // 5,000,000-byte file, for example, returns InvalidSize.
            if (pictureFile.FileContent.Length < 10240
                || pictureFile.FileContent.Length > 4194304)
                return PictureUpdateResult.InvalidSize;

            // The extension from Path.GetExtension must match at least one allowed extension,
            // ignoring case. All with a negated comparison is true only when none matches.
            if (UIFileUploads.UserPictureAllowedFileExtensions.All(e => !string.Equals(e, Path.GetExtension(pictureFile.Filename), StringComparison.OrdinalIgnoreCase)))
                return PictureUpdateResult.InvalidExtension;

            // VerifyIsPicture also produces pictureInfo, which the resolution check needs, so this
            // check must run first.
            if (!_pictureManager.VerifyIsPicture(pictureFile, out var pictureInfo, null))
                return PictureUpdateResult.NotAPicture;

            if (!_pictureRescaleManager.CanRescaleToSize(pictureInfo, UserPicturePredefinedFormats.Large))
                return PictureUpdateResult.InvalidResolution;

            #endregion Sanity checks

            // The checks above run outside this try, so exceptions they raise, such as from
            // VerifyIsPicture, reach the caller instead of becoming InternalError.
            try
            {
                var user = _userService.GetById(userInfos.Id.Value, false, false);

                // On delete toutes les images s'il y en as et on redessine toutes es images
                // (Alternativement, on peut faire une methode qui ajoute ou remplace uniquement les images qui manquent ou ne sont pas coherentes avec le nouveau flux fournis)...
                DeleteAllWithPictureKey(user.PictureKey);

                // Old files are removed first, under the key currently stored on the user. That
                // key can equal the one computed here when Id and Login are unchanged.
                var pictureKey = ComputePictureKey(userInfos);
                GenerateAndStorePictures(pictureKey, pictureFile, UserPicturePredefinedFormats.GetList());

                // The user record is saved only after every format has been generated and stored;
                // an exception in between skips the save and returns InternalError.
                user.PictureKey = pictureKey;
                user.ManageTrackingProperties(actingUserId);
                _userService.Save(user);

                return PictureUpdateResult.Success;
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Unable to process or save new user picture");
                return PictureUpdateResult.InternalError;
            }
        }

        /// <summary>
        /// Supprime toutes les images issues des rescales de l'image d'origine fournie
        /// </summary>
        /// <param name="userInfos">informations sur l'utilisateur auquel la picture appartient</param>
        public void DeleteUserPictures(IUserInfos userInfos)
        {
            #region Sanity checks

            if (userInfos == null || !userInfos.Id.HasValue)
                throw new ArgumentException("Unable to update picture for null user or user with null id", nameof(userInfos));

            #endregion Sanity checks

            // There is no try block here, so lookup, deletion or save failures propagate to the
            // caller.
            var user = _userService.GetById(userInfos.Id.Value, false, false);
            DeleteAllWithPictureKey(user.PictureKey);

            user.PictureKey = null;
            _userService.Save(user);
        }

        /// <summary>
        /// Supprime les images rescale pour la clé spécifiée, si elle existent.
        /// </summary>
        private void DeleteAllWithPictureKey(string userPictureKey)
        {
            // A blank key is only logged; the loops below still run with it and delete whatever
            // GetPictureForScale returns.
            if (string.IsNullOrWhiteSpace(userPictureKey))
                Logger.Debug("Picture key is null for pictureKey "+ userPictureKey +", no pictures to delete");

            foreach (var format in UserPicturePredefinedFormats.GetList())
            {
                foreach (var diskFile in _userPictureService.GetPictureForScale(userPictureKey, format))
                {
                    Logger.Debug("Deleting picture " + diskFile.FullName + " for user picture key " + userPictureKey);
                    diskFile.Delete();
                }
            }
        }

        /// <summary>
        /// On va concaténer l'id avec le login afin de palier à une éventuelle modification de login
        /// </summary>
        private string ComputePictureKey(IUserInfos userInfos)
        {
            // Id is known to have a value here, so for Id 42 and Login "jdoe" the key is
            // "42_jdoe".
            return userInfos.Id + "_" + userInfos.Login;
        }

        private void GenerateAndStorePictures(string pictureKey, IMemoryFile referencePicture, IEnumerable<UserPictureFormat> formats)
        {
            foreach (var imageFormat in formats)
            {
                // Each format is resized from the same original upload, not from an earlier
                // generated size, and its expected name is derived from the key and format.
                var generatedPictureName = _userPictureService.GetExpectedPictureName(pictureKey, imageFormat);

                // on génère l'image rescale
                var generatedFile = _pictureRescaleManager.ResizePreserveRatio(referencePicture, imageFormat, generatedPictureName, "#ffffffff");
                Logger.Debug("New user picture file "+generatedFile.Filename+" have been generated.");

                // persistence de l'image rescale
                var pictureFullname = Path.Combine(_userPictureService.GetPhysicalPathForPictures().FullName, generatedFile.Filename);
                _fileManager.SaveToDisk(generatedFile, pictureFullname);
                Logger.Debug("Picture "+ pictureFullname + " have been stored to disk.");
            }
        }
    }
}
