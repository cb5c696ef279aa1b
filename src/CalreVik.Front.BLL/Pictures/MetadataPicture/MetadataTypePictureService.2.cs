/*
 * Resolves the picture shown for a metadata type. The lookup tries, in order, a custom picture
 * named after the type, an uploaded picture under its key, a default picture under its key, and
 * finally a one-letter picture taken from the type's label. Returned paths are web-relative and
 * begin with the directory separator. Only those from the main lookup carry a browser complement.
 * Physical paths and complements come from PictureBase, and DeleteCustomPicture removes a file
 * from the upload folder.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.Constants.UI;
using CalreVik.Front.BLL.MVC;
using CalreVik.Front.BLL.Resource;
using CalreVik.Framework.FileSystem;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ImageProcessing.Abstractions;
using NLog;
using System;
using System.IO;
using System.Linq;

namespace CalreVik.Front.BLL.Pictures.MetadataPicture
{
    public class MetadataTypePictureService : PictureBase, IMetadataTypePictureService
    {
        private readonly ILanguageService _languageService;

        public MetadataTypePictureService(
            IWebsiteHostingHelper websiteHostingHelper,
            IFileManager fileManager,
            IPictureManager pictureManager,
            IPictureRescaleManager pictureRescaleManager,
            IResourceManagementService resourceManagementService,
            ILanguageService languageService)
            : base(websiteHostingHelper,
                fileManager,
                pictureManager,
                pictureRescaleManager,
                resourceManagementService)
        {
            _languageService = languageService;
        }

        #region Logger
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        #endregion

        #region Methods
        /// <summary>
        /// Deletes the named file from the upload folder; errors are logged and reported as false,
        /// while File.Delete on a missing file does not throw, so that case returns true.
        /// </summary>
        public bool DeleteCustomPicture(string pictureKey)
        {
            try
            {
                File.Delete(GetPicturePhysicalPath(pictureKey, false));
            }
            catch (Exception e)
            {
                Logger.Warn(e, "Error during deletion of picture " + pictureKey);
                return false;
            }

            return true;
        }

        public string GetPictureFor(MetadataType metadataType)
        {
            // A null type gives an empty string, whereas a type with no usable picture gives null.
            if (metadataType == null)
            {
                return "";
            }

            // The custom picture name is the internal name passed through
            // RemoveAllNonAlphaNumeric, plus ".png".
            var result = GetPictureFor(metadataType.PictureKey, $"{metadataType.InternalName.RemoveAllNonAlphaNumeric()}.png");

            if (result == null)
            {
                Language language = _languageService.GetDefaultLanguage();
                // The fallback letter is the upper-cased first character of the label in the
                // default language; an empty label gives the default char from FirstOrDefault.
                var firstChar = metadataType.GetLabel(language).RemoveAllNonAlphaNumeric().ToUpper().FirstOrDefault();

                // The letter picture is looked up only in the default folder, and the path
                // returned for it has no complement.
                var oldpath = GetPicturePhysicalPath($"{firstChar}.png", true);
                if (!File.Exists(oldpath))
                {
                    return null;
                }

                result = Path.DirectorySeparatorChar + Path.Combine(DefaultPicturePath, $"{firstChar}.png");
            }
            
            return result;
        }

        public string GetPictureFor(string pictureKey, string customPicture = null)
        {
            // An empty key short-circuits to the Undefined picture in the default folder without
            // any file check.
            if (string.IsNullOrEmpty(pictureKey))
            {
                return Path.DirectorySeparatorChar + Path.Combine(UIPathsConsts.MetadataTypeDefaultPicturesPath, "Undefined.png");
            }

            if (string.IsNullOrEmpty(customPicture))
            {
                // Without a custom name, the key is returned in the default folder with no
                // existence check and no complement.
                return Path.DirectorySeparatorChar + Path.Combine(UIPathsConsts.MetadataTypeDefaultPicturesPath, pictureKey);
            }

            var newpath = Path.DirectorySeparatorChar + Path.Combine(PictureDestinationPath, customPicture);

            // 3 cases here 
            // 1 we retrieved a picture name to the customPicture variable, and this picture exist in the custom path => return custompath
            // 2 ..                          ..             and        ..         exists in the default path     => return default path
            // 3 ..                          ..             and        ..         dosent exists                  => return null to display the undefined picture
            if (!File.Exists(GetPicturePhysicalPath(customPicture, false)))
            {
                // The custom file is missing, so the key is tried in the upload folder next, then
                // in the default folder; null is returned only when all three are absent.
                newpath = Path.DirectorySeparatorChar + Path.Combine(PictureDestinationPath, pictureKey);
                // case 3
                if (!File.Exists(GetPicturePhysicalPath(pictureKey, false)))
                {
                    newpath = Path.DirectorySeparatorChar + Path.Combine(DefaultPicturePath, pictureKey);

                    if (!File.Exists(GetPicturePhysicalPath(pictureKey, true)))
                    {
                        return null;
                    }
                }
            }

            // The complement is computed against the upload folder from the file name alone, even
            // when newpath points to the default folder.
            var complement = GetPictureNameComplement(Path.GetFileName(newpath));

            return newpath + complement;
        }

        public string GetClassFor(MetadataType metadataType)
        {
            // Appends the fixed CSS class to the type's StyleKey; a null type throws here.
            return metadataType.StyleKey + " metadataTypePicture";
        }
        #endregion

        #region Properties
        public override string PictureDestinationPath => UIPathsConsts.MetadataTypePicturesPath;
        public override string DefaultPicturePath => UIPathsConsts.MetadataTypeDefaultPicturesPath;
        #endregion


    }
}
