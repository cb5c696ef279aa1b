/*
 * Administration MVC controller for schedule agents. It lists them in a Kendo grid, shows the
 * create and detail forms, saves and deletes agents through the management service, checks agent
 * status over the connectivity API and serves an installation zip. Bulk delete and status test
 * return their UserNotification list directly as the response body. Single delete, save and the
 * download failures instead register notifications with IUserNotificationManager and then
 * redirect. Saving covers both insert and update: the form model is turned into a BLL
 * ScheduleAgent by ReverseMapToBllEntity and handed to the management service, whose result enum
 * picks the response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Connectivity.ApiClient;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleAgent;
using CalreVik.Contracts.Constants;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings;
using CalreVik.Front.UI.Areas.Administration.Models.ConnectivityAgents;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;

namespace CalreVik.Front.UI.Areas.Administration.Controllers.ConnectivityAgents
{
    /// <summary>
    /// Gates the whole controller behind the "Settings_ScheduleAgents" feature; individual actions
    /// add RequireAuthentication on top where marked.
    /// </summary>
    [Area("Administration")]
    [FeatureRequirement("Settings_ScheduleAgents")]
    public class ScheduleAgentsController : CalreVikControllerBase
    {
        private readonly IScheduleAgentService _scheduleAgentService;
        private readonly IScheduleAgentManagementService _scheduleAgentManagementService;
        private readonly IEntityTranslationProvider _entityTranslationProvider;
        /// <summary>
        /// Passed into the grid and detail view models when they load, and called directly by
        /// TestScheduleAgent for live status checks.
        /// </summary>
        private readonly IConnectivityApiClient _connectivityApiClient;
        private readonly ISettingCategoryService _settingCategoryService;
        private readonly IApplicationSettingService _applicationSettingService;
        private readonly ISettingUsageService _settingUsageService;
        private readonly ISettingDefinitionService _settingDefinitionService;
        /// <summary>
        /// Only WebRootPath is read, as the base path given to installation archive generation.
        /// </summary>
        private readonly IWebHostEnvironment _env;

        public ScheduleAgentsController(IScheduleAgentService scheduleAgentService,
            IScheduleAgentManagementService scheduleAgentManagementService, 
            IEntityTranslationProvider entityTranslationProvider, IConnectivityApiClient connectivityApiClient,
            ISettingCategoryService settingCategoryService, IApplicationSettingService applicationSettingService,
            ISettingUsageService settingUsageService, ISettingDefinitionService settingDefinitionService,IWebHostEnvironment env)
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
        }

        /// <summary>
        /// Returns the list action's result directly rather than redirecting, so the browser keeps
        /// the Index URL while seeing the same page.
        /// </summary>
        public IActionResult Index()
        {
            return  ScheduleAgentsList();
        }

        [RequireAuthentication]
        public IActionResult ScheduleAgentsList()
        {
            // ActionLabel is "Index" here, so the list page reports the same action label whether
            // reached through Index or ScheduleAgentsList.
            var viewModel = new CalreVikViewModelBase()
            {
                AreaLabel = "Administration",
                ControllerLabel = "ScheduleAgents",
                ActionLabel = "Index",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration"
            };
            return View("~/Areas/Administration/Views/ConnectivityAgents/ScheduleAgentsList.cshtml", viewModel);
        }

        /// <summary>
        /// Kendo grid data source. Every agent is loaded into memory and wrapped in a grid view
        /// model before the grid request is applied, so paging, filtering and sorting happen in
        /// memory, not in the query.
        /// </summary>
        public async Task<IActionResult> GetAllScheduleAgents([DataSourceRequest] DataSourceRequest request)
        {
            var scheduleAgents = _scheduleAgentService.GetAll().ToList();
            var gridScheduleAgents = new List<ScheduleAgentsGridViewModel>();
            foreach (var scheduleAgent in scheduleAgents)
            {
                var gridScheduleAgent = new ScheduleAgentsGridViewModel(_connectivityApiClient);
                gridScheduleAgent.Load(scheduleAgent);
                gridScheduleAgents.Add(gridScheduleAgent);
            }
            // Ordering by LabelName gives the default row order; a sort sent in the grid request
            // is applied by ToDataSourceResultAsync on top of it.
            var result = await gridScheduleAgents.OrderBy(sch => sch.LabelName).ToDataSourceResultAsync(request);
            return Json(result);
        }
        
        
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult DeleteSelectedScheduleAgents(List<long> listScheduleAgentIds)
        {
            // Returns a notification list for the client to display instead of redirecting,
            // because this action is called from script.
            UserNotification userNotification;
            var notificationsList = new List<UserNotification>();
            string errorNames = string.Empty;
            string successNames = string.Empty;
            // With nothing selected, a single "info" notification is returned whose entity name
            // and message are the same translated label, and the service is not called.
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

            // One result comes back per requested agent. Only DeleteFailure and DeleteSuccess are
            // collected; any other result value adds no name to either list.
            var results = _scheduleAgentManagementService.ScheduleAgentDeleteList(listScheduleAgentIds);
            foreach (var result in results)
            {
                if (result.ScheduleAgentManagementResultEnum == ScheduleAgentManagementResultEnum.DeleteFailure)
                {
                    // Names are built with a trailing comma, which Trim(',') removes later. For
                    // example, if A and B succeed and C fails, successNames is "A,B," and becomes
                    // "A,B", while errorNames becomes "C".
                    errorNames = errorNames + result.ScheduleAgentLabelName + ",";
                }
                else if (result.ScheduleAgentManagementResultEnum ==
                         ScheduleAgentManagementResultEnum.DeleteSuccess)
                {
                    successNames = successNames + result.ScheduleAgentLabelName + ",";
                }
            }
            if (!string.IsNullOrEmpty(successNames))
            {
                var message = EnumTools.GetDescription(ScheduleAgentManagementResultEnum.DeleteSelectionSuccess);
                userNotification = new UserNotification("success", message, successNames.Trim(','));
                notificationsList.Add(userNotification);
            }
            if (!string.IsNullOrEmpty(errorNames))
            {
                var message = EnumTools.GetDescription(ScheduleAgentManagementResultEnum.DeleteImpossible);
                userNotification = new UserNotification("error", message, errorNames.Trim(','));
                notificationsList.Add(userNotification);
            }
            // Sorts by message length, so the shorter message comes first. OrderBy is stable, so
            // with equal lengths success stays ahead of error.
            notificationsList = notificationsList.OrderBy(r => r.Message.Length).ToList();
            return Ok(notificationsList);
        }
        
         /// <summary>
         /// Builds and streams the agent's installation zip. Failures register a notification and
         /// redirect instead, because this is a plain GET download.
         /// </summary>
         public IActionResult DownloadInstallationArchive(long scheduleAgentId)
        { 
            var userNotificationManager = GetService<IUserNotificationManager>();
            var settingsListByCategoryModel = new SettingsListByCategoryModel();
            var pathInfos = _env.WebRootPath;
            var scheduleAgent = _scheduleAgentService.GetById(scheduleAgentId, true, false);
            // GetById is asked with flags (true, false). The not-found case shows up as an entity
            // with a null Id, which leads back to the list with an info notice.
            if (scheduleAgent.Id == null)
            {
                var notMessage = UITranslationProvider.GetLabel("ScheduleAgents", "scheduleAgentNotFound");
                var userNotif = new UserNotification("info", notMessage, string.Empty);
                userNotificationManager.RegisterNotification(userNotif);
                return RedirectToAction("ScheduleAgentsList");
            }
            
            SettingCategory settingCategory = _settingCategoryService.GetByName("WebPortal");
            SettingUsage settingUsage = _settingUsageService.GetByName("ApplicationSettings");
            var settingDefinitionList = _settingDefinitionService.GetByCategory(settingCategory,settingUsage).ToList();
            var applicationSettingsList = _applicationSettingService.GetByCategory(settingCategory).ToList();
            settingsListByCategoryModel.Load(settingCategory, settingDefinitionList, applicationSettingsList);           
            // A new 7-character random string is generated and passed on every call, so repeated
            // downloads for the same agent each get a fresh value.
            var outputFile =_scheduleAgentManagementService
                .GenerateInstallationArchive(scheduleAgent,pathInfos, StringGenerationTools.GenerateRandomString(7));
            // A null archive means generation failed. The user is sent to the agent's detail page
            // with an "info" notice naming the agent.
            if (outputFile == null)
            {
                var message = UITranslationProvider.GetLabel("ScheduleAgents", "errorGeneratingInstallationArchive");
                var userNotif = new UserNotification("info", message, scheduleAgent?.GetLabel());
                userNotificationManager.RegisterNotification(userNotif);
                return RedirectToAction("ScheduleAgentDetails", new {id =scheduleAgent?.Id});
            }
            
            // The download name is fixed and does not include the agent's name.
            return File(outputFile.FileContent, "application/zip", $"ConnectivityAgentInstallation.zip");
        }
        
        /// <summary>
        /// Checks agents one after another, awaiting each API call before the next. It returns one
        /// notification per id in input order, so a duplicated id gives a duplicated notification.
        /// </summary>
        public async Task<IActionResult> TestScheduleAgent(List<long> listScheduleAgentIds)
        {
            List<UserNotification> notificationsList = new List<UserNotification>();
            foreach (var scheduleAgentId in listScheduleAgentIds)
            {
                var scheduleAgent = _scheduleAgentService.GetById(scheduleAgentId, false);
                var status = await _connectivityApiClient.CheckAgentStatus(scheduleAgentId);
                UserNotification userNotification;
                switch (status)
                {
                    // nameof(HttpStatusCode.OK) is the string "OK", so only that exact status
                    // string counts as running. Any other returned value, including other 2xx
                    // names, is reported as down.
                    case nameof(HttpStatusCode.OK):
                        userNotification = new UserNotification("success",
                            UITranslationProvider.GetLabel("ScheduleAgents", "runningAgentMessage"),
                            scheduleAgent.GetLabel());
                        break;
                    default:
                        userNotification = new UserNotification("error",
                            UITranslationProvider.GetLabel("ScheduleAgents", "downAgentMessage"),
                            scheduleAgent.GetLabel());
                        break;
                }

                notificationsList.Add(userNotification);
            }
            return Ok(notificationsList);
        }
        
        /// <summary>
        /// Shows an existing agent in the shared create/edit view. An id of 0 is treated as "no
        /// agent" and redirects to the list.
        /// </summary>
        public IActionResult ScheduleAgentDetails(long id)
        {
            var viewModel = new ScheduleAgentActionViewModel()
            {
                AreaLabel = "Administration",
                ControllerLabel = "ScheduleAgents",
                ActionLabel = CalreVik.Contracts.Constants.RouteKeys.ActionKeys.ScheduleAgentDetails,
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration"
            };
            if (id != 0)
            {
                var scheduleAgent = _scheduleAgentService.GetById(id, false);
                // The API client goes into the view model so it can fill in connectivity-related
                // fields during Load.
                viewModel.Load(scheduleAgent, _connectivityApiClient);
                return View("~/Areas/Administration/Views/ConnectivityAgents/ScheduleAgentAction.cshtml", viewModel);
            }
            return RedirectToAction("ScheduleAgentsList");
        }

        /// <summary>
        /// Renders the same view as details, but with an empty model and the create action label.
        /// Submitting it posts to ScheduleAgentAction, which inserts because Id is unset.
        /// </summary>
        [RequireAuthentication]
        public IActionResult ScheduleAgentCreate()
        {
            var viewModel = new ScheduleAgentActionViewModel()
            {
                AreaLabel = "Administration",
                ControllerLabel = "ScheduleAgents",
                ActionLabel = CalreVik.Contracts.Constants.RouteKeys.ActionKeys.ScheduleAgentCreate,
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration"
            };
            return View("~/Areas/Administration/Views/ConnectivityAgents/ScheduleAgentAction.cshtml", viewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult ScheduleAgentDelete(ScheduleAgentActionViewModel model)
        {
            // A model without an Id deletes nothing and registers no notification; the user simply
            // lands back on the list.
            if (model.Id != null)
            {
                var userNotificationManager = GetService<IUserNotificationManager>();
                var result = _scheduleAgentManagementService.ScheduleAgentDelete(model.Id.GetValueOrThrow("Schedule agent was null in controller"));
                UserNotification userNotification;
                // Any result other than DeleteSuccess, whatever its value, is shown with the
                // DeleteFailure description.
                if (result.ScheduleAgentManagementResultEnum == ScheduleAgentManagementResultEnum.DeleteSuccess)
                {
                    var message = EnumTools.GetDescription(ScheduleAgentManagementResultEnum.DeleteSuccess);
                    userNotification = new UserNotification("success", message, model.InternalName);
                }
                else
                {
                    var message = EnumTools.GetDescription(ScheduleAgentManagementResultEnum.DeleteFailure);
                    userNotification = new UserNotification("error", message, model.InternalName);
                }
                userNotificationManager.RegisterNotification(userNotification);
            }
            return RedirectToAction("ScheduleAgentsList");
        }

        /// <summary>
        /// Handles both create and edit. The service's result enum decides whether to re-render the
        /// form or redirect to details.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult ScheduleAgentAction(ScheduleAgentActionViewModel model)
        {
            var userNotificationManager = GetService<IUserNotificationManager>();
            // ReverseMapToBllEntity reads Port.Value, so a model that reaches it without a Port
            // would throw. That is why the mapping runs only after validation passes.
            if (ModelState.IsValid)
            {
                var scheduleAgent = ReverseMapToBllEntity(model);
                ScheduleAgentManagementResult validationOutput = _scheduleAgentManagementService.Save(scheduleAgent);
                // The user-facing text is the enum's description, so each result value carries its
                // own message.
                var message = EnumTools.GetDescription(validationOutput.ScheduleAgentManagementResultEnum);
                switch (validationOutput.ScheduleAgentManagementResultEnum)
                {
                  case  ScheduleAgentManagementResultEnum.AlreadyExistsInternalName:
                        // A duplicate internal name re-renders the form with the user's input and
                        // a model error, rather than redirecting and losing the entered values.
                        ModelState.AddModelError("AlreadyExists", message);
                        return View("~/Areas/Administration/Views/ConnectivityAgents/ScheduleAgentAction.cshtml", model);
                  case  ScheduleAgentManagementResultEnum.InsertionSuccess:
                        case  ScheduleAgentManagementResultEnum.UpdateSuccess:
                      
                       var  userNotification = new UserNotification("success", message, model.InternalName);
                       userNotificationManager.RegisterNotification(userNotification);
                       // On success the redirect uses the id returned by the service, which is
                       // what gives a newly inserted agent its detail URL.
                       return RedirectToAction("ScheduleAgentDetails", new {id = validationOutput.ScheduleAgentId});
                  case  ScheduleAgentManagementResultEnum.InsertionFailure:
                        {
                            var  userNotification1 = new UserNotification("error", message, model.InternalName);
                            userNotificationManager.RegisterNotification(userNotification1);
                            // Also redirects to details using the returned id. If that id is 0,
                            // ScheduleAgentDetails in turn sends the user to the list.
                            return RedirectToAction("ScheduleAgentDetails", new {id = validationOutput.ScheduleAgentId});
                        }
                    // Any other result, such as an update failure, falls through to the generic
                    // invalid-form error below and re-renders the form.
                    default:
                        break;
                } 
            }
            ModelState.AddModelError(string.Empty,
                UITranslationProvider.GetLabel("Generic.Notifications", "invalidForm"));
            return View("~/Areas/Administration/Views/ConnectivityAgents/ScheduleAgentAction.cshtml", model);
        }
        
        /// <summary>
        /// Copies the form fields into a new BLL entity built with the translation provider. The
        /// view model's Adresse becomes Url, and Id stays null for a new agent, which is what marks
        /// it for insertion.
        /// </summary>
        private ScheduleAgent ReverseMapToBllEntity(ScheduleAgentActionViewModel scheduleAgentActionViewModel)
        {
            return new ScheduleAgent(_entityTranslationProvider)
            {
                Id = scheduleAgentActionViewModel.Id,
                InternalName = scheduleAgentActionViewModel.InternalName,
                InternalDescription = scheduleAgentActionViewModel.InternalDescription,
                Port = scheduleAgentActionViewModel.Port.Value,
                Url = scheduleAgentActionViewModel.Adresse,
            };
        }
    }
}
