/*
 * Runs the administration page for customizing the interface. The GET path builds one view model
 * from several sources: theme colors from LESS variables, environment-label settings, a logo
 * model, and the Dashboard and Marketplace welcome messages. The POST actions save the logo, the
 * label settings, a welcome message and picture, or the theme. Each POST action catches its own
 * failures, turns the outcome into a UserNotification registered through IUserNotificationManager,
 * and then redirects, so the feedback is shown on the next page load. SaveTheme is the one action
 * that redirects to IndexReload instead of Index.
 */
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.Contracts.Constants.Welcome;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.MVC.ThemeManagement.Services;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Pictures.LogoPicture;
using CalreVik.Front.BLL.Welcome;
using CalreVik.Front.UI.Areas.Administration.Models.CustomInterface;
using WelcomeMessageViewModel = CalreVik.Front.UI.Areas.Administration.Models.CustomInterface.WelcomeMessageViewModel;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ImageProcessing;
using CalreVik.Framework.ImageProcessing.ImageTypes;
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

		/// <summary>
		/// Static, so every controller instance writes to the same class logger.
		/// </summary>
		private static readonly NLog.ILogger Logger = LogManager.GetCurrentClassLogger();

		public CustomInterfaceController(ILessFileUpdateService lessFileUpdateService,
													 IApplicationSettingService applicationSettingService,
													 ILogoPictureService logoPictureService,
													 IWelcomeService welcomeService)
		{
			// Each dependency is checked, so a missing registration fails when the controller is
			// constructed instead of at the first action that needs it.
			_lessFileUpdateService = lessFileUpdateService ?? throw new ArgumentNullException(nameof(lessFileUpdateService));
			_applicationSettingService = applicationSettingService ?? throw new ArgumentNullException(nameof(applicationSettingService));
			_logoPictureService = logoPictureService ?? throw new ArgumentNullException(nameof(logoPictureService));
			_welcomeService = welcomeService ?? throw new ArgumentNullException(nameof(welcomeService));
		}

		/// <summary>
		/// This is the redirect target of SaveTheme; it shares the private Index below and differs
		/// only in passing true.
		/// </summary>
		public IActionResult IndexReload()
		{
			return Index(true);
		}

		public IActionResult Index()
		{
			return Index(false);
		}

		/// <summary>
		/// Private, so within this controller it is reached only through IndexReload and Index.
		/// </summary>
		[RequireAuthentication]
		private IActionResult Index(bool themeHasChanged)
		{
			var variables = new List<string> { "font-color", "main-color", "main-color-transparent", "secondary-color" };
			// Only these four variable names are requested; a name missing from the result leaves
			// its out variable null, because TryGetValue assigns the default on a miss.
			var colors = _lessFileUpdateService.GetVariablesValue(variables);
			colors.TryGetValue("main-color", out string mainColor);
			colors.TryGetValue("secondary-color", out string secondaryColor);
			colors.TryGetValue("font-color", out string fontColor);
			colors.TryGetValue("main-color-transparent", out string mainColorTransparent);
			var environmentLabel = _applicationSettingService.GetByKey("UICustomization_ApplicationEnvironmentLabel").GetStringValue();
			var displayEnvironmentLabel = _applicationSettingService.GetByKey("UICustomization_DisplayApplicationEnvironmentLabel").GetValueAs<bool>();
			var displayEnvironmentVersionNumber = _applicationSettingService.GetByKey("UICustomization_DisplayApplicationEnvironmentVersionNumber").GetValueAs<bool>();
			var theme = new ThemeViewModel(mainColor, fontColor, secondaryColor);
			var logo = new LogoViewModel();
			// Each welcome message is read for the active navigation language and tagged with its
			// context, so the form posting to SaveWelcomeMessage tells which message it updates.
			var welcomeVm = new CustomInterfaceViewModel(ContextAccessor)
			{
				Theme = theme,
				EnvironmentLabel = environmentLabel,
				DisplayEnvironmentLabel = displayEnvironmentLabel.Value,
				DisplayVersionNumber = displayEnvironmentVersionNumber.Value,
				Logo = logo,
				HomePageWelcomeMessage = new WelcomeMessageViewModel() { WelcomeMessage = _welcomeService.GetActualWelcomeMessage(NavigationContextManager.ActiveLanguage, WelcomeMessageContextEnum.Dashboard), WelcomeMessageContextEnum = WelcomeMessageContextEnum.Dashboard },
				MarketplaceWelcomeMessage = new WelcomeMessageViewModel() { WelcomeMessage = _welcomeService.GetActualWelcomeMessage(NavigationContextManager.ActiveLanguage, WelcomeMessageContextEnum.Marketplace), WelcomeMessageContextEnum = WelcomeMessageContextEnum.Marketplace },
				AreaLabel = "Administration",
				ControllerLabel = "CustomInterface",
				ActionLabel = "Index",
				DisplayingHelp = true, // le lien d'aide y est affiché
				DisplayingUserProfileButton = true, // le lien Connexion/Profil utilisateur y est affiché
				ActiveActionTracking = true,
				ActionTrackingContext = "Administration"
			};
			// The view name is explicit so IndexReload renders the Index view instead of looking
			// for a view named after itself.
			return View("Index", welcomeVm);
		}

		[HttpPost]
		public IActionResult SaveLogo(LogoViewModel logoVm)
		{
			// The notification manager is resolved per call through GetService rather than
			// injected in the constructor.
			var userNotificationManager = GetService<IUserNotificationManager>();

			// A post with no LogoPicture skips the copy and falls through to the info notification
			// at the end.
			if (logoVm.LogoPicture != null)
			{
				// Only the first posted file is used; any others are ignored.
				var file = logoVm.LogoPicture.FirstOrDefault();
				// The destination name is fixed, so each upload targets the same file, copied as a
				// 50 by 50 PNG.
				var destinationFileName = "CustomLogo.png";
				var result = _logoPictureService.CopyPicture(file, new PictureFormat(50, 50, ImageTypeDefinitions.Png), destinationFileName);

				UserNotification userNotification;
				// The logo path is stored only after a successful copy; a failure while storing it
				// is logged as a warning and reported with the generic error label instead of the
				// copy result's description.
				if (result == CalreVik.Front.BLL.Enums.PictureUpdateResult.Success)
				{
					try
					{
						var newPath = _logoPictureService.GetLogoDestinationPath(destinationFileName);
						_logoPictureService.SaveLogoPath(newPath);
						Logger.Info($"New logo picture uploaded");
						userNotification = new UserNotification("success", result.GetDescription());
					}
					catch (Exception exc)
					{
						Logger.Warn(exc, "Error while saving the logo path in the database");
						userNotification = new UserNotification("error", UITranslationProvider.GetLabel("Generic.Errors", "Error"));
					}
				}
				else
				{
					Logger.Info($" Invalid Logo picture provided");
					userNotification = new UserNotification("error", result.GetDescription());
				}
				userNotificationManager.RegisterNotification(userNotification);
				return RedirectToAction("Index");
			}

			// Reached only when LogoPicture was null.
			Logger.Info("New logo picture provided empty or in invalid format");
			var newLogoPicturenotification = new UserNotification("info", UITranslationProvider.GetLabel("Generic.Errors", "InvalidImageFormat"));
			userNotificationManager.RegisterNotification(newLogoPicturenotification);

			return RedirectToAction("Index");

		}

		[HttpPost]
		public IActionResult RestoreDefaultLogo()
		{
			var userNotificationManager = GetService<IUserNotificationManager>();
			UserNotification userNotification;

			try
			{
				// This only points the stored logo path back to the default logo; the previously
				// uploaded custom file is not touched here.
				var newPath = _logoPictureService.GetDefaultLogo();
				_logoPictureService.SaveLogoPath(newPath);
				userNotification = new UserNotification("success", UITranslationProvider.GetLabelFormat("Generic.Notifications", "updateSuccess"));
			}
			catch (Exception exc)
			{
				Logger.Error(exc, "Error while restore default logo");
				userNotification = new UserNotification("error", UITranslationProvider.GetLabelFormat("Generic.Notifications", "updateError"));
			}

			userNotificationManager.RegisterNotification(userNotification);
			return RedirectToAction("Index");

		}

		[HttpPost]
		public IActionResult SaveLabel(CustomInterfaceViewModel customInterfaceVm)
		{
			var userNotificationManager = GetService<IUserNotificationManager>();
			UserNotification userNotification;

			try
			{
				// The three settings are written one after another with no rollback, so a failure
				// on the second or third leaves the earlier ones updated. The booleans are stored
				// as their ToString text, which Index reads back through GetValueAs<bool>.
				_applicationSettingService.UpdateSettingValue("UICustomization_ApplicationEnvironmentLabel", customInterfaceVm.EnvironmentLabel);
				_applicationSettingService.UpdateSettingValue("UICustomization_DisplayApplicationEnvironmentLabel", customInterfaceVm.DisplayEnvironmentLabel.ToString());
				_applicationSettingService.UpdateSettingValue("UICustomization_DisplayApplicationEnvironmentVersionNumber", customInterfaceVm.DisplayVersionNumber.ToString());
				userNotification = new UserNotification("success", UITranslationProvider.GetLabelFormat("Generic.Notifications", "updateSuccess"));
			}
			catch (Exception exc)
			{
				Logger.Error(exc, "Error while saving label");
				userNotification = new UserNotification("error", UITranslationProvider.GetLabelFormat("Generic.Notifications", "updateError"));
			}

			userNotificationManager.RegisterNotification(userNotification);
			return RedirectToAction("Index");
		}

		[HttpPost]
		public IActionResult SaveWelcomeMessage(WelcomeMessageViewModel welcomeMessageViewModel)
		{
			var userNotificationManager = GetService<IUserNotificationManager>();
			// Stays null unless the catch runs, because the two helpers register their own
			// notifications.
			UserNotification userNotification = null;

			try
			{
				// Nothing happens when both parts are null; each helper also checks its own input.
				if (welcomeMessageViewModel.WelcomeMessage != null || welcomeMessageViewModel.WelcomePicture != null)
				{
					// The picture is handled first. An exception from CopyPicture is not caught
					// inside UpdateWelcomePicture, so it reaches the catch below and the message
					// update is skipped.
					UpdateWelcomePicture(welcomeMessageViewModel.WelcomePicture, userNotificationManager, welcomeMessageViewModel.WelcomeMessageContextEnum);
					UpdateWelcomeMessage(welcomeMessageViewModel.WelcomeMessage, userNotificationManager, welcomeMessageViewModel.WelcomeMessageContextEnum);
				}
			}
			catch (Exception exc)
			{
				Logger.Error(exc, "Error while saving welcome message and/or picture");
				userNotification = new UserNotification("error", UITranslationProvider.GetLabelFormat("Generic.Notifications", "updateError"));
			}
			finally
			{
				if (userNotification != null)
				{
					userNotificationManager.RegisterNotification(userNotification);
				}
			}

			return RedirectToAction("Index");
		}

		private void UpdateWelcomePicture(Microsoft.AspNetCore.Http.IFormFile file, IUserNotificationManager userNotificationManager, WelcomeMessageContextEnum welcomeMessageContext)
		{
			if (file != null)
			{
				// Dashboard maps to WelcomePicture.png and any other context to
				// MarketplacePicture.png, so each context keeps one picture file, copied as 180 by
				// 180 PNG.
				var destinationFileName = welcomeMessageContext.Equals(WelcomeMessageContextEnum.Dashboard) ? "WelcomePicture.png" : "MarketplacePicture.png";
				var result = _welcomeService.CopyPicture(file, new PictureFormat(180, 180, ImageTypeDefinitions.Png), destinationFileName);

				UserNotification userNotification;
				if (result == CalreVik.Front.BLL.Enums.PictureUpdateResult.Success)
				{
					try
					{
						var newPath = _welcomeService.GetWelcomePictureDestinationPath(destinationFileName);
						_welcomeService.SaveWelcomePicturePath(newPath, welcomeMessageContext);
						Logger.Info($"New welcome message for {welcomeMessageContext.ToString()} uploaded");
						userNotification = new UserNotification("success", result.GetDescription());
					}
					catch (Exception exc)
					{
						Logger.Warn(exc, "Error while saving the logo path in the database");
						userNotification = new UserNotification("error", UITranslationProvider.GetLabel("Generic.Errors", "Error"));
					}
				}
				else
				{
					Logger.Info($"Invalid welcome picture provided for {welcomeMessageContext.ToString()}");
					userNotification = new UserNotification("error", result.GetDescription());
				}

				userNotificationManager.RegisterNotification(userNotification);
			}
		}

		private void UpdateWelcomeMessage(string message, IUserNotificationManager userNotificationManager, WelcomeMessageContextEnum welcomeMessageContext)
		{

			// An empty string is treated like null: nothing is saved and no notification is added.
			if (!String.IsNullOrEmpty(message))
			{
				UserNotification userNotification = null;

				try
				{
					// The message is saved under the current user and the active language for the
					// given context.
					var result = _welcomeService.SaveWelcomeMessage(message, NavigationContextManager.User, NavigationContextManager.ActiveLanguage, welcomeMessageContext);
					// Only an UpdateSuccess result produces a notification; any other result
					// returns silently.
					if (result.TranslationResultEnum == CalreVik.BLL.Services.Globalization.TranslationResultEnum.UpdateSuccess)
					{
						userNotification = new UserNotification("success", UITranslationProvider.GetLabelFormat("Generic.Notifications", "updateSuccess"));
					}
				}
				catch (Exception exc)
				{
					Logger.Warn(exc, "Error while saving the welcome message in the database");
					userNotification = new UserNotification("error", UITranslationProvider.GetLabelFormat("Generic.Notifications", "updateError"));
				}
				
				if (userNotification != null)
				{
					userNotificationManager.RegisterNotification(userNotification);
				}
			}

		}

		[HttpPost]
		public IActionResult SaveTheme(ThemeViewModel themeVm)
		{
			var userNotificationManager = GetService<IUserNotificationManager>();
			UserNotification userNotification;

			try
			{
				// This runs before ProcessUpdating, so any change it makes to themeVm is included
				// in the LESS update.
				themeVm.ApplyMainColorToMainColorTransparent();
				// The LESS file is rewritten before the settings; if a later setting write throws,
				// the file and the stored settings no longer match.
				_lessFileUpdateService.ProcessUpdating(themeVm);
				_applicationSettingService.UpdateSettingValue("UICustomization_ThemeMainColor", themeVm.MainColor.Value);
				_applicationSettingService.UpdateSettingValue("UICustomization_ThemeSecondaryColor", themeVm.SecondaryColor.Value);
				_applicationSettingService.UpdateSettingValue("UICustomization_ThemeFontColor", themeVm.FontColor.Value);
				userNotification = new UserNotification("success", UITranslationProvider.GetLabelFormat("Generic.Notifications", "updateSuccess"));
			}
			catch (Exception exc)
			{
				Logger.Error(exc, "Error while saving theme");
				userNotification = new UserNotification("error", UITranslationProvider.GetLabelFormat("Generic.Notifications", "updateError"));
			}

			userNotificationManager.RegisterNotification(userNotification);
			// Redirects to IndexReload rather than Index after the theme is saved.
			return RedirectToAction("IndexReload");
		}

	}
}
