/*
 * Manages the application logo path held in the UICustomization_ApplicationLogoPath setting. It
 * reads the current value with a name complement from PictureBase appended, reads the setting's
 * declared default, saves a new path, and builds the web path for an uploaded logo. The two
 * overrides give PictureBase the logo folder and the default logo path.
 */
using System;
using System.IO;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.Contracts.Constants.UI;
using CalreVik.Framework.FileSystem;
using CalreVik.Framework.ImageProcessing.Abstractions;
using CalreVik.Front.BLL.MVC;
using CalreVik.Front.BLL.Resource;
using NLog;

namespace CalreVik.Front.BLL.Pictures.LogoPicture
{
    public class LogoPictureService : PictureBase, ILogoPictureService 
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private const string LogoPathSetting = "UICustomization_ApplicationLogoPath";
        private readonly IApplicationSettingService _applicationSettingService;
        private readonly ISettingDefinitionService _settingDefinitionService;
        private readonly ISettingUsageService _settingUsageService;

        public LogoPictureService(IApplicationSettingService applicationSettingService, ISettingDefinitionService settingDefinitionService, ISettingUsageService settingUsageService, IWebsiteHostingHelper websiteHostingHelper, IFileManager fileManager, IPictureManager pictureManager, IPictureRescaleManager pictureRescaleManager, IResourceManagementService resourceManagementService) 
            : base(websiteHostingHelper, fileManager, pictureManager, pictureRescaleManager, resourceManagementService)
        {
            _applicationSettingService = applicationSettingService ?? throw new ArgumentNullException(nameof(applicationSettingService));
            _settingDefinitionService = settingDefinitionService ?? throw new ArgumentNullException(nameof(settingDefinitionService));
            _settingUsageService = settingUsageService ?? throw new ArgumentNullException(nameof(settingUsageService));
        }

        /// <summary>
        /// The complement is computed from the file name alone and then appended to the full stored
        /// path.
        /// </summary>
        public string GetActualLogo()
        {
            var logoPath = _applicationSettingService.GetSettingValue(LogoPathSetting);
            var dynamicComplement = GetPictureNameComplement(Path.GetFileName(logoPath));
            return logoPath + dynamicComplement; 
        }
        /// <summary>
        /// Returns the default from the setting definition for the current usage, not the stored
        /// value, so SaveLogoPath does not affect it.
        /// </summary>
        public string GetDefaultLogo()
        {
            var usage = _settingUsageService.GetApplicationSettingsUsage();
            return _settingDefinitionService.GetByKey(LogoPathSetting, usage).DefaultValue;
        }

        public void SaveLogoPath(string destinationPath)
        {
            // The path is stored as given, with no check that a file exists there.
            _applicationSettingService.UpdateSettingValue(LogoPathSetting, destinationPath);
        }

        public string GetLogoDestinationPath(string pictureName)
        {
            // Always uses forward slashes. For example, name "logo.png" gives "/" +
            // LogoPicturesPath + "/logo.png", a web path on any platform.
            return "/" + PictureDestinationPath + "/" + pictureName;
        }

        public override string PictureDestinationPath => UIPathsConsts.LogoPicturesPath;

        public override string DefaultPicturePath => UIPathsConsts.LogoPictureDefaultPath;
    }
}
