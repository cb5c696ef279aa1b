/*
 * Copies the theme colours kept in application settings into the custom Less theme file. Start
 * reads the main and font colour settings, wraps them in a ThemeViewModel and passes that to the
 * Less update service, which logs errors instead of throwing them.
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
        #region Fields

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly ILessFileUpdateService _lessFileUpdateService;

        private readonly IApplicationSettingService _applicationSettingService;

        #endregion

        #region Constructor

        public StartupThemeManager(ILessFileUpdateService lessFileUpdateService, IApplicationSettingService applicationSettingService)
        {
            _lessFileUpdateService = lessFileUpdateService ?? throw new ArgumentNullException(nameof(lessFileUpdateService));
            _applicationSettingService = applicationSettingService ?? throw new ArgumentNullException(nameof(applicationSettingService));
        }

        #endregion

        #region Methods

        public void Start()
        {
            Logger.Info("Running StartupThemeManager to update less theme file with customized application settings");

            string mainColor = _applicationSettingService.GetSettingValue("UICustomization_ThemeMainColor", true);
            string fontColor = _applicationSettingService.GetSettingValue("UICustomization_ThemeFontColor", true);

            // Only two colours are read from settings, so whatever the transparent main colour
            // gets comes from ThemeViewModel itself.
            var theme = new ThemeViewModel(mainColor, fontColor);

            _lessFileUpdateService.ProcessUpdating(theme);
        }

        #endregion
    }
}
