/*
 * Copies the stored UI customization colors into the Less theme file. Start reads three color
 * settings, wraps them in a ThemeViewModel and passes it to the Less update service, which
 * rewrites the file.
 */
using System;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.MVC.ThemeManagement.Services;
using NLog;

namespace CalreVik.Front.BLL.MVC.ThemeManagement
{
    public class StartupThemeManager
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly ILessFileUpdateService _lessFileUpdateService;
        private readonly IApplicationSettingService _applicationSettingService;

        public StartupThemeManager(ILessFileUpdateService lessFileUpdateService, IApplicationSettingService applicationSettingService)
        {
            _lessFileUpdateService = lessFileUpdateService ?? throw new ArgumentNullException(nameof(lessFileUpdateService));
            _applicationSettingService = applicationSettingService ?? throw new ArgumentNullException(nameof(applicationSettingService));
        }

        public void Start()
        {
            Logger.Info("Running StartupThemeManager to update less theme file with customized application settings");
            // Settings are read by these exact keys, and their values go straight into the Less
            // file.
            var mainColor = _applicationSettingService.GetSettingValue("UICustomization_ThemeMainColor");
            var secondaryColor = _applicationSettingService.GetSettingValue("UICustomization_ThemeSecondaryColor");
            var fontColor = _applicationSettingService.GetSettingValue("UICustomization_ThemeFontColor");

            // The arguments are passed in the order main, font, secondary.
            var themeUiModel = new ThemeViewModel(mainColor, fontColor, secondaryColor);

            // ProcessUpdating logs failures while rewriting the file, and they do not propagate
            // from here.
            _lessFileUpdateService.ProcessUpdating(themeUiModel);
        }
    }
}
