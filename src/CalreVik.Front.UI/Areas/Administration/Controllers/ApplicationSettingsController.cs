/*
 * Serves the Administration area's application settings pages: it loads setting definitions and
 * stored values for one category into a shared "DefaultView" model, saves posted values back, and
 * reports the outcome as user notifications. Each setup action goes through LoadModelForCategory,
 * whose ResetLink is the URL that saves redirect back to. SaveSettings and
 * SaveScheduleNotification both use SaveSettingsModel, which sorts inputs into a changed bucket
 * and an error bucket keyed by the two string fields; CreateNotificationsSettings turns those
 * buckets into messages. The browser extension URL detection list lives as one JSON array in the
 * "App_BrowserExtension_UrlDetection" setting, and every create, update or delete reads, edits and
 * rewrites the whole array.
 */
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Scheduling.Management.Schedules;
using CalreVik.Connectivity.Common.Enums;
using CalreVik.Contracts.Constants;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using System.Text.Json;
using CalreVik.Front.BLL.BrowserExtension;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Services.Scheduling.Management;
using CalreVik.Contracts.Constants.RouteKeys;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Schedule.Settings;
using CalreVik.Front.UI.Areas.Administration.Models;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    [Area("Administration")]
    public class ApplicationSettingsController : CalreVikControllerBase
    {
        /// <summary>
        /// One logger shared by all instances, used for rejected setting keys, save failures and
        /// skipped updates.
        /// </summary>
        private static readonly NLog.ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Translation group for every label this controller looks up through
        /// UITranslationProvider.
        /// </summary>
        private const string PageTranslationGroup = "UI.Administration.ApplicationSettings";
        /// <summary>
        /// Key of the dictionary bucket that SaveSettingsModel fills with new or changed settings,
        /// which are the only ones passed to SaveList.
        /// </summary>
        private string _applicationSettingCreateOrUpdate = "CreateOrUpdate";
        /// <summary>
        /// Key of the bucket holding settings whose posted value was refused; both buckets always
        /// exist, so lookups by either key cannot miss.
        /// </summary>
        private string _applicationSettingInError = "Error";
        public ApplicationSettingsController() : base() { }

        /// <summary>
        /// Each setup action below fills the same labels and flags, because they all render the one
        /// "DefaultView" and differ only in category, menu entry and action label.
        /// </summary>
        [FeatureRequirement(CalreVik.Contracts.Constants.ApplicationFeatures.ApplicationFeaturesKeys.Settings_MailServer)]
        [RequireAuthentication]
        public IActionResult SetupSmtp()
        {
            // The second argument must be a menu entry known to IMenuService, because
            // LoadModelForCategory builds ResetLink from that entry's action, controller and area.
            SettingsListByCategoryModel model = this.LoadModelForCategory("Smtp", "Administration_Settings_MailServer");
            model.AreaLabel = "Administration";
            model.ControllerLabel = "ApplicationSettings";
            model.ActionLabel = "SetupSmtp";
            model.DisplayingHelp = true;
            model.DisplayingUserProfileButton = true;
            model.ActiveActionTracking = true;
            model.ActionTrackingContext = "Administration";
            return View("DefaultView", model);
        }

        [FeatureRequirement(CalreVik.Contracts.Constants.ApplicationFeatures.ApplicationFeaturesKeys.Settings_Portal)]
        [RequireAuthentication]
        public IActionResult SetupPortal()
        {
            SettingsListByCategoryModel model = this.LoadModelForCategory("WebPortal", "Administration_Settings_Portal");
            model.AreaLabel = "Administration";
            model.ControllerLabel = "ApplicationSettings";
            // Uses the route key constant rather than a literal, unlike the Smtp and
            // Authentication actions.
            model.ActionLabel = Contracts.Constants.RouteKeys.ActionKeys.SetupPortal;
            model.DisplayingHelp = true;
            model.DisplayingUserProfileButton = true;
            model.ActiveActionTracking = true;
            model.ActionTrackingContext = "Administration";
            return View("DefaultView", model);
        }

        [RequireAuthentication]
        public IActionResult SetupAuthentication()
        {
            // The "ExternalConnections" category is the one that LoadModelForCategory also filters
            // by licence.
            SettingsListByCategoryModel model = this.LoadModelForCategory("ExternalConnections", "Administration_Settings_SsoAuthentication");
            model.AreaLabel = "Administration";
            model.ControllerLabel = "ApplicationSettings";
            model.ActionLabel = "SetupAuthentication";
            model.DisplayingHelp = true;
            model.DisplayingUserProfileButton = true;
            model.ActiveActionTracking = true;
            model.ActionTrackingContext = "Administration";
            return View("DefaultView", model);
        }

        /// <summary>
        /// Maps each external connection setting key to the authentication type it belongs to, so
        /// LoadModelForCategory can hide settings for types the licence does not allow; two keys
        /// map to each of the four types.
        /// </summary>
        private ExternalAuthenticationTypeEnum GetAuthenticationTypeForSettingKey(string settingKey)
        {
            switch (settingKey)
            {
                case "AzureAd_Authentication":
                case "App_ExternalConnections_AzureAdAuthenticationNeedClaimGroup":
                    return ExternalAuthenticationTypeEnum.AzureAD;
                case "App_ExternalConnections_WindowsAuthentication":
                case "App_ExternalConnections_WindowsDomainNames":
                    return ExternalAuthenticationTypeEnum.Windows;
                case "App_ExternalConnections_ADFSAuthentication":
                case "App_ExternalConnections_ADFSAuthenticationNeedClaimGroup":
                    return ExternalAuthenticationTypeEnum.ADFS;
                case "App_ExternalConnections_OpenIdAuthentication":
                case "App_ExternalConnections_OpenIdAuthenticationNeedClaimGroup":
                    return ExternalAuthenticationTypeEnum.OpenID;
                // Any other key in the ExternalConnections category throws, which makes the whole
                // page fail to load, so a new key in that category needs a case here.
                default:
                    Logger.Warn("Unknown parameter for the external connection parameter category : " + settingKey);
                    throw new ApplicationException("Unknown parameter for the external connection parameter category : " + settingKey);
            }
        }
    
        /// <summary>
        /// Builds a page model for one setting category: the reset link from the menu entry, the
        /// definitions used by "ApplicationSettings", and the stored values, which model.Load pairs
        /// up.
        /// </summary>
        private SettingsListByCategoryModel LoadModelForCategory(string categoryName, string menuEntry)
        {
            SettingsListByCategoryModel model = new SettingsListByCategoryModel(ContextAccessor);
            model.MenuEntry = menuEntry;
            var menuService = GetService<IMenuService>();
            var menu = menuService.GetByInternalName(menuEntry);
            // ResetLink is the URL every save redirects back to, so it points at the menu's own
            // action.
            model.ResetLink = Url.Action(menu.Action, menu.Controller, new { area = menu.Area });

            CalreVik.BLL.Core.Entities.Settings.SettingCategory category = SettingCategoryService.GetByName(categoryName);
            // The cache is cleared before values are read, so the page shows what is stored rather
            // than a cached copy.
            ApplicationSettingService.ClearCache();
            SettingUsage usage = SettingUsageService.GetByName("ApplicationSettings");
            List<ISettingDefinition> settings = SettingDefinitionService.GetByCategory(category, usage).ToList();
            // Only this category is filtered; for example
            // "App_ExternalConnections_WindowsDomainNames" maps to Windows and is kept only if the
            // licence allows Windows authentication.
            if (categoryName == "ExternalConnections")
            {
                settings = settings
                    .Where(sd => LicenceManagementService.IsAuthenticationAvailable(GetAuthenticationTypeForSettingKey(sd.SettingKey)))
                    .ToList();
            }
            List<ApplicationSetting> values = ApplicationSettingService.GetByCategory(category).ToList();
            model.Load(category, settings, values);
            return model;
        }

        /// <summary>
        /// Saves one category's posted settings and always ends with a local redirect to the posted
        /// ResetLink.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult SaveSettings(SettingsListByCategoryModel settingListModel)
        {
            UserNotification userNotification = null;
            try
            {
                List <SettingItemModel> model = settingListModel.Settings;

                // When validation fails nothing is saved; an error notification is registered and
                // the user returns to the page.
                if (!ModelState.IsValid)
                {
                    userNotification = new UserNotification("error",GetTranslation("errorsFound"));
                    UserNotificationManager.RegisterNotification(userNotification);
                    return LocalRedirect(settingListModel.ResetLink);
                }

                // Settings whose value was refused are skipped, not saved, and show up only in the
                // error bucket used for notifications.
                Dictionary<string, List<ApplicationSetting>> dictionaryForNotifications = SaveSettingsModel(model);

                CreateNotificationsSettings(dictionaryForNotifications);
            }
            catch (Exception ex)
            {
                // An exception is logged as a warning, and the redirect below still runs.
                Logger.Warn(ex,"Error while updating settings");

                string error = GetTranslation("internalError");
                ModelState.AddModelError("Error", error);
                userNotification = new UserNotification("error", error);
            }

            // LocalRedirect accepts only local URLs, so ResetLink must be a local path such as one
            // built by Url.Action.
            return LocalRedirect(settingListModel.ResetLink);
        }

        /// <summary>
        /// Looks up a label in this page's translation group.
        /// </summary>
        private string GetTranslation(string item)
        {

            return UITranslationProvider.GetLabel(PageTranslationGroup, item);
        }
        /// <summary>
        /// Looks up a label in this page's translation group and formats it with the given
        /// arguments.
        /// </summary>
        private string GetTranslationFormat(string item,params object[] args)
        {
            return UITranslationProvider.GetLabelFormat(PageTranslationGroup, item, args);
        }

        /// <summary>
        /// Shows the notification settings together with the schedule of the "FavoriteMail"
        /// technology, so both can be edited on one page.
        /// </summary>
        [FeatureRequirement(CalreVik.Contracts.Constants.ApplicationFeatures.ApplicationFeaturesKeys.Settings_Notifications)]
        [RequireAuthentication]
        public IActionResult SetupSubscriber()
        {
            // The category model is only a source of settings and labels; its fields are copied
            // into the schedule model below.
            var menuViewModel = LoadModelForCategory("Notifications", "Administration_Settings_Notifications");

            var model = new ScheduleNotificationsModel(ScheduleTriggerModelService, ContextAccessor)
            {
                CategoryComment = menuViewModel.CategoryComment,
                CategoryName = menuViewModel.CategoryName,
                Settings = menuViewModel.Settings,
                CategoryLabel = menuViewModel.CategoryLabel,
                MenuEntry = menuViewModel.MenuEntry,
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                AreaLabel = "Administration",
                ControllerLabel = nameof(ApplicationSettingsController).Replace("Controller", ""),
                ActionLabel = ActionKeys.SetupSubscriber,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration"
            };

            // Uses the same technology name that SaveScheduleNotification saves under.
            var technology = ScheduleTechnologyService.GetByInternalName("FavoriteMail");

            // These frequencies are kept out of the choices, both when the model loads and when
            // the view binds frequencies.
            List<string> excludeFrequencies = new List<string> { "Monthly", "Immediate" };
            // Nullable.Value throws if the technology has no Id.
            var schedules = ScheduleService.GetAllByTechnology(technology.Id!.Value);

            // An existing schedule is loaded only when there is exactly one; with none or several
            // the form starts empty with no ScheduleId, so a save then creates a new schedule.
            if (schedules.Any() && schedules.Count() == 1)
            {
                var schedule = schedules.First();
                var scheduleTrigger = ScheduleTriggerService.GetById(schedule.ScheduleTriggerId);

                // ScheduleId is set only here, and SaveScheduleNotification sends it back as the
                // entry Id.
                model.Load(scheduleTrigger, NavigationContextManager, excludeFrequencies);
                model.ScheduleId = schedule.Id;
            }
            else
            {
                model.Load(excludeFrequencies);
            }

            model.ExcludeFrequencies = excludeFrequencies;
            model.AutoBindFrenquencies = true;
            model.ResetLink = menuViewModel.ResetLink;
            return View("DefaultView", model);
        }

        /// <summary>
        /// Saves the FavoriteMail schedule and the notification settings from one form, reports a
        /// single notification, and redirects back to SetupSubscriber.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [FeatureRequirement(CalreVik.Contracts.Constants.ApplicationFeatures.ApplicationFeaturesKeys.Settings_Notifications)]
        [RequireAuthentication]
        public IActionResult SaveScheduleNotification(ScheduleNotificationsModel scheduleNotificationsModel)
        {
            var technology = ScheduleTechnologyService.GetByInternalName("FavoriteMail");
            List<DayOfWeek> daysOfWeekSelected = new List<DayOfWeek>();
            // Walks the seven DayOfWeek values from Sunday (0) to Saturday (6) and keeps the ones
            // ticked in the form.
            for (var day = DayOfWeek.Sunday; day <= DayOfWeek.Saturday; day++)
            {
                // First throws unless the posted list holds an item for every day; Wednesday, for
                // example, is looked up by the Value "3".
                var selectListItem = scheduleNotificationsModel.DaysOfWeek.First(d => d.Value == ((int)day).ToString());
                if (selectListItem.Selected)
                {
                    daysOfWeekSelected.Add(day);
                }
            }

            // Schedules from this page are always attached to the common domain, whatever the
            // user's current navigation.
            var commonDomain = DomainService.GetCommonDomain();

            var scheduleEntry = new SchedulesEntry
            {
                ScheduleFrequencyId = scheduleNotificationsModel.FrequencySelected,
                ScheduleTime = scheduleNotificationsModel.BeginHours,
                SelectedDays = daysOfWeekSelected,
                UserId = NavigationContextManager.UserId,
                ScheduleTechnologyId = technology.Id,
                Alias = technology.InternalName,
                Id = scheduleNotificationsModel.ScheduleId,
                DomainId = commonDomain.Id
            };

            UserNotification userNotification = null;
            // The schedule is saved before the settings, and a failed schedule save does not stop
            // the settings save.
            var managementResult = SchedulesManagementService.Save(scheduleEntry);
            var dictionaryForNotifications = SaveSettingsModel(scheduleNotificationsModel.Settings);

            string notifText = managementResult.ScheduleManagementResultEnum.GetDescription();
            // Success needs both a successful add or update of the schedule and an empty error
            // bucket; otherwise one generic "saveError" message is shown.
            if ((managementResult.ScheduleManagementResultEnum == ScheduleManagementResultEnum.AddSuccess
                || managementResult.ScheduleManagementResultEnum == ScheduleManagementResultEnum.UpdateSuccess)
                && !dictionaryForNotifications[_applicationSettingInError].Any())
                userNotification = new UserNotification("success",notifText, string.Empty);
            else
            {
                notifText = UITranslationProvider.GetLabel(PageTranslationGroup, "saveError");
                userNotification = new UserNotification("error", notifText, string.Empty);
            }
            UserNotificationManager.RegisterNotification(userNotification);

            // After a successful save the schedule is run at once for the current user; its Id
            // must be present, and the failure message names the schedule alias.
            if (managementResult.ScheduleManagementResultEnum == ScheduleManagementResultEnum.AddSuccess
                || managementResult.ScheduleManagementResultEnum == ScheduleManagementResultEnum.UpdateSuccess)
            {
                var idNotNull = managementResult.Id.GetValueOrThrow("Impossible to retrieve Id of schedule : " + managementResult.Alias);
                SchedulingExecutorService.Run(idNotNull.SingleItemAsList(), NavigationContextManager.UserId);
            }

            // nameof(ApplicationSettingsController).Replace("Controller", "") gives
            // "ApplicationSettings", so the route stays right if the class is renamed.
            return RedirectToAction("SetupSubscriber",
                controllerName: nameof(ApplicationSettingsController).Replace("Controller", ""),
                routeValues:new{area="Administration"});
        }
        /// <summary>
        /// Renders the browser extension settings plus the stored URL detection list, which is read
        /// fresh from the setting.
        /// </summary>
        [RequireAuthentication]
        public IActionResult SetupBrowserExtension()
        {
            SettingsListByCategoryModel menuViewModel = LoadModelForCategory("BrowserExtension", "Administration_Settings_BrowserExtension");
            BrowserExtensionSettingsViewModel model = new BrowserExtensionSettingsViewModel
            {
                CategoryComment = menuViewModel.CategoryComment,
                CategoryName = menuViewModel.CategoryName,
                MenuEntry = menuViewModel.MenuEntry,
                Settings = menuViewModel.Settings,
                CategoryLabel = menuViewModel.CategoryLabel,
                AreaLabel = "Administration",
                ControllerLabel = nameof(ApplicationSettingsController).Replace("Controller", ""),
                ActionLabel = nameof(SetupBrowserExtension),
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration",
                UrlDetectionList = GetUrlDetectionList()
            };
            // ResetLink is set here too so the shared view links back to this page.
            model.ResetLink = menuViewModel.ResetLink;
            return View("DefaultView", model);
        }

        /// <summary>
        /// The Id is created before the form is shown, so the POST receives and stores the id the
        /// client already has.
        /// </summary>
        [HttpGet]
        public IActionResult CreateUrlDetection()
        {
            BrowserExtensionUrlDetection newUrlDetection = new BrowserExtensionUrlDetection();
            newUrlDetection.Id = Guid.NewGuid();
            return PartialView("~/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionPopInContent.cshtml", newUrlDetection);
        }

        /// <summary>
        /// Adds one URL detection and returns JSON holding the notification and a "success" or
        /// "error" result for the client.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [RequireAuthentication]
        public IActionResult CreateUrlDetection(BrowserExtensionUrlDetection urlDetection)
        {
            string comment = "";
            string type = "";
            try
            {
                // Both Name and UrlBase must contain non-blank text before anything is stored.
                if(string.IsNullOrWhiteSpace(urlDetection.Name) || string.IsNullOrWhiteSpace(urlDetection.UrlBase))
                {
                    comment = UITranslationProvider.GetLabel(PageTranslationGroup, "nameOrUrlEmptyNotificationUrlDetection");
                    type = "error";
                }
                else
                {
                    var browserExtensionUrls = GetUrlDetectionList();
                    // A duplicate is an equal UrlBase on an entry with another Id.
                    if (CheckUrlExists(urlDetection, browserExtensionUrls))
                    {
                        comment = UITranslationProvider.GetLabel(PageTranslationGroup, "alreadyExistNotificationUrlDetection");
                        type = "error";
                    }
                    else
                    {
                        browserExtensionUrls.Add(urlDetection);
                        // The whole list, new entry included, replaces the stored JSON.
                        AddOrUpdateApplicationSettingUrlDetection(browserExtensionUrls);
                        comment = UITranslationProvider.GetLabel(PageTranslationGroup, "successNotificationUrlDetection");
                        type = "success";
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error while creating url detection");
                comment = UITranslationProvider.GetLabel(PageTranslationGroup, "errorNotificationUrlDetection");
                type = "error";
            }
           
            // Every path, the exception path included, returns a notification.
            UserNotification userNotification = new UserNotification(type, comment);
            return new JsonResult(new { Notification = userNotification, Result = type });
        }

        /// <summary>
        /// Changes only the UrlBase of the entry whose id matches guid; the name is left as it is.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [RequireAuthentication]
        public IActionResult UpdateUrlDetection(string guid, string url)
        {
            string comment = "";
            string type = "";

            try
            {
                if (string.IsNullOrWhiteSpace(url))
                {
                    comment = UITranslationProvider.GetLabel(PageTranslationGroup, "nameOrUrlEmptyNotificationUrlDetection");
                    type = "error";
                }
                else
                {
                    var browserExtensionUrls = GetUrlDetectionList();
                    // guid is compared with Guid.ToString(), the lowercase hyphenated form, so for
                    // example an uppercase id string finds no entry.
                    BrowserExtensionUrlDetection urlDetectionSelection = browserExtensionUrls.FirstOrDefault(u => u.Id.ToString() == guid);
                   
                    if(urlDetectionSelection == null)
                    {
                        Logger.Error("Url detection not found with guid : " + guid);
                        comment = UITranslationProvider.GetLabel(PageTranslationGroup, "errorNotificationUrlDetection");
                        type = "error";
                    }
                    else
                    {
                        // The URL is changed on the loaded copy first so CheckUrlExists sees the
                        // new value; if the check fails the list is not written, so the change is
                        // not stored.
                        urlDetectionSelection.UrlBase = url;
                        // The entry's own Id is skipped, so keeping the same URL is not a
                        // duplicate.
                        if (CheckUrlExists(urlDetectionSelection, browserExtensionUrls))
                        {
                            comment = UITranslationProvider.GetLabel(PageTranslationGroup, "alreadyExistNotificationUrlDetection");
                            type = "error";
                        }
                        else
                        {
                            AddOrUpdateApplicationSettingUrlDetection(browserExtensionUrls);
                            comment = UITranslationProvider.GetLabel(PageTranslationGroup, "successNotificationUrlDetection");
                            type = "success";
                        }
                        
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error while creating url detection");
                comment = UITranslationProvider.GetLabel(PageTranslationGroup, "errorNotificationUrlDetection");
                type = "error";
            }

            UserNotification userNotification = new UserNotification(type, comment);
            return new JsonResult(new { Notification = userNotification, Result = type });
        }

        /// <summary>
        /// Returns the current list as a partial view, so the client can redraw the items after a
        /// change.
        /// </summary>
        [HttpGet]
        public IActionResult RefreshUrlDetection()
        {
            var urlDetection = GetUrlDetectionList();
            return PartialView("~/Areas/Administration/Views/ApplicationSettings/_BrowserExtensionUrlDetectionItems.cshtml", urlDetection);
        }

        /// <summary>
        /// Removes one URL detection by id and returns the same JSON shape as create and update.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [RequireAuthentication]
        public IActionResult DeleteUrlDetection(string guid)
        {
            string comment = "";
            string type = "";

            // A blank guid is refused before any storage is read.
            if(string.IsNullOrWhiteSpace(guid))
            {
                Logger.Error("Unable to remove url detection because guid is missing");
                comment = UITranslationProvider.GetLabel(PageTranslationGroup, "errorDeleteNotificationUrlDetection");
                type = "error";
            }
            else
            {
                try
                {
                    var browserExtensionUrls = GetUrlDetectionList();
                    BrowserExtensionUrlDetection urlDetectionSelection = browserExtensionUrls.FirstOrDefault(u => u.Id.ToString() == guid);

                    if (urlDetectionSelection == null)
                    {
                        Logger.Error("Url detection not found with guid : " + guid);
                        comment = UITranslationProvider.GetLabel(PageTranslationGroup, "errorDeleteNotificationUrlDetection");
                        type = "error";
                    }
                    else
                    {
                        // Remove works here because urlDetectionSelection is the very object found
                        // in this list.
                        browserExtensionUrls.Remove(urlDetectionSelection);
                        AddOrUpdateApplicationSettingUrlDetection(browserExtensionUrls);
                        comment = UITranslationProvider.GetLabel(PageTranslationGroup, "successDeleteNotificationUrlDetection");
                        type = "success";
                    }
                }
                catch(Exception ex)
                {
                    Logger.Error(ex, "Error while removing url detection");
                    comment = UITranslationProvider.GetLabel(PageTranslationGroup, "errorDeleteNotificationUrlDetection");
                    type = "error";
                }
            }

            UserNotification userNotification = new UserNotification(type, comment);
            return new JsonResult(new { Notification = userNotification, Result = type });
        }

        /// <summary>
        /// Writes the complete URL list as a JSON array into the
        /// "App_BrowserExtension_UrlDetection" setting, creating the setting from its definition
        /// when none is stored yet.
        /// </summary>
        private void AddOrUpdateApplicationSettingUrlDetection(List<BrowserExtensionUrlDetection> urls)
        {
            var applicationSettingBrowserExtensionUrlDetection = ApplicationSettingService.GetByKey("App_BrowserExtension_UrlDetection", true);


            // Without a stored setting, a new one is made from the definition registered for the
            // "ApplicationSettings" usage, so Save then adds it.
            if (applicationSettingBrowserExtensionUrlDetection == null)
            {
                var applicationSettingUsage = SettingUsageService.GetByName("ApplicationSettings");
                var settingDefinitionBrowserExtensionUrlDetection = SettingDefinitionService.GetByKey("App_BrowserExtension_UrlDetection", applicationSettingUsage);
                applicationSettingBrowserExtensionUrlDetection = new ApplicationSetting(SettingDefinitionService)
                {
                    SettingDefinitionId = settingDefinitionBrowserExtensionUrlDetection.Id
                };

            }
            // The serialized list replaces the stored value in full; an entry missing from urls is
            // gone after this save.
            applicationSettingBrowserExtensionUrlDetection.SetValue(JsonSerializer.Serialize(urls));
            ApplicationSettingService.Save(applicationSettingBrowserExtensionUrlDetection);
            // The cache is cleared so the next GetUrlDetectionList reads the value just saved.
            ApplicationSettingService.ClearCache();
        }

        /// <summary>
        /// True when another entry, one with a different Id, has the same UrlBase; the string match
        /// is exact, so case and a trailing slash count as differences.
        /// </summary>
        private bool CheckUrlExists(BrowserExtensionUrlDetection urlToCheck, List<BrowserExtensionUrlDetection> browserExtensionUrls)
        {
            return browserExtensionUrls.Any(u => u.UrlBase == urlToCheck.UrlBase && u.Id != urlToCheck.Id);
        }
        /// <summary>
        /// Returns a new, editable list on each call: empty when the setting is null or empty,
        /// otherwise the deserialized JSON array.
        /// </summary>
        private List<BrowserExtensionUrlDetection> GetUrlDetectionList()
        {
            var urlsFromApplicationSettings = ApplicationSettingService.GetSettingValue("App_BrowserExtension_UrlDetection");
            if (string.IsNullOrEmpty(urlsFromApplicationSettings))
            {
                return new List<BrowserExtensionUrlDetection> { };
            }
            return JsonSerializer.Deserialize<List<BrowserExtensionUrlDetection>>(urlsFromApplicationSettings);
        }

        /// <summary>
        /// Sorts posted settings into the two buckets, saves the create-or-update bucket in one
        /// SaveList call, and returns both buckets for notifications.
        /// </summary>
        private Dictionary<string, List<ApplicationSetting>> SaveSettingsModel(List<SettingItemModel> settingsModel)
        {
            Dictionary<string, List<ApplicationSetting>> dictionaryForNotifications = new Dictionary<string, List<ApplicationSetting>>()
            {
                {_applicationSettingCreateOrUpdate, new List<ApplicationSetting>()},
                {_applicationSettingInError, new List<ApplicationSetting>()}
            };

            foreach (SettingItemModel userInput in settingsModel)
            {
                // A SettingId means a value already stored; without one a new setting is built
                // from SettingDefinitionId.
                if (userInput.SettingId.HasValue)
                {
                    var existingSetting = ApplicationSettingService.GetById(userInput.SettingId!.Value);
                    // The posted value is converted with the data type of the stored definition
                    // before it is compared or checked.
                    object? val = userInput.GetValue(existingSetting.SettingDefinition.DataType);


                    //Check if preserve existing value is not checked and if new value is different
                    if (!userInput.PreserveExistingValue && !existingSetting.CompareValue(val))
                    {
                       
                        // A refused value adds a model error under the setting key, lands in the
                        // error bucket and is not saved, while the other inputs are still
                        // processed.
                        if (!existingSetting.VerifyIfValueAcceptable(val))
                        {
                            var messageTemplate = GetTranslationFormat("invalidSettingValue", PageTranslationGroup, val, existingSetting.SettingKey);
                            ModelState.AddModelError(existingSetting.SettingKey, messageTemplate);

                            dictionaryForNotifications[_applicationSettingInError].Add(existingSetting);
                            continue;
                        }

                        existingSetting.SetValue(val);
                        dictionaryForNotifications[_applicationSettingCreateOrUpdate].Add(existingSetting);
                    }
                    else
                    {
                        Logger.Debug("The setting " + userInput.SettingName + " won't be updated because its value has not been modified or PreserveExistingValue is true.");
                    }
                }
                else
                {
                    // New settings are not compared or checked; they always go into the
                    // create-or-update bucket.
                    ApplicationSetting newSetting = new ApplicationSetting(SettingDefinitionService);
                    newSetting.SettingDefinitionId = userInput.SettingDefinitionId;
                    object? val = userInput.GetValue(newSetting.SettingDefinition.DataType);
                    newSetting.SetValue(val);
                    dictionaryForNotifications[_applicationSettingCreateOrUpdate].Add(newSetting);
                }
            }

            // Only this bucket is saved; settings in the error bucket keep their stored value.
            ApplicationSettingService.SaveList(dictionaryForNotifications[_applicationSettingCreateOrUpdate]);


            return dictionaryForNotifications;

        }

        /// <summary>
        /// Registers up to two notifications, one for saved settings and one for refused ones, or a
        /// single "noValueModified" message when both buckets are empty.
        /// </summary>
        private void CreateNotificationsSettings(Dictionary<string, List<ApplicationSetting>> dictionaryForNotifications)
        {

            UserNotification userNotification = null; ;
            var list = dictionaryForNotifications[_applicationSettingCreateOrUpdate];
            var error = dictionaryForNotifications[_applicationSettingInError];

            if(list.Any())
            {
                // Labels are joined with a ";" after each one, so settings A and B give "A;B;".
                var settingLabels = string.Concat(list.Select(u => u.SettingDefinition.GetLabel() + ";"));
                userNotification = new UserNotification("success", GetTranslation("updateDone"), settingLabels);
                UserNotificationManager.RegisterNotification(userNotification);
            }

            if (error.Any())
            {
                var settingLabels = string.Concat(error.Select(u => u.SettingDefinition.GetLabel() + ";"));
                userNotification = new UserNotification("error", GetTranslation("saveError"), settingLabels);
                UserNotificationManager.RegisterNotification(userNotification);
            }

            if (!list.Any() && !error.Any())
            {
                userNotification = new UserNotification("success", GetTranslation("noValueModified"));
                UserNotificationManager.RegisterNotification(userNotification);
            }
        }
    }
}
