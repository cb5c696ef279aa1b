/*
 * Serves the administration pages for schedule agents: the list page and its Kendo grid data, a
 * usage check that runs before deletion, bulk and single deletion, a connection test, download of
 * an installation archive, and the detail, create and save screens. The list page renders only
 * page framing, and the agent rows arrive separately as a data source result from
 * GetAllScheduleAgents. CheckAgentUsage answers with either an HTML pop-in or a JSON object,
 * depending on whether any selected agent is still referenced by a connector or schedule. Bulk
 * actions return their notifications in the response body. Single-agent actions register
 * notifications with the notification manager and redirect. Saving maps the posted view model to a
 * business entity through ReverseMapToBllEntity and branches on the management result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Connectivity.ApiClient;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleAgent;
using CalreVik.BLL.Services.Security;
using CalreVik.Contracts.Constants;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Popin.ScheduleAgent;
using CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings;
using CalreVik.Front.UI.Areas.Administration.Models.ConnectivityAgents;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using NLog;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Settings;

namespace CalreVik.Front.UI.Areas.Administration.Controllers.ConnectivityAgents
{
    /// <summary>
    /// The controller related to the views of Schedule agent
    /// </summary>
    [Area("Administration")]
    [FeatureRequirement("Settings_ScheduleAgents")]
    public class ScheduleAgentsController : CalreVikControllerBase
    {
        /// <summary>
        /// Get logger
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Injected services, each assigned once in the constructor and never reassigned
        /// afterwards.
        /// </summary>
        private readonly IScheduleAgentService _scheduleAgentService;
        private readonly IScheduleAgentManagementService _scheduleAgentManagementService;
        private readonly IEntityTranslationProvider _entityTranslationProvider;
        private readonly IConnectivityApiClient _connectivityApiClient;
        private readonly ISettingCategoryService _settingCategoryService;
        private readonly IApplicationSettingService _applicationSettingService;
        private readonly ISettingUsageService _settingUsageService;
        private readonly ISettingDefinitionService _settingDefinitionService;
        private readonly IWebHostEnvironment _env;
        private readonly IScheduleConnectorService _scheduleConnectorService;
        private readonly IScheduleService _scheduleService;
        private readonly IUserSecurityService _userSecurityService;
        /// <summary>
        /// Handed to every usage element view model that CheckAgentUsage builds.
        /// </summary>
        private readonly IUrlHelper _urlHelper;

        /// <summary>
        /// Stores each injected dependency in its matching field, with no checks of its own.
        /// </summary>
        public ScheduleAgentsController(IScheduleAgentService scheduleAgentService, IScheduleAgentManagementService scheduleAgentManagementService, IEntityTranslationProvider entityTranslationProvider, IConnectivityApiClient connectivityApiClient, ISettingCategoryService settingCategoryService, IApplicationSettingService applicationSettingService, ISettingUsageService settingUsageService, ISettingDefinitionService settingDefinitionService, IWebHostEnvironment env, IScheduleConnectorService scheduleConnectorService, IScheduleService scheduleService, IUserSecurityService userSecurityService, IUrlHelper urlHelper)
        {
            _scheduleAgentService = scheduleAgentService;
            _scheduleAgentManagementService = scheduleAgentManagementService;
            _entityTranslationProvider = entityTranslationProvider;
            _connectivityApiClient = connectivityApiClient;
            _settingCategoryService = settingCategoryService;
            _applicationSettingService = applicationSettingService;
            _settingUsageService = settingUsageService;
            _settingDefinitionService = settingDefinitionService;
            _env = env;
            _scheduleConnectorService = scheduleConnectorService;
            _scheduleService = scheduleService;
            _userSecurityService = userSecurityService;
            _urlHelper = urlHelper;
        }

        /// <summary>
        /// The method for page redirection
        /// </summary>
        public IActionResult Index()
        {
            // Calls the list action as a method rather than redirecting, so the list view renders
            // without a second request.
            return ScheduleAgentsList();
        }

        /// <summary>
        /// Displays the schedule agent list page
        /// </summary>
        [RequireAuthentication]
        public IActionResult ScheduleAgentsList()
        {
            // Carries no agent data, only page framing and tracking settings; the agent rows come
            // from GetAllScheduleAgents.
            var viewModel = new CalreVikViewModelBase(ContextAccessor)
            {
                AreaLabel = "Administration",
                ControllerLabel = "ScheduleAgents",
                ActionLabel = "Index",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration",
            };

            return View("~/Areas/Administration/Views/ConnectivityAgents/ScheduleAgentsList.cshtml", viewModel);
        }

        /// <summary>
        /// Gets the list schedule agents as a kendo data source result
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public async Task<IActionResult> GetAllScheduleAgents([DataSourceRequest] DataSourceRequest request)
        {
            // Every agent is loaded and materialised before the grid request is applied, so paging
            // and filtering happen in memory.
            var scheduleAgents = _scheduleAgentService.GetAll().ToList();
            var scheduleAgentsViewList = new List<ScheduleAgentsGridViewModel>();
            foreach (var scheduleAgent in scheduleAgents)
            {
                // A fresh grid model is created for each agent, given the connectivity API client,
                // and filled by Load from the entity.
                var scheduleAgentsGridViewModel = new ScheduleAgentsGridViewModel(_connectivityApiClient);
                scheduleAgentsGridViewModel.Load(scheduleAgent);

                scheduleAgentsViewList.Add(scheduleAgentsGridViewModel);
            }

            // Sorting by LabelName comes first and ToDataSourceResultAsync then applies the
            // request's paging and filters. For example, with 25 agents and a page size of 10,
            // page 2 holds alphabetical positions 11 to 20 unless the request sorts otherwise.
            var result = await scheduleAgentsViewList.OrderBy(sch => sch.LabelName).ToDataSourceResultAsync(request);
            return Json(result);
        }

        /// <summary>
        /// Checks if any schedules or connectors are using schedule agents
        /// </summary>
        public IActionResult CheckAgentUsage(List<long> listScheduleAgentIds)
        {
            try
            {
                // Collects an entry only for agents that at least one connector or schedule still
                // references.
                var scheduleAgentsUsedList = new List<ScheduleAgentUsedViewModel>();
                // All connectors and schedules are fetched once, then filtered by agent id inside
                // the loop instead of querying once per agent.
                var allScheduleConnectors = _scheduleConnectorService.GetAll();
                var allSchedules = _scheduleService.GetAll();

                var currentRolesIds = NavigationContextManager.SelectedRoleIds;
                // Whether the selected roles may view connectors is computed once here and reused
                // for every connector element.
                var hasConnectorViewAccess = _userSecurityService.RolesHaveApplicationFeature(currentRolesIds, "Connection_List");
                var scheduleTechnologyIdAccessDictionary = new Dictionary<long, bool>();

                foreach (var scheduleAgentId in listScheduleAgentIds)
                {
                    // The agent is loaded before the usage filters, and its InternalName and Id
                    // are read only when some element uses it.
                    var scheduleAgent = _scheduleAgentService.GetById(scheduleAgentId);
                    var usingConnectors = allScheduleConnectors.Where(c => c.AgentId == scheduleAgentId).ToList();
                    var usingSchedules = allSchedules.Where(s => s.ScheduleAgentId == scheduleAgentId).ToList();

                    // An agent with no connectors and no schedules adds nothing, so a selection in
                    // which no agent is used leaves the list empty.
                    if (usingConnectors.Count > 0 || usingSchedules.Count > 0)
                    {
                        var scheduleAgentsUsedViewModel = new ScheduleAgentUsedViewModel();
                        scheduleAgentsUsedViewModel.ScheduleAgentLabel = scheduleAgent.InternalName;
                        // Assumes the loaded agent has an Id; a null Id here throws.
                        scheduleAgentsUsedViewModel.ScheduleAgentId = scheduleAgent.Id!.Value;

                        foreach (var scheduleConnector in usingConnectors)
                        {
                            var scheduleAgentElement = new ScheduleAgentUsedForElementViewModel(_urlHelper);
                            // Each connector element gets the single connector view access flag
                            // computed before the loop.
                            scheduleAgentElement.LoadFromConnector(scheduleConnector, hasConnectorViewAccess);
                            scheduleAgentsUsedViewModel.ElementsUsingScheduleAgent.Add(scheduleAgentElement);
                        }

                        foreach (var schedule in usingSchedules)
                        {
                            var scheduleAgentElement = new ScheduleAgentUsedForElementViewModel(_urlHelper);

                            if (!scheduleTechnologyIdAccessDictionary.TryGetValue(schedule.ScheduleTechnologyId!.Value, out var hasScheduleTechnologyViewAccess))
                            {
                                // The schedule technology's InternalName serves as the application
                                // feature name checked against the selected roles.
                                hasScheduleTechnologyViewAccess = _userSecurityService.RolesHaveApplicationFeature(currentRolesIds, schedule.ScheduleTechnology!.InternalName);
                            }

                            scheduleAgentElement.LoadFromSchedule(schedule, hasScheduleTechnologyViewAccess);
                            scheduleAgentsUsedViewModel.ElementsUsingScheduleAgent.Add(scheduleAgentElement);
                        }

                        // Both counts come from the combined element list, split by element type.
                        // For example, 2 connectors and 3 schedules give counts 2 and 3 over 5
                        // elements.
                        scheduleAgentsUsedViewModel.ConnectorUsingScheduleAgentCount = scheduleAgentsUsedViewModel.ElementsUsingScheduleAgent.Count(e => e.ElementType == ElementTypeUsingScheduleAgentEnum.Connector);
                        scheduleAgentsUsedViewModel.ScheduleUsingScheduleAgentCount = scheduleAgentsUsedViewModel.ElementsUsingScheduleAgent.Count(e => e.ElementType == ElementTypeUsingScheduleAgentEnum.Schedule);

                        scheduleAgentsUsedList.Add(scheduleAgentsUsedViewModel);
                    }
                }

                // The caller gets HTML when any agent is in use and a JSON object otherwise, so it
                // must tell the two responses apart.
                if (scheduleAgentsUsedList.Any())
                {
                    // This case occurs when at least one of the schedule agents in the list is used by a connector or schedule
                    return PartialView("~/Areas/Administration/Views/ConnectivityAgents/_ScheduleAgentUsedByElementContentPopIn.cshtml", scheduleAgentsUsedList);
                }

                // The code field is part of the JSON body; the HTTP status of this JsonResult is
                // not set here.
                var response = new
                {
                    code = 200,
                    name = "Success",
                    message = "No connector or schedule is using selected schedule agents"
                };

                // This case occurs when none of the schedule agents in the list are used by a connector or schedule
                return new JsonResult(response);
            }
            catch (Exception e)
            {
                // Only the exception message is logged, and the client receives a bare 500 with no
                // body.
                Logger.Error("Error occurred while checking the usage of schedule agents - Message : " + e.Message);
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }

        /// <summary>
        /// Delete all selected schedule agents
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult DeleteSelectedScheduleAgents(List<long> listScheduleAgentIds)
        {
            UserNotification userNotification;
            var notificationsList = new List<UserNotification>();

            // An empty selection returns one info notification whose name and message use the same
            // label, and the delete service is not called.
            if (!listScheduleAgentIds.Any())
            {
                userNotification = new UserNotification()
                {
                    NameEntity = UITranslationProvider.GetLabel("ScheduleAgents", "noSelectedScheduleAgentsToDelete"),
                    Message = UITranslationProvider.GetLabel("ScheduleAgents", "noSelectedScheduleAgentsToDelete"),
                    Type = "info"
                };

                notificationsList.Add(userNotification);
                return Ok(notificationsList);
            }

            // The service returns one result per requested id, each carrying a result enum and the
            // agent's label name.
            var managementResults = _scheduleAgentManagementService.ScheduleAgentDeleteList(listScheduleAgentIds);
            var scheduleAgentsWithSuccessfulDelete = new List<string>();
            var scheduleAgentsWithErrorDelete = new List<string>();
            var scheduleAgentsWithBusyDelete = new List<string>();

            // Results with any enum value other than the three tested below are dropped and
            // produce no notification.
            foreach (var result in managementResults)
            {
                if (result.ScheduleAgentManagementResultEnum == ScheduleAgentManagementResultEnum.DeleteSuccess)
                {
                    scheduleAgentsWithSuccessfulDelete.Add(result.ScheduleAgentLabelName);
                }
                else if (result.ScheduleAgentManagementResultEnum == ScheduleAgentManagementResultEnum.DeleteError)
                {
                    scheduleAgentsWithErrorDelete.Add(result.ScheduleAgentLabelName);
                }
                else if (result.ScheduleAgentManagementResultEnum == ScheduleAgentManagementResultEnum.DeleteFailedSheduleAgentUsed)
                {
                    scheduleAgentsWithBusyDelete.Add(result.ScheduleAgentLabelName);
                }
            }

            // Produces at most three notifications, one per outcome, each listing its agents as
            // comma-joined labels. For example, A and B deleted and C in use give a success
            // notification for "A,B" and an error notification for "C".
            if (scheduleAgentsWithSuccessfulDelete.Count > 0)
            {
                var message = ScheduleAgentManagementResultEnum.DeleteSuccessMultiple.GetDescription();
                userNotification = new UserNotification("success", message, string.Join(',', scheduleAgentsWithSuccessfulDelete));
                notificationsList.Add(userNotification);
            }

            if (scheduleAgentsWithErrorDelete.Count > 0)
            {
                var message = ScheduleAgentManagementResultEnum.DeleteErrorMultiple.GetDescription();
                userNotification = new UserNotification("error", message, string.Join(',', scheduleAgentsWithErrorDelete));
                notificationsList.Add(userNotification);
            }

            if (scheduleAgentsWithBusyDelete.Count > 0)
            {
                // The in-use case reuses the single-agent enum description because it has no
                // multiple variant here.
                var message = ScheduleAgentManagementResultEnum.DeleteFailedSheduleAgentUsed.GetDescription();
                userNotification = new UserNotification("error", message, string.Join(',', scheduleAgentsWithBusyDelete));
                notificationsList.Add(userNotification);
            }

            // Returns 200 even when every deletion failed; the outcome is carried by each
            // notification's type.
            return Ok(notificationsList);
        }

        /// <summary>
        /// Download agent installation archive
        /// </summary>
        public IActionResult DownloadInstallationArchive(long scheduleAgentId)
        {
            // Notifications registered here are meant to be shown on the page reached by the
            // redirect, not in this response.
            var notificationManager = GetService<IUserNotificationManager>();
            UserNotification userNotification;

            var settingModel = new SettingsListByCategoryModel(ContextAccessor);
            // The web root path is passed to the archive generator, together with a new
            // 7-character random string for each request.
            var environmentPath = _env.WebRootPath;
            IMemoryFile agentArchive = null;

            //get current agent
            var agent = _scheduleAgentService.GetById(scheduleAgentId);

            // Test if agent still exists
            if (agent.Id == null)
            {
                // This branch depends on GetById returning an agent with a null Id for an unknown
                // id; a null agent would throw on the check above.
                var messageAgentDeleted = UITranslationProvider.GetLabel("ScheduleAgents", "scheduleAgentNotFound");
                userNotification = new UserNotification("info", messageAgentDeleted, string.Empty);
                notificationManager.RegisterNotification(userNotification);
                return RedirectToAction("ScheduleAgentsList");
            }

            //retrieve web portal setting category
            var webPortalCategory = _settingCategoryService.GetByName("WebPortal");
            var applicationSettingUsage = _settingUsageService.GetByName("ApplicationSettings");

            //retrieve setting definition and setting value for web portal category
            var settingDefinitions = _settingDefinitionService.GetByCategory(webPortalCategory, applicationSettingUsage).ToList();
            var applicationSettings = _applicationSettingService.GetByCategory(webPortalCategory).ToList();

            //load setting
            settingModel.Load(webPortalCategory, settingDefinitions, applicationSettings);

            //generate archive
            agentArchive = _scheduleAgentManagementService.GenerateInstallationArchive(agent, environmentPath, StringGenerationTools.GenerateRandomString(7));

            //return archive as a stream
            if (agentArchive == null)
            {
                // A null archive sends the user back to the agent details with an info
                // notification instead of a file.
                var message = UITranslationProvider.GetLabel("ScheduleAgents", "errorGeneratingInstallationArchive");
                userNotification = new UserNotification("info", message, agent?.GetLabel());
                notificationManager.RegisterNotification(userNotification);
                return RedirectToAction("ScheduleAgentDetails", new { id = agent?.Id });
            }

            // The archive is sent with the same download file name whichever agent it was built
            // for.
            return File(agentArchive.FileContent, "application/zip", "ConnectivityAgentInstallation.zip");
        }

        /// <summary>
        /// Test schedule agent connection
        /// </summary>
        public async Task<IActionResult> TestScheduleAgent(List<long> listScheduleAgentIds)
        {
            var notificationsList = new List<UserNotification>();

            // Agents are checked one after another, each status call awaited before the next
            // starts, so total time grows with the number of agents.
            foreach (var scheduleAgentId in listScheduleAgentIds)
            {
                var scheduleAgent = _scheduleAgentService.GetById(scheduleAgentId);

                // The client returns a status string that is compared with the name of
                // HttpStatusCode.OK, and any other value counts as down.
                switch (await _connectivityApiClient.CheckAgentStatus(scheduleAgentId))
                {
                    case nameof(HttpStatusCode.OK):
                        //Agent running
                        var notificationAgentUp = new UserNotification("success", UITranslationProvider.GetLabel("ScheduleAgents", "runningAgentMessage"), scheduleAgent.GetLabel());
                        notificationsList.Add(notificationAgentUp);
                        break;

                    default:
                        //agent down
                        var notificationAgentDown = new UserNotification("error", UITranslationProvider.GetLabel("ScheduleAgents", "downAgentMessage"), scheduleAgent.GetLabel());
                        notificationsList.Add(notificationAgentDown);
                        break;
                }
            }

            // Always returns 200 with one notification per requested agent, in request order.
            return Ok(notificationsList);
        }

        /// <summary>
        /// Schedule agent details
        /// </summary>
        public IActionResult ScheduleAgentDetails(long id)
        {
            //Get view model from entity
            var viewModel = new ScheduleAgentActionViewModel(ContextAccessor)
            {
                AreaLabel = "Administration",
                ControllerLabel = "ScheduleAgents",
                ActionLabel = CalreVik.Contracts.Constants.RouteKeys.ActionKeys.ScheduleAgentDetails,
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration",
            };

            // An id of 0, which is also the bound value when no id is supplied, redirects to the
            // list instead of showing details.
            if (id != 0)
            {
                var bllScheduleAgent = _scheduleAgentService.GetById(id);
                viewModel.Load(bllScheduleAgent, _connectivityApiClient);
                // Details and creation share one view; ActionLabel tells the view which mode it is
                // in.
                return View("~/Areas/Administration/Views/ConnectivityAgents/ScheduleAgentAction.cshtml", viewModel);
            }

            return RedirectToAction("ScheduleAgentsList");
        }

        /// <summary>
        /// The method for edit schedule agent page
        /// </summary>
        [RequireAuthentication]
        public IActionResult ScheduleAgentCreate()
        {
            // The create model is left without an Id, so the entity later built from it has a null
            // Id.
            var scheduleAgentActionViewModel = new ScheduleAgentActionViewModel(ContextAccessor)
            {
                AreaLabel = "Administration",
                ControllerLabel = "ScheduleAgents",
                ActionLabel = CalreVik.Contracts.Constants.RouteKeys.ActionKeys.ScheduleAgentCreate,
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration",
            };

            return View("~/Areas/Administration/Views/ConnectivityAgents/ScheduleAgentAction.cshtml", scheduleAgentActionViewModel);
        }

        /// <summary>
        /// Deletes the agent posted from the action form, reading only Id and InternalName from the
        /// model. Without an Id it redirects with no notification.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult ScheduleAgentDelete(ScheduleAgentActionViewModel model)
        {
            if (model.Id.HasValue)
            {
                var notificationManager = GetService<IUserNotificationManager>();
                // GetValueOrThrow is preceded by the HasValue check above.
                var managementResult = _scheduleAgentManagementService.ScheduleAgentDelete(model.Id.GetValueOrThrow("Schedule agent was null in controller"));
                string message;
                UserNotification userNotification;

                // Any result other than DeleteSuccess, including the agent still being in use, is
                // reported with the generic DeleteError text.
                if (managementResult.ScheduleAgentManagementResultEnum == ScheduleAgentManagementResultEnum.DeleteSuccess)
                {
                    message = ScheduleAgentManagementResultEnum.DeleteSuccess.GetDescription();
                    userNotification = new UserNotification("success", message, model.InternalName);
                }
                else
                {
                    message = ScheduleAgentManagementResultEnum.DeleteError.GetDescription();
                    userNotification = new UserNotification("error", message, model.InternalName);
                }

                // The notification is stored for display after the redirect below.
                notificationManager.RegisterNotification(userNotification);
            }

            return RedirectToAction("ScheduleAgentsList");
        }

        /// <summary>
        /// The method for editing schedule agent properties
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult ScheduleAgentAction(ScheduleAgentActionViewModel model)
        {
            var notificationManager = GetService<IUserNotificationManager>();

            // Mapping and saving run only for a valid model; an invalid one falls through to the
            // generic form error at the end.
            if (ModelState.IsValid)
            {
                var scheduleAgent = ReverseMapToBllEntity(model);
                // The result enum tells the outcomes apart: AddSuccess or UpdateSuccess,
                // AlreadyExist, or Error.
                var managementResult = _scheduleAgentManagementService.Save(scheduleAgent);
                var message = managementResult.ScheduleAgentManagementResultEnum.GetDescription();
                UserNotification userNotification;

                // A duplicate re-renders the form with the submitted values and a model error
                // under the AlreadyExists key, and registers no notification.
                if (managementResult.ScheduleAgentManagementResultEnum is ScheduleAgentManagementResultEnum.AlreadyExist)
                {
                    ModelState.AddModelError("AlreadyExists", message);
                    return View("~/Areas/Administration/Views/ConnectivityAgents/ScheduleAgentAction.cshtml", model);
                }

                // On success the redirect uses the id returned by the service, so a newly created
                // agent opens on its own details page.
                if (managementResult.ScheduleAgentManagementResultEnum is ScheduleAgentManagementResultEnum.UpdateSuccess or ScheduleAgentManagementResultEnum.AddSuccess)
                {
                    userNotification = new UserNotification("success", message, model.InternalName);
                    notificationManager.RegisterNotification(userNotification);
                    return RedirectToAction("ScheduleAgentDetails", new { id = managementResult.ScheduleAgentId });
                }

                // A save error also redirects to details using the returned id, with an error
                // notification.
                if (managementResult.ScheduleAgentManagementResultEnum is ScheduleAgentManagementResultEnum.Error)
                {
                    //problem on the save
                    userNotification = new UserNotification("error", message, model.InternalName);
                    notificationManager.RegisterNotification(userNotification);
                    return RedirectToAction("ScheduleAgentDetails", new { id = managementResult.ScheduleAgentId });
                }
            }

            // Reached for an invalid model, and also for any save result not handled above, which
            // then shows the generic invalid form message.
            ModelState.AddModelError(string.Empty, UITranslationProvider.GetLabel("Generic.Notifications", "invalidForm"));
            return View("~/Areas/Administration/Views/ConnectivityAgents/ScheduleAgentAction.cshtml", model);
        }

        /// <summary>
        /// Reverse MapTo back office entity
        /// </summary>
        private ScheduleAgent? ReverseMapToBllEntity(ScheduleAgentActionViewModel scheduleAgentActionViewModel)
        {
            //Create business object
            ScheduleAgent scheduleAgent = new ScheduleAgent(_entityTranslationProvider);
            // A null Id is copied through unchanged, as for a model from the create page.
            scheduleAgent.Id = scheduleAgentActionViewModel.Id;
            scheduleAgent.InternalName = scheduleAgentActionViewModel.InternalName;
            scheduleAgent.InternalDescription = scheduleAgentActionViewModel.InternalDescription;
            // Port must have a value here; a null Port throws when Value is read.
            scheduleAgent.Port = scheduleAgentActionViewModel.Port!.Value;
            // The view model's Adresse field becomes the entity's Url.
            scheduleAgent.Url = scheduleAgentActionViewModel.Adresse;

            return scheduleAgent;
        }
    }
}
