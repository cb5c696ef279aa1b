/*
 * Drives the Administration page for customising the interface: theme colours, logo, environment
 * label and version display, and the welcome message and picture. Index builds a
 * CustomInterfaceViewModel from LESS variable values, three application settings and the welcome
 * message for the active language. Each POST action writes through one service, registers user
 * notifications, and redirects so the page is rebuilt from stored values. Uploaded pictures are
 * first copied under a fixed file name, size and PNG format, and their destination path is saved
 * only when that copy reports Success.
 */
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.Front.BLL.Enums;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.MVC.ThemeManagement.Services;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Pictures.LogoPicture;
using CalreVik.Front.BLL.Welcome;
using CalreVik.Front.UI.Areas.Administration.Models.CustomInterface;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ImageProcessing;
using Microsoft.AspNetCore.Mvc;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    [Area("Administration")]
    [FeatureRequirement("Custom_Interface")]
    public class CustomInterfaceController : CalreVikControllerBase
    {
        private readonly ILessFileUpdateService _lessFileUpdateService;
        private readonly IApplicationSettingService _applicationSettingService;
        private readonly ILogoPictureService _logoPictureService;
        private readonly IWelcomeService _welcomeService;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public CustomInterfaceController(ILessFileUpdateService lessFileUpdateService, IApplicationSettingService applicationSettingService,
            ILogoPictureService logoPictureService, IWelcomeService welcomeService)
        {
            // Each dependency is checked here, so a missing registration fails when the controller
            // is built rather than inside an action.
            _lessFileUpdateService = lessFileUpdateService ?? throw new ArgumentNullException(nameof(lessFileUpdateService));
            _applicationSettingService = applicationSettingService ?? throw new ArgumentNullException(nameof(applicationSettingService));
            _logoPictureService = logoPictureService ?? throw new ArgumentNullException(nameof(logoPictureService));
            _welcomeService = welcomeService ?? throw new ArgumentNullException(nameof(welcomeService));
        }

        /// <summary>
        /// IndexReload and Index both render the page through the same private overload and differ
        /// only in the flag they pass.
        /// </summary>
        public IActionResult IndexReload()
        {
            return Index(true);
        }

        public IActionResult Index()
        {
            return Index(false);
        }

        [RequireAuthentication]
        private IActionResult Index(bool themeHasChanged)
        {
            // These names are looked up in the LESS variables; TryGetValue below leaves a local at
            // its default when a name is missing from the result.
            var vars = new List<string>() { "font-color", "main-color", "main-color-transparent" };
            var varsValue = _lessFileUpdateService.GetVariablesValue(vars);
            varsValue.TryGetValue("main-color", out var mainColor);
            varsValue.TryGetValue("font-color", out var fontColor);
            varsValue.TryGetValue("main-color-transparent", out var mainColorTransparent);

            var envLabel = _applicationSettingService.GetByKey("UICustomization_ApplicationEnvironmentLabel", false).GetStringValue();
            var displayLabel = _applicationSettingService.GetByKey("UICustomization_DisplayApplicationEnvironmentLabel", false).GetValueAs<bool>();
            var displayVersion = _applicationSettingService.GetByKey("UICustomization_DisplayApplicationEnvironmentVersionNumber", false).GetValueAs<bool>();

            var themeVm = new ThemeViewModel(mainColor, fontColor);

            var logoVm = new LogoViewModel();
            // The message is fetched for the language active in the navigation context, and
            // SaveWelcomeMessage writes for that same language.
            var message = _welcomeService.GetActualWelcomeMessage(NavigationContextManager.ActiveLanguage);

            // The nameof expressions fix the labels: AreaLabel and ActionTrackingContext are
            // "Administration" and ActionLabel is "Index"; ControllerLabel passes
            // "CustomInterfaceController" through RemoveSuffix with "Controller".
            var viewModel = new CustomInterfaceViewModel { Theme = themeVm, EnvironmentLabel = envLabel, 
                DisplayEnvironmentLabel = displayLabel.Value, DisplayVersionNumber = displayVersion.Value, 
                Logo = logoVm, WelcomeMessage = message, AreaLabel = nameof(HomeController.Administration), 
                ControllerLabel = nameof(CustomInterfaceController).RemoveSuffix(nameof(Controller)), 
                ActionLabel = nameof(Index), DisplayingHelp = true, DisplayingUserProfileButton = true,
                ActiveActionTracking = true, ActionTrackingContext = nameof(HomeController.Administration)};

            return View("Index", viewModel);
        }

        [HttpPost]
        public IActionResult SaveLogo(LogoViewModel logoVm)
        {
            // The notification manager is resolved per request, and notifications registered on it
            // are shown after the redirect at the end.
            var notificationManager = GetService<IUserNotificationManager>();
            // A null LogoPicture only produces an info notification; otherwise only the first
            // posted file is used and any further files are ignored.
            if (logoVm.LogoPicture != null)
            {
                var file = logoVm.LogoPicture.FirstOrDefault();
                var fileName = "CustomLogo.png";
                // The file is copied under the fixed name CustomLogo.png as a 50 by 50 PNG, so
                // every upload targets the same file name.
                var result = _logoPictureService.CopyPicture(file, new PictureFormat(50, 50, ImageTypes.ImageTypeDefinitions.Png), fileName);
                if (result == PictureUpdateResult.Success)
                {
                    // Only the path lookup and save are guarded; an exception thrown by
                    // CopyPicture is not caught here and leaves the action.
                    try
                    {
                        var path = _logoPictureService.GetLogoDestinationPath(fileName);
                        _logoPictureService.SaveLogoPath(path);
                        Logger.Info("New logo picture uploaded");
                        // The success text comes from the result's description, and the failure
                        // branch below shows that description too.
                        notificationManager.RegisterNotification(new UserNotification("success", result.GetDescription()));
                    }
                    catch (Exception e)
                    {
                        Logger.Warn(e, "Error while saving the logo path in the database");
                        notificationManager.RegisterNotification(new UserNotification("error", UITranslationProvider.GetLabel("Generic.Errors", "Error")));
                    }
                }
                else
                {
                    Logger.Info(" Invalid Logo picture provided");
                    notificationManager.RegisterNotification(new UserNotification("error", result.GetDescription()));
                }
            }
            else
            {
                Logger.Info("New logo picture provided empty or in invalid format");
                notificationManager.RegisterNotification(new UserNotification("info", UITranslationProvider.GetLabel("Generic.Errors", "InvalidImageFormat")));
            }
            // Every branch ends with this redirect, so a refresh of the page does not resubmit the
            // upload.
            return RedirectToAction("Index");
        }

        #region Restore default setting

        [HttpPost]
        public IActionResult RestoreDefaultLogo()
        {
            var notificationManager = GetService<IUserNotificationManager>();
            try
            {
                // No file is copied here; the default logo path is stored through the same
                // SaveLogoPath call that a successful upload uses.
                var path = _logoPictureService.GetDefaultLogo();
                _logoPictureService.SaveLogoPath(path);
                notificationManager.RegisterNotification(new UserNotification("success", UITranslationProvider.GetLabelFormat("Generic.Notifications", "updateSuccess")));
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error while restore default logo");
                notificationManager.RegisterNotification(new UserNotification("error", UITranslationProvider.GetLabelFormat("Generic.Notifications", "updateError")));
            }
            return RedirectToAction("Index");
        }

        #endregion

        [HttpPost]
        public IActionResult SaveLabel(CustomInterfaceViewModel customInterfaceVm)
        {
            var notificationManager = GetService<IUserNotificationManager>();
            try
            {
                // The three settings are written in order with no rollback, so an exception on the
                // second or third leaves the earlier ones updated. The booleans are stored as
                // their ToString text, "True" or "False", which Index reads back with
                // GetValueAs<bool>.
                _applicationSettingService.UpdateSettingValue("UICustomization_ApplicationEnvironmentLabel", customInterfaceVm.EnvironmentLabel);
                _applicationSettingService.UpdateSettingValue("UICustomization_DisplayApplicationEnvironmentLabel", customInterfaceVm.DisplayEnvironmentLabel.ToString());
                _applicationSettingService.UpdateSettingValue("UICustomization_DisplayApplicationEnvironmentVersionNumber", customInterfaceVm.DisplayVersionNumber.ToString());
                notificationManager.RegisterNotification(new UserNotification("success", UITranslationProvider.GetLabelFormat("Generic.Notifications", "updateSuccess")));
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error while saving label");
                notificationManager.RegisterNotification(new UserNotification("error", UITranslationProvider.GetLabelFormat("Generic.Notifications", "updateError")));
            }
            return RedirectToAction("Index");
        }

        [HttpPost]
        public IActionResult SaveWelcomeMessage(CustomInterfaceViewModel customInterfaceVm)
        {
            var notificationManager = GetService<IUserNotificationManager>();
            // Set only in the catch block, because success and per-item failure notifications are
            // registered directly by the two helpers.
            UserNotification notification = null;

            try
            {
                // When both fields are null nothing is saved and no notification is registered.
                // Otherwise the picture is handled before the message.
                if (customInterfaceVm.WelcomeMessage != null || customInterfaceVm.WelcomePicture != null)
                {
                    UpdateWelcomePicture(customInterfaceVm.WelcomePicture, notificationManager);
                    UpdateWelcomeMessage(customInterfaceVm.WelcomeMessage, notificationManager);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error while saving welcome message and/or picture");
                notification = new UserNotification("error", UITranslationProvider.GetLabelFormat("Generic.Notifications", "updateError"));
            }
            finally
            {
                // The finally block registers only the error notification created by the catch, if
                // there was one.
                if (notification != null)
                {
                    notificationManager.RegisterNotification(notification);
                }
            }

            return RedirectToAction("Index");
        }

        private void UpdateWelcomePicture(Microsoft.AspNetCore.Http.IFormFile file, IUserNotificationManager userNotificationManager)
        {
            // A null file is a no-op, so posting only a message leaves the current welcome picture
            // in place.
            if( file != null)
            {
                var fileName = "WelcomePicture.png";
                // The file is copied under the fixed name WelcomePicture.png as a 180 by 180 PNG;
                // its path is saved only when the copy reports Success.
                var result = _welcomeService.CopyPicture(file, new PictureFormat(180, 180, ImageTypes.ImageTypeDefinitions.Png), fileName);
                if (result == PictureUpdateResult.Success)
                {
                    try
                    {
                        var path = _welcomeService.GetWelcomePictureDestinationPath(fileName);
                        _welcomeService.SaveWelcomePicturePath(path);
                        Logger.Info("New welcome picture uploaded");
                        userNotificationManager.RegisterNotification(new UserNotification("success", result.GetDescription()));
                    }
                    catch (Exception e)
                    {
                        Logger.Warn(e, "Error while saving the logo path in the database");
                        userNotificationManager.RegisterNotification(new UserNotification("error", UITranslationProvider.GetLabel("Generic.Errors", "Error")));
                    }
                }
                else
                {
                    Logger.Info(" Invalid welcome picture provided");
                    userNotificationManager.RegisterNotification(new UserNotification("error", result.GetDescription()));
                }
            }
        }

        private void UpdateWelcomeMessage(string message, IUserNotificationManager userNotificationManager)
        {
            // A null or empty message is skipped, but a whitespace-only message is still passed to
            // SaveWelcomeMessage.
            if (!string.IsNullOrEmpty(message))
            {
                UserNotification notification = null;
                try
                {
                    var result = _welcomeService.SaveWelcomeMessage(message, NavigationContextManager.User, NavigationContextManager.ActiveLanguage);
                    // Only Success produces a notification; any other TranslationResultEnum value
                    // returns silently with nothing shown.
                    if(result.TranslationResultEnum == CalreVik.BLL.Services.Globalization.TranslationResultEnum.Success)
                    {
                        notification = new UserNotification("success", UITranslationProvider.GetLabelFormat("Generic.Notifications", "updateSuccess"));
                    }
                }
                catch (Exception e)
                {
                    Logger.Warn(e, "Error while saving the welcome message in the database");
                    notification = new UserNotification("error", UITranslationProvider.GetLabelFormat("Generic.Notifications", "updateError"));
                }

                if(notification != null)
                {
                    userNotificationManager.RegisterNotification(notification);
                }
            }
        }

        [HttpPost]
        public IActionResult SaveTheme(ThemeViewModel themeVm)
        {
            var notificationManager = GetService<IUserNotificationManager>();
            try
            {
                // This call runs before ProcessUpdating, so the LESS update receives the model
                // after it has applied the main colour.
                themeVm.ApplyMainColorToMainColorTransparent();
                _lessFileUpdateService.ProcessUpdating(themeVm);
                // Besides the LESS update, both colours are also kept as application settings; an
                // exception after ProcessUpdating can leave the two stores out of step.
                _applicationSettingService.UpdateSettingValue("UICustomization_ThemeMainColor", themeVm.MainColor.Value);
                _applicationSettingService.UpdateSettingValue("UICustomization_ThemeFontColor", themeVm.FontColor.Value);
                notificationManager.RegisterNotification(new UserNotification("success", UITranslationProvider.GetLabelFormat("Generic.Notifications", "updateSuccess")));
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error while saving theme");
                notificationManager.RegisterNotification(new UserNotification("error", UITranslationProvider.GetLabelFormat("Generic.Notifications", "updateError")));
            }
            // SaveTheme is the only action here that redirects to IndexReload instead of Index.
            return RedirectToAction("IndexReload");
        }
    }
}
