/*
 * Resolves icon paths for metadata types and instances through a fallback chain. The order is: a
 * custom picture named after the type, the picture key in the custom folder, the picture key in
 * the default folder, and finally a default file named after the first character of the type
 * label. It also deletes custom pictures and builds the CSS class for a type.
 */
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.Constants.UI;
using CalreVik.Framework.FileSystem;
using CalreVik.Framework.ImageProcessing.Abstractions;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.MVC;
using CalreVik.Front.BLL.Resource;
using NLog;
using System;
using System.IO;
using System.Linq;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.BLL.Pictures.MetadataPicture
{
    public class MetadataTypePictureService : PictureBase, IMetadataTypePictureService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly ILanguageService _languageService;
         public override string PictureDestinationPath
        {
             get { return CalreVik.Contracts.Constants.UI.UIPathsConsts.MetadataTypePicturesPath; }
        } 

        public override string DefaultPicturePath
        {
            get { return CalreVik.Contracts.Constants.UI.UIPathsConsts.MetadataTypeDefaultPicturesPath; }
        }
        public MetadataTypePictureService(IWebsiteHostingHelper websiteHostingHelper, IFileManager fileManager, IPictureManager pictureManager, IPictureRescaleManager pictureRescaleManager, IResourceManagementService resourceManagementService, ILanguageService languageService)
            : base(
                websiteHostingHelper, fileManager, pictureManager, pictureRescaleManager, resourceManagementService)
        {
            _languageService = languageService;
        }


        /// <summary>
        /// File.Delete does not throw for a missing file, so that case also returns true. Other
        /// errors, such as denied access, are logged as warnings and return false.
        /// </summary>
        public bool DeleteCustomPicture(string pictureKey)
        {
            try
            {
                var filePath = GetPicturePhysicalPath(pictureKey, false);
                File.Delete(filePath);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Error during deletion of picture " + pictureKey);
                return false;
            }
        }

        /// <summary>
        /// Null metadata or a null type returns an empty string with the flag false. Otherwise the
        /// field values may supply a tool technology icon; when they report none, the flag stays
        /// false and the type's picture is returned instead.
        /// </summary>
        public string GetPictureFor(MetadataInstance metadata, out bool isPicturePathWithType)
        {
            isPicturePathWithType = false;
            var picturePath = "";

            if (metadata == null || metadata.MetadataType == null) return picturePath;

            picturePath = metadata.FieldValues.GetToolTechnologyIcon(out isPicturePathWithType);
            return isPicturePathWithType == false ? GetPictureFor(metadata.MetadataType) : picturePath;
        }

        public string GetPictureFor(MetadataType metadataType, bool withComplement = true)
        {
            if (metadataType == null)
                return "";
             
            // The type's internal name, passed through RemoveAllNonAlphaNumeric with ".png" added,
            // is tried as the custom picture before the picture key.
            var picturePath = GetPictureFor(metadataType.PictureKey, metadataType.InternalName.RemoveAllNonAlphaNumeric() + ".png", withComplement);
            // Null here means none of the three locations checked by the string overload held a
            // file.
            if (picturePath == null)
            {
                // Try to get a custom picture matching first chars of the metadata type label into default language
                var defaultLanguage = _languageService.GetDefaultLanguage();
                // Takes the first character of the cleaned, uppercased label in the default
                // language; for example, a label "server" leads to the file S.png.
                var firstChar = metadataType.GetLabel(defaultLanguage).RemoveAllNonAlphaNumeric().ToUpper().FirstOrDefault();
                var firstCharFile = GetPicturePhysicalPath($"{firstChar}.png", true);

                if (!File.Exists(firstCharFile))
                    return null;
         
                // If it exists use it
                picturePath = Path.DirectorySeparatorChar + Path.Combine(DefaultPicturePath, $"{firstChar}.png");
            }
             
            return picturePath;
        }

        /// <summary>
        /// An empty key returns Undefined.png from the default folder. With no custom picture, the
        /// key in the default folder is returned. Neither path is checked on disk or given a
        /// complement. Otherwise each candidate is checked in turn, and null is returned when none
        /// exists.
        /// </summary>
        public string GetPictureFor(string pictureKey, string customPicture = null, bool withComplement = true)
        {
            if (string.IsNullOrEmpty(pictureKey))
            {
                return Path.DirectorySeparatorChar + Path.Combine(UIPathsConsts.MetadataTypeDefaultPicturesPath, "Undefined.png");
            }
            if (string.IsNullOrEmpty(customPicture))
            {
                return Path.DirectorySeparatorChar + Path.Combine(UIPathsConsts.MetadataTypeDefaultPicturesPath, pictureKey);
            }

            var picturePath = Path.DirectorySeparatorChar + Path.Combine(PictureDestinationPath, customPicture);
            if (!File.Exists(GetPicturePhysicalPath(customPicture, false)))
            {
                picturePath = Path.DirectorySeparatorChar + Path.Combine(PictureDestinationPath, pictureKey);

                if (!File.Exists(GetPicturePhysicalPath(pictureKey, false)))
                {
                    picturePath = Path.DirectorySeparatorChar + Path.Combine(DefaultPicturePath, pictureKey);

                    // The true flag checks the default folder, matching the path built just above.
                    if (!File.Exists(GetPicturePhysicalPath(pictureKey, true)))
                    {
                        return null;
                    }
                }
            }

            var dynamicComplement = withComplement ? GetPictureNameComplement(Path.GetFileName(picturePath)) : "";
            return picturePath + dynamicComplement;
        }
        

        public string GetClassFor(MetadataType metadataType)
        {
            // A null StyleKey yields " metadataTypePicture", because concatenating null adds
            // nothing.
            return metadataType.StyleKey + " " + "metadataTypePicture";
        }

    }
}
