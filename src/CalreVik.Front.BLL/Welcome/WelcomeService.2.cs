/*
 * Manages the picture and the message shown on the welcome page. The picture path is kept as an
 * application setting: reading it appends a complement from the PictureBase helper to the stored
 * path, and saving overwrites that setting. The message is kept as a translation label under a
 * fixed group and key, and it is read and written per language. The two overridden path properties
 * give the base class the welcome-specific destination and default picture paths.
 */
using Autofac;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services;
using CalreVik.BLL.Services.Globalization;
using CalreVik.Contracts.Constants.UI;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.FileSystem;
using CalreVik.Framework.ImageProcessing.Abstractions;
using CalreVik.Front.BLL.MVC;
using CalreVik.Front.BLL.Pictures;
using CalreVik.Front.BLL.Resource;
using System.IO;

namespace CalreVik.Front.BLL.Welcome
{
    public class WelcomeService : PictureBase, IWelcomeService
    {
        /// <summary>
        /// The same setting name is used by GetActualWelcomePicture and SaveWelcomePicturePath, so
        /// both always point at the same stored value.
        /// </summary>
        private const string WelcomePicturePathSetting = "UICustomization_WelcomePicturePath";

        private readonly IApplicationSettingService _applicationSettingService;
        private readonly ITranslationUpdateService _translationUpdateService;
        private readonly IUITranslationProvider _translationProvider;
        
        /// <summary>
        /// Together with TranslationGroupKey, this key identifies the message for both the read and
        /// the save. Changing either one makes previously saved messages unreachable.
        /// </summary>
        private const string _translationKeyForMessage = "welcomeMessageContent";

        public WelcomeService(IApplicationSettingService applicationSettingService,
            ITranslationUpdateService translationUpdateService,
            IUITranslationProvider translationProvider,
            IWebsiteHostingHelper websiteHostingHelper,
            IFileManager fileManager,
            IPictureManager pictureManager,
            IPictureRescaleManager pictureRescaleManager,
            IResourceManagementService resourceManagementService) : base (websiteHostingHelper, fileManager, pictureManager, pictureRescaleManager, resourceManagementService)
        {
            _applicationSettingService = applicationSettingService;
            _translationUpdateService = translationUpdateService;
            _translationProvider = translationProvider;
        }

        public override string PictureDestinationPath
        {
            get
            {
                return UIPathsConsts.WelcomePicturesPath;
            } 
        }

        public override string DefaultPicturePath
        {
            get
            {
                return UIPathsConsts.WelcomePictureDefaultPath;
            }
        }

        public string TranslationGroupKey 
        {
            get
            {
                return "UI.Administration.CustomInterface";
            }
        }

        public string GetWelcomePictureDestinationPath(string pictureName)
        {
            // The result always starts with a slash: pictureName "a.png" gives "/" +
            // PictureDestinationPath + "/a.png". A destination that already starts with a slash
            // would therefore produce a doubled slash.
            return "/" + PictureDestinationPath + "/" + pictureName;
        }

        public string GetActualWelcomePicture()
        {
            string actualPath = _applicationSettingService.GetSettingValue(WelcomePicturePathSetting, true);

            // Add version in picture name for bypassing cache
            string complement = GetPictureNameComplement(Path.GetFileName(actualPath));

            // The complement is appended after the whole stored path, including its extension. Its
            // value is derived from the file name alone.
            string actualWelcomePicture = actualPath + complement;
            return actualWelcomePicture
;       }

        public void SaveWelcomePicturePath(string path)
        {
            _applicationSettingService.UpdateSettingValue(WelcomePicturePathSetting, path);
        }

        public string GetActualWelcomeMessage(ILanguage language)
        {
            string welcomeMessage = _translationProvider.GetLabel(TranslationGroupKey, _translationKeyForMessage, language);
            return welcomeMessage;
        }

        public TranslationLabelResult SaveWelcomeMessage(string message, IUserInfos user, ILanguage language)
        {
            // Only MainLabel is filled in, so the other label values are left at their defaults.
            var values = new TranslationLabelValueHolder()
            {
                MainLabel = message
            };

            // The message is stored for the given language only, and the service's result is
            // returned to the caller unchanged.
            return _translationUpdateService.AddOrUpdateKeyedElementTranslation(TranslationGroupKey, _translationKeyForMessage, values, user, language, false);
        }
    }
}
