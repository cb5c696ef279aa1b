/*
 * Shared base for schedule controllers that supplies POST actions to launch, enable or disable,
 * and stop a list of schedules, plus builders for the view models that schedule pages show. Each
 * action hands the ids to the executor service and passes its list of results through
 * BuildScheduleUserNotifications, so every action returns the same notification format to the
 * client. The builders produce the filter pop-in model, the base-information panel and the
 * settings list, and derived controllers combine them into full pages. The settings list service
 * is resolved from the service locator on first use and then cached in a field.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Services.Scheduling.Execution.Executor;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Schedule;
using CalreVik.Front.BLL.Schedule.Settings;
using CalreVik.Front.UI.Areas.Common.Models.Settings;
using SettingItemModel = CalreVik.Front.BLL.Schedule.Settings.SettingItemModel;
using CalreVik.Front.UI.Areas.Common.Models.Schedule;
using Microsoft.AspNetCore.Mvc;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Front.UI.Areas.Import.Models.Schedule;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    public abstract class ScheduleControllerBase : CalreVikControllerBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Backing field for the property below; it stays null until the property is first read.
        /// </summary>
        private IScheduleSettingsListModelService _scheduleSettingsListModelService;

        /// <summary>
        /// The first read resolves the service through GetService and stores it, so later reads
        /// reuse the same instance.
        /// </summary>
        protected IScheduleSettingsListModelService ScheduleSettingsListModelService => _scheduleSettingsListModelService ?? (_scheduleSettingsListModelService = GetService<IScheduleSettingsListModelService>());

        [HttpPost]
        public IActionResult LaunchSchedules(List<long> schedulesId)
        {
            // Logs the requested ids joined by commas, so ids [3, 7] log as "3,7".
            Logger.Debug("Launching list of scedules " + String.Join(",", Array.ConvertAll(schedulesId.ToArray(), n => n.ToString())));
            // The current user id and two fixed flags are passed to the executor, and each result
            // it returns becomes at most one notification.
            var execResult = SchedulingExecutorService.Run(schedulesId, NavigationContextManager.UserId, true, false);

            return Json(BuildScheduleUserNotifications(execResult));
        }

        [HttpPost]
        public IActionResult DisableOrEnableSchedules(List<long> schedulesId)
        {
            // Uses the same result-to-notification conversion as launching, so the client handles
            // both responses the same way.
            var execResult = SchedulingExecutorService.DisableOrEnable(schedulesId, true);

            return Json(BuildScheduleUserNotifications(execResult));
        }

        [HttpPost]
        public IActionResult StopSchedules(List<long> schedulesId)
        {
            // Stopping requires a known user, because the user id is unwrapped with
            // GetValueOrThrow and its message names the missing user id.
            var abortResult = SchedulingExecutorService.Abort(schedulesId, NavigationContextManager.UserId.GetValueOrThrow("user id not defined for stop scheduleId") );

            return Ok(BuildScheduleUserNotifications(abortResult));
        }

        [HttpPost]
        public IActionResult EditFilterSchedules(long scheduleId)
        {
            // The schedule is loaded only to learn its technology, which selects the filter
            // category to display.
            var scheduleBase = ScheduleService.GetById(scheduleId, false, false);
            var filtersModel = GetScheduleFiltersImportViewModel(scheduleId, scheduleBase.ScheduleTechnology);

            return PartialView("~/Areas/Import/Views/ScheduleHistory/_ScheduleEditFilterScheduleContentPopIn.cshtml",filtersModel);
        }

        /// <summary>
        /// Produces at most one notification per executor result, and results with no schedules
        /// produce none. An Error result gives an "error" notification whose text is the status
        /// description alone. Any other status formats its description with the schedule aliases
        /// joined by commas: aliases "A" and "B" with a description of "Started {0}" give "Started
        /// A,B".
        /// </summary>
        protected IEnumerable<UserNotification> BuildScheduleUserNotifications(IEnumerable<SchedulingExecutorServiceResult> serviceResultList)
        {
            //Build Notifications
            List<UserNotification> notifications = new List<UserNotification>();
            foreach (var execResult in serviceResultList)
            {
                if (execResult.Schedules.Any())
                {
                    if (execResult.ResultStatus == SchedulingExecutorServiceResultEnum.Error)
                    {
                        notifications.Add(new UserNotification
                        {
                            Type = "error",
                            Message = execResult.ResultStatus.GetDescription()
                        });
                        // Skips the alias formatting, so error notifications never list schedule
                        // names.
                        continue;
                    }

                    var message = execResult.ResultStatus.GetDescription();
                    IEnumerable<string> names = execResult.Schedules.Select(s => s.Alias);

                    // Join places no comma after the last item, so TrimEnd only strips commas that
                    // end the last alias itself.
                    var messageArgs = string.Join(",", names).TrimEnd(',');
                    // A description without {0} comes back unchanged; one that uses {1} or a
                    // higher index makes String.Format throw a FormatException.
                    var finalMessage = String.Format(message, messageArgs);

                    notifications.Add(new UserNotification()
                    {
                        Type = "success",
                        Message = finalMessage
                    });
                }
            }

            return notifications;

        }

        /// <summary>
        /// Builds the filter model from the setting category named after the technology's internal
        /// name plus "_Filter". When no such category exists, the model holds only the schedule id
        /// and the one-column flag. Otherwise there is one item per filter setting definition,
        /// paired with the value stored for this schedule.
        /// </summary>
        protected ScheduleFiltersImportViewModel GetScheduleFiltersImportViewModel(long scheduleId, ScheduleTechnology technology)
        {
            ScheduleFiltersImportViewModel scheduleFiltersImport = new ScheduleFiltersImportViewModel() { DisplayOneColumns = true };
            List<ScheduleSetting> localScheduleSettings = new List<ScheduleSetting>();

            scheduleFiltersImport.ScheduleId = scheduleId;

            var settingCategory = SettingCategoryService.GetByName(technology.InternalName+"_Filter");
            if (settingCategory == null) return scheduleFiltersImport;

            // The "ConnectivitySettings" usage, together with the category, narrows which setting
            // definitions are returned.
            var connectivitySettingsUsage = SettingUsageService.GetByName("ConnectivitySettings");

            //Fetch setting definition for conenction or tool
            var filterSettingDefinitionList = SettingDefinitionService.GetSettingForAddSchedule(settingCategory, connectivitySettingsUsage).ToList();

            //Fetch stored filter setting for schedule
            var scheduleSettings =
                ScheduleSettingService.GetFilterSettingsBySchedule(scheduleId);

            // Copies the stored settings into a list, so they are enumerated once even though the
            // loop searches them once per definition.
            localScheduleSettings.AddRange(scheduleSettings);

            //Iterate over available setting defintion
            foreach (var setting in filterSettingDefinitionList)
            {
                var settingItemModel = new SettingItemModel();
                // Matches stored values by definition id, so this is null for a filter that has no
                // stored value for the schedule.
                var storedSchedule = localScheduleSettings.FirstOrDefault(s => s.SettingDefinitionId == setting.Id);

                settingItemModel.Load(storedSchedule, setting);

                scheduleFiltersImport.ScheduleFilters.Settings.Add(settingItemModel);
            }

            return scheduleFiltersImport;

        }

        /// <summary>
        /// A schedule that has a connector shows that connector. Otherwise the user is told about a
        /// connection with the same parameters: its id is offered when it belongs to the active
        /// domain, a message naming it and its author appears when it is outside the domain, and a
        /// message proposing to create one appears when none exists.
        /// </summary>
        protected ScheduleBaseInfosViewModel GenerateAndLoadScheduleBaseInfosViewModel(Schedule schedule, long technologyId)
        {
            //Schedule toolTechnologyMenu
            ScheduleTechnologyMenu scheduleTechnologyMenu = ScheduleTechnologyMenuService.GetByScheduleTechnology(technologyId);

            ScheduleConnector scheduleConnector = null;
            long? connectorWithSameSettingId = null;
            string connectorWithSameTranslationMessage = string.Empty;

            if (schedule.ScheduleConnectorId.HasValue)
                scheduleConnector = ScheduleConnectorService.GetById(schedule.ScheduleConnectorId.Value);
            else
            {
                // Calls Value on the schedule id and user id, so both must be set or this throws
                // an InvalidOperationException.
                var connectionWithSameSetting = ScheduleSettingService.GetConnectionWithSameParameter(schedule.Id.Value,
                    technologyId, NavigationContextManager.UserId.Value);

                if (connectionWithSameSetting != null)
                {
                    if (!connectionWithSameSetting.DomainIds.Contains(NavigationContextManager.ActiveDomain.Id.Value))
                    {
                        var connectionName = connectionWithSameSetting.Name;
                        // The null-conditional gives a null author name when no user is found for
                        // the creator id, and that null is then formatted into the message.
                        var connectionAuthor =
                            UserService.GetById(connectionWithSameSetting.CreationUserId.Value)?.FullName;
                        connectorWithSameTranslationMessage = UITranslationProvider.GetLabelFormat("SchedulerCommon",
                            "connectionWithSameSettingFoundNotInDomain", connectionName, connectionAuthor,
                            Environment.NewLine);
                    }
                    else
                    {
                        connectorWithSameSettingId = connectionWithSameSetting.Id;
                    }
                }
                else
                {
                    //initialize message to propose to create it
                    connectorWithSameTranslationMessage = UITranslationProvider.GetLabel("SchedulerCommon",
                        "createConnectionWithSameSetting");
                }

            }

            var activeRight = ActiveUserRightsProvider.GetNavigationRights(false);
            // Feature access is checked only against the active domain.
            var domainsIds = new List<long>() { NavigationContextManager.ActiveDomain.Id.Value };

            // With no connector, this flag equals the Connection_List feature check alone.
            var connectionEditButtonHidden = UserHasAccessToApplicationFeature("Connection_List", domainsIds, activeRight);
            if (scheduleConnector != null)
            {
                // With a connector, the flag also requires that the connector is shared or was
                // created by the current user; if the user id is null, the lifted comparison is
                // false.
                connectionEditButtonHidden = connectionEditButtonHidden &&
                                     (scheduleConnector.IsShared ||
                                      scheduleConnector.CreationUserId.Value ==
                                      NavigationContextManager.UserId);
            }
                
            var scheduleBaseInfos = new ScheduleBaseInfosViewModel();
            scheduleBaseInfos.Load(schedule, scheduleConnector, scheduleTechnologyMenu, connectionEditButtonHidden,
                connectorWithSameSettingId, connectorWithSameTranslationMessage);

            return scheduleBaseInfos;
        }

        /// <summary>
        /// Wraps the items loaded by the settings service into a SettingsListModel; isFilterSetting
        /// defaults to false, so callers get the ordinary settings unless they ask for filters.
        /// </summary>
        protected SettingsListModel GenerateAndLoadScheduleSettingsListModel(long scheduleId, ScheduleTechnology technology,
            bool isFilterSetting = false)
        {
            var scheduleParameters = new SettingsListModel(ContextAccessor);

            var settingItemsModel = ScheduleSettingsListModelService.LoadSettingsModel(scheduleId, technology, isFilterSetting);
            
            scheduleParameters.Settings = settingItemsModel;

            return scheduleParameters;
        }

    }
}
