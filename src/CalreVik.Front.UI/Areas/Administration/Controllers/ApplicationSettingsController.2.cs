/*
 * Serves the administration pages for application settings. It shows the settings of one category
 * (mail server, portal, external authentication or notifications) in a shared DefaultView, saves
 * edited values, and manages the single schedule that sends subscription mails. Every display
 * action goes through LoadModelForCategory, which clears the settings cache, loads the definitions
 * and current values, and records a ResetLink back to the menu page. Saving goes through
 * SaveSettingsModel, which sorts the submitted items into changed and rejected lists and stores
 * only the changed ones. The post actions then register user notifications from those lists and
 * redirect, so feedback reaches the next page through the notification manager.
 */
#region using directives

using CalreVik.Connectivity.Common.Enums;
using CalreVik.Contracts.Constants;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Licence;
using CalreVik.BLL.Services.Scheduling.Execution.Executor;
using CalreVik.BLL.Services.Scheduling.Management.Schedules;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.Logging;
using CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.Front.UI.Areas.Common.Models.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.Framework.Net.Mail.Abstractions;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.Front.BLL.MVC.Traceability;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.Front.BLL.ScheduleTriggerModelService;
using CalreVik.Connectivity.Common.Models.Authentication;
#endregion using directives

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    [Area("Administration")]
    public class ApplicationSettingsController : CalreVikControllerBase
    {
        private readonly IApplicationSettingService _applicationSettingService;
        private readonly ISettingCategoryService _categoryService;
        private readonly IUserNotificationManager _userNotificationManager;
        private readonly ISettingDefinitionService _settingDefinitionService;
        private readonly ISettingUsageService _settingUsageService;
        private readonly IScheduleTriggerModelService _scheduleTriggerModelService;
        private readonly IScheduleService _scheduleService;
        private readonly IScheduleTechnologyService _scheduleTechnologyService;
        private readonly IScheduleTriggerService _scheduleTriggerService;
        private readonly ISchedulesManagementService _schedulesManagementService;
        private readonly ISchedulingExecutorService _schedulingExecutorService;
        private readonly ILicenceManagementService _licenceManagementService;
        private readonly IDomainService _domainService;

        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        public ApplicationSettingsController(IApplicationSettingService applicationSettingService, ISettingCategoryService categoryService,
                                             IUserNotificationManager userNotificationManager, ISettingDefinitionService settingDefinitionService,
                                             ISettingUsageService settingUsageService, IScheduleTriggerModelService scheduleTriggerModelService,
                                             IScheduleService scheduleService, IScheduleTechnologyService scheduleTechnologyService,
                                             IScheduleTriggerService scheduleTriggerService, ISchedulesManagementService schedulesManagementService,
                                             ISchedulingExecutorService schedulingExecutorService, ILicenceManagementService licenceManagementService,
                                             IDomainService domainService)
        {
            _applicationSettingService = applicationSettingService;
            _categoryService = categoryService;
            _userNotificationManager = userNotificationManager;
            _settingDefinitionService = settingDefinitionService;
            _settingUsageService = settingUsageService;
            _scheduleTriggerModelService = scheduleTriggerModelService;
            _scheduleService = scheduleService;
            _scheduleTechnologyService = scheduleTechnologyService;
            _scheduleTriggerService = scheduleTriggerService;
            _schedulesManagementService = schedulesManagementService;
            _schedulingExecutorService = schedulingExecutorService;
            _licenceManagementService = licenceManagementService;
            _domainService = domainService;
        }

        /// <summary>
        /// Defining our page translation label group
        /// </summary>
        private const string PageTranslationGroup = "UI.Administration.ApplicationSettings";

        /// <summary>
        ///  Describes the action for the create/update ApplicationSetting operation.
        /// </summary>
        private string _applicationSettingCreateOrUpdate = "CreateOrUpdate";

        /// <summary>
        /// Describes the action for the creationError ApplicationSetting operation.
        /// </summary>
        private string _applicationSettingInError = "Error";

        /// <summary>
        /// Called whenever the page should display Smtp settings.
        /// </summary>
        /// <returns></returns>
        [FeatureRequirement("Settings_MailServer"), RequireAuthentication]
        public IActionResult SetupSmtp()
        {
            // The category name selects the settings; the menu entry gives both the menu selection
            // and the ResetLink used after saving.
            SettingsListByCategoryModel model = LoadModelForCategory("Smtp", "Administration_Settings_MailServer");
            model.AreaLabel = "Administration";
            model.ControllerLabel = "ApplicationSettings";
            model.ActionLabel = "SetupSmtp";
            model.DisplayingHelp = true;
            model.DisplayingUserProfileButton = true;
            model.ActiveActionTracking = true;
            model.ActionTrackingContext = "Administration";
            // All settings pages share DefaultView; the labels set above tell it which area,
            // controller and action it is showing.
            return View("DefaultView", model);
        }

        /// <summary>
        /// Called whenever the page should display standard settings.
        /// </summary>
        /// <returns></returns>
        [FeatureRequirement("Settings_Portal"), RequireAuthentication]
        public IActionResult SetupPortal()
        {
            SettingsListByCategoryModel model = LoadModelForCategory("WebPortal", "Administration_Settings_Portal");
            model.AreaLabel = "Administration";
            model.ControllerLabel = "ApplicationSettings";
            model.ActionLabel = RouteKeys.ActionKeys.SetupPortal;
            model.DisplayingHelp = true;
            model.DisplayingUserProfileButton = true;
            model.ActiveActionTracking = true;
            model.ActionTrackingContext = "Administration";
            return View("DefaultView", model);
        }

        /// <summary>
        /// Called whenever the page can only display ExternalAuth settings because of license restrictions.
        /// </summary>
        /// <returns></returns>
        [RequireAuthentication]
        public IActionResult SetupAuthentication()
        {
            // LoadModelForCategory filters this category by licence, so the page lists only the
            // authentication types the licence allows.
            SettingsListByCategoryModel model = LoadModelForCategory("ExternalConnections", "Administration_Settings_SsoAuthentication");
            model.AreaLabel = "Administration";
            model.ControllerLabel = "ApplicationSettings";
            model.ActionLabel = "SetupAuthentication";
            model.DisplayingHelp = true;
            model.DisplayingUserProfileButton = true;
            model.ActiveActionTracking = true;
            model.ActionTrackingContext = "Administration";
            return View("DefaultView", model);
        }

        private ExternalAuthenticationTypeEnum GetAuthenticationTypeForSettingKey(string settingKey)
        {
            // A provider's on/off key and its claim-group or domain keys map to the same provider,
            // so they are shown or hidden together.
            switch (settingKey)
            {
                case "AzureAd_Authentication":
                case "App_ExternalConnections_AzureAdAuthenticationNeedClaimGroup":
                    return ExternalAuthenticationTypeEnum.AzureAD;
                case "App_ExternalConnections_WindowsAuthentication":
                case "App_ExternalConnections_WindowsDomainNames":
                    return ExternalAuthenticationTypeEnum.NTLM;
                case "App_ExternalConnections_ADFSAuthentication":
                case "App_ExternalConnections_ADFSAuthenticationNeedClaimGroup":
                    return ExternalAuthenticationTypeEnum.ADFS;
                case "App_ExternalConnections_OpenIdAuthentication":
                case "App_ExternalConnections_OpenIdAuthenticationNeedClaimGroup":
                    return ExternalAuthenticationTypeEnum.OpenID;
                // Any key not listed here makes the ExternalConnections page throw while its model
                // is built, so a new setting definition in that category needs a case here.
                default:
                    Logger.Warn("Unknown parameter for the external connection parameter category : " + settingKey);
                    throw new ApplicationException("Unknown parameter for the external connection parameter category : " + settingKey);
            }
        }

        private SettingsListByCategoryModel LoadModelForCategory(string categoryName, string menuEntry)
        {
            SettingsListByCategoryModel model = new SettingsListByCategoryModel();
            // MenuEntry is also the internal name used to look up the menu item below.
            model.MenuEntry = menuEntry;
            var menuService = GetService<IMenuService>();
            IMenuItem menu = menuService.GetByInternalName(menuEntry);
            // ResetLink points at the menu item's own action, and SaveSettings redirects there
            // after saving.
            model.ResetLink = Url.Action(menu.Action, menu.Controller, new { area = menu.Area });
            SettingCategory category = _categoryService.GetByName(categoryName);

            //Refresh the cache before displaying configuration
            _applicationSettingService.ClearCache();
            // Only definitions with the ApplicationSettings usage are listed.
            SettingUsage usage = _settingUsageService.GetByName("ApplicationSettings");
            var settingDefinitionCollection = _settingDefinitionService.GetByCategory(category, usage).ToList();

            // The name matches the category requested by SetupAuthentication.
            if (categoryName == "ExternalConnections")
            {
                //Keep only the setting definitions where license file sees the authentication available.
                settingDefinitionCollection = settingDefinitionCollection
                    .Where(sd => _licenceManagementService.IsAuthenticationAvailable(GetAuthenticationTypeForSettingKey(sd.SettingKey)))
                    .ToList();
            }

            // Values are read after the cache was cleared above, so they reflect the stored state.
            var settingCollection = _applicationSettingService.GetByCategory(category).ToList();
            // Definitions and stored values are passed together; on save, items without a
            // SettingId are created by SaveSettingsModel instead of updated.
            model.Load(category, settingDefinitionCollection, settingCollection);
            return model;
        }

        /// <summary>
        /// Save the settings.
        /// </summary>
        /// <param name="settingListModel">The model</param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public IActionResult SaveSettings(SettingsListByCategoryModel settingListModel)
        {
            try
            {
                var settingsModel = settingListModel.Settings;

                UserNotification notificationToRegisterForSmtp = null;
                // With invalid model state nothing is saved: one error notification is registered
                // and the user goes back to the category page.
                if (!ModelState.IsValid)
                {
                    //Populate the page error with modelState Isvalid
                    notificationToRegisterForSmtp = new UserNotification("error", GetTranslation("errorsFound"));
                    _userNotificationManager.RegisterNotification(notificationToRegisterForSmtp);
                    return LocalRedirect(settingListModel.ResetLink);
                }
                // A rejected value does not stop the other settings from saving; it is only
                // reported in the notifications.
                var dictionaryFromSetting = SaveSettingsModel(settingsModel);
                CreateNotificationsSettings(dictionaryFromSetting);
            }
            catch (Exception exception)
            {
                // Any failure during saving or notifying is logged and shown as one internalError
                // notification instead of an error page.
                Logger.Warn(exception, "Error while updating settings");
                string notification = GetTranslation("internalError");
                ModelState.AddModelError(_applicationSettingInError, notification);

                var settingNotification = new UserNotification("error", notification);
                _userNotificationManager.RegisterNotification(settingNotification);
            }

            // Every path ends in a redirect to the ResetLink taken from the posted model;
            // LocalRedirect accepts only local URLs and throws on any other.
            return LocalRedirect(settingListModel.ResetLink);
        }

        private string GetTranslation(string item)
        {
            return UITranslationProvider.GetLabel(PageTranslationGroup, item);
        }

        private string GetTranslationFormat(string item, params object[] args)
        {
            // The args fill the placeholders of the label in order.
            return UITranslationProvider.GetLabelFormat(PageTranslationGroup, item, args);
        }
        
        /// <summary>
        /// Called whenever the page should display SubScribers Schedules.
        /// </summary>
        /// <returns></returns>
        [FeatureRequirement("Settings_Notifications"), RequireAuthentication]
        public IActionResult SetupSubscriber()
        {
            // The Notifications category is loaded the usual way, and its data is copied into a
            // ScheduleNotificationsModel that also carries the mail schedule.
            SettingsListByCategoryModel settingsListByCategoryModel = LoadModelForCategory("Notifications", "Administration_Settings_Notifications");
            ScheduleNotificationsModel model = new ScheduleNotificationsModel(_scheduleTriggerModelService)
            {
                CategoryComment = settingsListByCategoryModel.CategoryComment,
                CategoryName = settingsListByCategoryModel.CategoryName,
                Settings = settingsListByCategoryModel.Settings,
                CategoryLabel = settingsListByCategoryModel.CategoryLabel,
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                AreaLabel = "Administration",
                ControllerLabel = "ApplicationSettings",
                ActionLabel = RouteKeys.ActionKeys.SetupSubscriber,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration"
            };
            // The subscription mail schedules are found through their technology, whose Id must
            // have a value or .Value throws.
            var scheduleTechnologyMails = _scheduleTechnologyService.GetByInternalName("MetadataSubscriptionMail");
            IEnumerable<Schedule> schedules = _scheduleService.GetAllByTechnology(scheduleTechnologyMails.Id.Value);

            // The stored schedule is shown only when exactly one exists; with none or several the
            // form starts empty and ScheduleId stays unset.
            if (schedules.Any() && schedules.Count()==1)
            {
                var scheduleMails = schedules.First();
                //Show panel with schedule filled
                var scheduleTriggerMails = _scheduleTriggerService.GetById(scheduleMails.ScheduleTriggerId, false, false);
                // The string list gives the frequencies the form offers, the same for an existing
                // trigger and for an empty form.
                model.Load(scheduleTriggerMails, NavigationContextManager, new List<string> { "Monthly", "Immediate" });
                model.ScheduleId = scheduleMails.Id;
            }
            else
            {
                model.Load(new List<string> { "Monthly", "Immediate" });
            }

            // The reset link comes from the Notifications menu entry, while this form's post
            // redirects to SetupSubscriber.
            model.ResetLink = settingsListByCategoryModel.ResetLink;
            return View("DefaultView", model);
        }

        /// <summary>
        /// Saves the schedule notification.
        /// </summary>
        /// <param name="scheduleNotificationsModel">The schedule notifications model.</param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public IActionResult SaveScheduleNotification(ScheduleNotificationsModel scheduleNotificationsModel)
        {
            // The same technology lookup as in SetupSubscriber; its Id and InternalName go into
            // the entry.
            var technology = _scheduleTechnologyService.GetByInternalName("MetadataSubscriptionMail");
            List<DayOfWeek> dayList = new List<DayOfWeek>();
            //Fill selected Days
            for (DayOfWeek day = DayOfWeek.Sunday; day <= DayOfWeek.Saturday; day++)
            {
                // DayOfWeek runs from Sunday as 0 to Saturday as 6, and each day is matched to the
                // posted item whose Value is that number as text; First throws if a day is absent
                // from the posted list.
                SelectListItem item = scheduleNotificationsModel.DaysOfWeek.First(d => d.Value == ((int)day).ToString());
                // Only checked days are kept; Monday and Friday checked give a list of those two
                // days.
                if (item.Selected)
                {
                    dayList.Add(day);
                }
            }
            // The schedule always belongs to the common domain.
            Domain commonDomain = _domainService.GetCommonDomain();

            // BeginHours is entered in the user's time zone and stored as UTC; Id carries the
            // posted ScheduleId, if any.
            SchedulesEntry entry = new SchedulesEntry()
            {
                ScheduleFrequencyId = scheduleNotificationsModel.FrequencySelected,
                ScheduleTime = scheduleNotificationsModel.BeginHours.ToUtcTime(NavigationContextManager.UserTimeZone),
                SelectedDays = dayList,
                UserId = NavigationContextManager.UserId,
                ScheduleTechnologyId = technology.Id,
                Alias = technology.InternalName,
                Id = scheduleNotificationsModel.ScheduleId,
                DomainId = commonDomain.Id
            };

            //Save Schedule
            UserNotification scheduleNotification = null;
            // The schedule is saved first, and the settings are saved next whatever the schedule
            // result.
            ScheduleManagementResult result = _schedulesManagementService.Save(entry);

            //Save Settings
            Dictionary<string, List<ApplicationSetting>> dictionaryForNotifications = SaveSettingsModel(scheduleNotificationsModel.Settings);

            // The result's description is used as the success message; every failure uses the
            // saveError label instead.
            string message = result.ScheduleManagementResultEnum.GetDescription();

            if (result.ScheduleManagementResultEnum == ScheduleManagementResultEnum.Added || result.ScheduleManagementResultEnum == ScheduleManagementResultEnum.Updated)
            {
                // Success needs both a saved schedule and no rejected setting; the error key
                // always exists because SaveSettingsModel adds it at the start.
                if (!dictionaryForNotifications[_applicationSettingInError].Any())
                {
                    scheduleNotification = new UserNotification("success", message, string.Empty);
                }
                else
                {
                    message = UITranslationProvider.GetLabel(PageTranslationGroup, "saveError");
                    scheduleNotification = new UserNotification("error", message, string.Empty);
                }
            }
            else
            {
                message = UITranslationProvider.GetLabel(PageTranslationGroup, "saveError");
                scheduleNotification = new UserNotification("error", message, string.Empty);
            }
            // Exactly one notification is registered per post.
            _userNotificationManager.RegisterNotification(scheduleNotification);

            //LaunchTask
            if (result.ScheduleManagementResultEnum == ScheduleManagementResultEnum.Added || result.ScheduleManagementResultEnum == ScheduleManagementResultEnum.Updated)
            {
                // After an add or update the schedule runs at once, even when some settings were
                // rejected; a missing Id throws with the schedule alias in the message.
                long scheduledId = result.Id.GetValueOrThrow($"Impossible to retrieve Id of schedule : { result.Alias }");
                _schedulingExecutorService.Run(scheduledId.SingleItemAsList());
            }

            // Redirects to the subscriber page, not to the posted ResetLink.
            return RedirectToAction(nameof(SetupSubscriber), "ApplicationSettings", new { area = "Administration" });
        }

        /// <summary>
        /// Saves the settings list by category.
        /// </summary>
        /// <param name="settingsModel">The settings model.</param>
        /// <returns>List of setting which not been modified and the other.</returns>
        private Dictionary<string, List<ApplicationSetting>> SaveSettingsModel(List<SettingItemModel> settingsModel)
        {
            // Both keys are added at the start, so callers can index either list without checking.
            Dictionary<string, List<ApplicationSetting>> dictionaryForNotifications = new Dictionary<string, List<ApplicationSetting>>();
            dictionaryForNotifications.Add(_applicationSettingCreateOrUpdate, new List<ApplicationSetting>());
            dictionaryForNotifications.Add(_applicationSettingInError, new List<ApplicationSetting>());

            foreach (SettingItemModel model in settingsModel)
            {
                if (model.SettingId.HasValue)
                {
                    ApplicationSetting setting = _applicationSettingService.GetById(model.SettingId.Value, reload: false);
                    // The submitted value is converted according to the definition's data type.
                    object objectValue = model.GetValue(setting.SettingDefinition.DataType);
                    // A setting is changed only when the form allows it and the value differs;
                    // otherwise it goes in neither list and is not saved.
                    if (!model.PreserveExistingValue && !setting.CompareValue(objectValue))
                    {
                        // A rejected value is recorded in ModelState and in the error list, and
                        // the loop moves on, so the other settings still save.
                        if (!setting.VerifyIfValueAcceptable(objectValue))
                        {
                            // The format arguments are, in order, the translation group, the
                            // rejected value and the setting key.
                            string unacceptedValue = GetTranslationFormat("invalidSettingValue", PageTranslationGroup, objectValue, setting.SettingKey);
                            ModelState.AddModelError(setting.SettingKey, unacceptedValue);
                            dictionaryForNotifications[_applicationSettingInError].Add(setting);
                            continue;
                        }
                        setting.SetValue(objectValue);
                        dictionaryForNotifications[_applicationSettingCreateOrUpdate].Add(setting);
                    }
                    else
                    {
                        Logger.Debug("The setting " + model.SettingName + " won't be updated because its value has not been modified or PreserveExistingValue is true.");
                    }
                }
                else
                {
                    // Items without a SettingId become new settings for their definition; their
                    // values go straight into the update list without going through
                    // VerifyIfValueAcceptable.
                    var settingToAdd = new ApplicationSetting(_settingDefinitionService);
                    settingToAdd.SettingDefinitionId = model.SettingDefinitionId;
                    object objectValue = model.GetValue(settingToAdd.SettingDefinition.DataType);
                    settingToAdd.SetValue(objectValue);
                    dictionaryForNotifications[_applicationSettingCreateOrUpdate].Add(settingToAdd);
                }
            }
            // All changed and new settings are saved in one call, possibly with an empty list;
            // rejected ones are never saved.
            _applicationSettingService.SaveList(dictionaryForNotifications[_applicationSettingCreateOrUpdate]);
            return dictionaryForNotifications;
        }

        private void CreateNotificationsSettings(Dictionary<string, List<ApplicationSetting>> dictionaryForNotifications)
        {
            UserNotification notificationToRegister = null;
            List<ApplicationSetting> updatedSettings = dictionaryForNotifications[_applicationSettingCreateOrUpdate];
            List<ApplicationSetting> wrongSettings = dictionaryForNotifications[_applicationSettingInError];

            // The success and error notifications are independent, so a save with both changed and
            // rejected settings shows two messages.
            if (updatedSettings.Any())
            {
                // Create success notification for modified settings
                string updateNotification = string.Concat(updatedSettings.Select(u => u.SettingDefinition.GetLabel() + ";"));
                // The detail lists each label followed by a semicolon; two settings labelled A and
                // B give A;B;.
                notificationToRegister = new UserNotification("success", GetTranslation("updateDone"), updateNotification);
                _userNotificationManager.RegisterNotification(notificationToRegister);
            }
            if (wrongSettings.Any())
            {
                string updateNotification = string.Concat(wrongSettings.Select(u => u.SettingDefinition.GetLabel() + ";"));
                notificationToRegister = new UserNotification("error", GetTranslation("saveError"), updateNotification);
                _userNotificationManager.RegisterNotification(notificationToRegister);
            }
            // The neutral noValueModified message appears only when nothing was changed or
            // rejected.
            if (!updatedSettings.Any() && !wrongSettings.Any())
            {
                // Diplay a message "Noting to update"
                notificationToRegister = new UserNotification("success", GetTranslation("noValueModified"));
                _userNotificationManager.RegisterNotification(notificationToRegister);
            }
        }
    }
}
