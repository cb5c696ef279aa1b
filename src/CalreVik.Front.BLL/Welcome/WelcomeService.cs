/*
 * Reads and saves the picture and the translated message shown on the welcome page for a given
 * context. Each context resolves to an application setting name that holds the picture path, and
 * to a translation key inside the TranslationGroupKey group. Getters and savers go through the
 * same resolvers, so a saved value is what later gets read. Picture locations come from the
 * overridden PictureBase paths, while the message text is stored per language through the
 * translation update service.
 */
using System.IO;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Globalization;
using CalreVik.Contracts.Constants.UI;
using CalreVik.Contracts.Constants.Welcome;
using CalreVik.Front.BLL.MVC;
using CalreVik.Front.BLL.Pictures;
using CalreVik.Front.BLL.Resource;
using CalreVik.Framework.FileSystem;
using CalreVik.Framework.ImageProcessing.Abstractions;


namespace CalreVik.Front.BLL.Welcome
{
    public class WelcomeService : PictureBase, IWelcomeService
    {
        #region Settings constantes

        private const string WelcomePicturePathSetting = "UICustomization_WelcomePicturePath";

        private const string MarketplacePicturePathSetting = "UICustomization_MarketplacePicturePath";

        #endregion
        #region Injections

        private readonly IApplicationSettingService _applicationSettingService;

        private readonly ITranslationUpdateService _translationUpdateService;

        private readonly IUITranslationProvider _translationProvider;

        #endregion

        #region
        private const string _translationKeyForHomePageMessage = "welcomeMessageContent";
        private const string _translationKeyForMarketplaceMessage = "marketplaceWelcomeMessageContent";
        #endregion

        #region Constructors

        public WelcomeService(IApplicationSettingService applicationSettingService,
            ITranslationUpdateService translationUpdateService,
            IUITranslationProvider translationProvider, 
            IWebsiteHostingHelper websiteHostingHelper, 
            IFileManager fileManager, 
            IPictureManager pictureManager, 
            IPictureRescaleManager pictureRescaleManager,
            IResourceManagementService resourceManagementService) : 
                    base(websiteHostingHelper,fileManager,pictureManager,pictureRescaleManager, resourceManagementService)
        {
            _applicationSettingService = applicationSettingService;
            _translationUpdateService = translationUpdateService;
            _translationProvider = translationProvider;
        }

        #endregion

        /// <summary>
        /// These override PictureBase members; PictureDestinationPath is also used below to build
        /// the public picture path.
        /// </summary>
        public override string PictureDestinationPath => UIPathsConsts.WelcomePicturesPath;

        public override string DefaultPicturePath => UIPathsConsts.WelcomePictureDefaultPath;

        #region Picture

        public string GetWelcomePictureDestinationPath(string pictureName)
        {
            // Builds a root-relative path: with PictureDestinationPath "welcome" and pictureName
            // "a.png", the result is "/welcome/a.png". No separators are trimmed, so a part that
            // already carries a slash yields a doubled one.
            return "/" + PictureDestinationPath + "/" + pictureName;
        }

        public string GetActualWelcomePicture(WelcomeMessageContextEnum welcomeMessageContext)
        {
            // The setting value is the stored path. Only its file name goes to the base class
            // GetPictureNameComplement, and the returned text is appended to the whole path.
            var settingsPath = _applicationSettingService.GetSettingValue(GetWelcomePicturePathForWelcomeMessageContext(welcomeMessageContext));
            var pictureNameComplement = GetPictureNameComplement(Path.GetFileName(settingsPath));
            return settingsPath + pictureNameComplement;
        }

        public void SaveWelcomePicturePath(string path, WelcomeMessageContextEnum welcomeMessageContext)
        {
            // Stores the path as given, under the same setting name GetActualWelcomePicture reads,
            // so the next read returns it plus the base class complement.
            _applicationSettingService.UpdateSettingValue(GetWelcomePicturePathForWelcomeMessageContext(welcomeMessageContext), path);
        }

        #endregion

        #region Message

        public string GetActualWelcomeMessage(ILanguage language, WelcomeMessageContextEnum welcomeMessageContext)
        {
            // Looks up the context's key in TranslationGroupKey for the given language, the same
            // group and key that SaveWelcomeMessage writes to.
            return _translationProvider.GetLabel(TranslationGroupKey, GetTranslationKeyForWelcomeMessageContext(welcomeMessageContext), language);
        }

        public TranslationLabelResult SaveWelcomeMessage(string message, IUserInfos user, ILanguage language, WelcomeMessageContextEnum welcomeMessageContext)
        {
            // Only MainLabel is filled, so the holder carries just this one text for the given
            // language.
            var welcomeMessageForPageContext = new TranslationLabelValueHolder { MainLabel = message };

            // The translation update service's result is returned unchanged, so callers inspect it
            // for the outcome.
            return _translationUpdateService.AddOrUpdateKeyedElementTranslation(TranslationGroupKey, GetTranslationKeyForWelcomeMessageContext(welcomeMessageContext), welcomeMessageForPageContext, user, language);
        }

        #endregion

        /// <summary>
        /// Get-only and fixed at construction, so every welcome message read or save addresses one
        /// translation group.
        /// </summary>
        public string TranslationGroupKey { get; } = "UI.Administration.CustomInterface";

        private string GetTranslationKeyForWelcomeMessageContext(WelcomeMessageContextEnum welcomeMessageContext)
        {
            // Any context other than Dashboard, including enum values added later, falls to the
            // marketplace key; this must match the mapping in
            // GetWelcomePicturePathForWelcomeMessageContext.
            switch (welcomeMessageContext)
            {
                case WelcomeMessageContextEnum.Dashboard:
                    return _translationKeyForHomePageMessage;
                default:
                    return _translationKeyForMarketplaceMessage;
            }
        }

        private string GetWelcomePicturePathForWelcomeMessageContext(WelcomeMessageContextEnum welcomeMessageContext)
        {
            // Same rule as the message key: only Dashboard reads the welcome picture setting, and
            // every other context reads the marketplace one.
            switch (welcomeMessageContext)
            {
                case WelcomeMessageContextEnum.Dashboard:
                    return WelcomePicturePathSetting;
                default:
                    return MarketplacePicturePathSetting;
            }
        }
    }
}
