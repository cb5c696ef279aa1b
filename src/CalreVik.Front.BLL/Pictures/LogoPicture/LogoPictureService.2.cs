/*
 * Manages the application logo, whose web path is held in an application setting. GetActualLogo
 * reads the setting and appends a browser complement, which PictureBase computes from the file
 * name within the logo upload folder. GetDefaultLogo returns the setting definition's default
 * value, and SaveLogoPath writes a new path back. Uploads go through the PictureBase copy logic,
 * which uses the logo folders supplied by the two overridden properties.
 */
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.Contracts.Constants.UI;
using CalreVik.Front.BLL.MVC;
using CalreVik.Front.BLL.Resource;
using CalreVik.Framework.FileSystem;
using CalreVik.Framework.ImageProcessing.Abstractions;
using NLog;
using System;
using System.IO;

namespace CalreVik.Front.BLL.Pictures.LogoPicture
{
    public class LogoPictureService : PictureBase, ILogoPictureService
    {
        private readonly IApplicationSettingService _applicationSettingService;
        private readonly ISettingDefinitionService _settingDefinitionService;
        private readonly ISettingUsageService _settingUsageService;
        /// <summary>
        /// The single setting key used by reading, default lookup and saving, so all three act on
        /// the same value.
        /// </summary>
        private const string LogoPathSetting = "UICustomization_ApplicationLogoPath";


        #region Logger
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        #endregion

        #region Constructor
        public LogoPictureService(
            IApplicationSettingService applicationSettingService,
            ISettingDefinitionService settingDefinitionService,
            ISettingUsageService settingUsageService,
            IWebsiteHostingHelper websiteHostingHelper,
            IFileManager fileManager,
            IPictureManager pictureManager,
            IPictureRescaleManager pictureRescaleManager,
            IResourceManagementService resourceManagementService
            )
            : base(websiteHostingHelper, fileManager, pictureManager, pictureRescaleManager, resourceManagementService)
        {
            // Null dependencies fail at construction rather than on first use, matching the base
            // constructor.
            _applicationSettingService = applicationSettingService ?? throw new ArgumentNullException(nameof(applicationSettingService));
            _settingDefinitionService = settingDefinitionService ?? throw new ArgumentNullException(nameof(settingDefinitionService));
            _settingUsageService = settingUsageService ?? throw new ArgumentNullException(nameof(settingUsageService));
        }
        #endregion

        #region Methods
        public string GetActualLogo()
        {
            var settingValue =  _applicationSettingService.GetSettingValue(LogoPathSetting, true);

            // Only the file name is kept, so the complement is always looked up in the logo upload
            // folder even if the setting points elsewhere; a setting ending in a.png uses that
            // folder's a.png.
            var complement = GetPictureNameComplement(Path.GetFileName(settingValue));

            // The complement is either empty or a query string starting with "?", so it is
            // appended straight after the path.
            return settingValue + complement;
        }

        public string GetDefaultLogo()
        {
            var usages = _settingUsageService.GetApplicationSettingsUsage();
            // The default is read from the setting definition matched against the application
            // setting usages, not from the stored value.
            return _settingDefinitionService.GetByKey(LogoPathSetting,usages).DefaultValue;
        }

        public void SaveLogoPath(string destinationPath)
        {
            _applicationSettingService.UpdateSettingValue(LogoPathSetting, destinationPath);
        }

        public string GetLogoDestinationPath(string pictureName)
        {
            // Builds a forward-slash web path: "x.png" becomes "/", the logo folder, "/x.png", the
            // form that SaveLogoPath stores.
            return $"/{PictureDestinationPath}/{pictureName}";
        }
        #endregion

        #region Properties
        /// <summary>
        /// These overrides point every PictureBase path helper and CopyPicture at the logo folders.
        /// </summary>
        public override string PictureDestinationPath => UIPathsConsts.LogoPicturesPath;
        public override string DefaultPicturePath => UIPathsConsts.LogoPictureDefaultPath;
        #endregion
    }
}
