/*
 * Backs the per-technology schedule list. Schedule renders the page for one schedule technology
 * after a licence check, and GetSchedule fills the page's Kendo grid with that technology's
 * schedules in the active domain. Priority edits from the grid go first to the scheduling executor
 * inherited from the base class. For results that carry schedules, the grid rows take back the
 * executor's priorities; for a ScheduleNotFound result, the priorities are written through the
 * management service instead. The SchedulesCan* actions answer yes or no for a list of ids by
 * asking the execution or schedule service. DeleteSchedule deletes a batch one schedule at a time
 * and turns the outcomes into at most one success and one error notification.
 */
using System.Linq;
using System.Net.Http;
using CalreVik.BLL.Core.Entities.Authentication;
using CalreVik.BLL.Core.Services.Authentication;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Licence;
using CalreVik.BLL.Services.Scheduling.Execution.Executor;
using CalreVik.BLL.Services.Scheduling.Management.Schedules;
using CalreVik.Framework.Core.Entities.Configuration;
using CalreVik.Framework.Core.Services.Configuration;
using CalreVik.Framework.Core.Services.Log;
using CalreVik.Framework.Entities.Abstractions;
using CalreVik.Framework.Exceptions.BLL;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Services.Navigation;
using CalreVik.Front.BLL.Services.Security.Authentication;
using CalreVik.Front.BLL.Services.Translation;
using CalreVik.Front.UI.Areas.Import.Models.ScheduleByTechnologies;
using Microsoft.AspNetCore.Mvc;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.Front.BLL.Services.Search;
using CalreVik.BLL.Services.Execution.Executor;
using CalreVik.Front.UI.Areas.Import.Models;
using CalreVik.BLL.Services.Scheduling.Execution.Engine;
using CalreVik.Framework.Helpers;
using Kendo.Mvc.UI.Fluent;
using Kendo.Mvc;
using CalreVik.BLL.Core.Entities.Management;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.Framework.Extensions;
using CalreVik.BLL.Services.Management.Partitions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Hosting;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    /// <summary>
    /// The scheduling executor service used for priorities comes from ScheduleControllerBase; the
    /// constructor only forwards it to the base.
    /// </summary>
    [Area("Import")]
    public class ScheduleByTechnologyController : ScheduleControllerBase
    {
        private readonly IScheduleService _scheduleService;
        private readonly IScheduleTechnologyService _scheduleTechnologyService;
        private readonly IScheduleFrequencyService _scheduleFrequencyService;
        private readonly IScheduleTriggerService _scheduleTriggerService;
        private readonly ISchedulesManagementService _schedulesManagementService;
        private readonly IScheduleExecutionService _scheduleExecutionService;
        private readonly IScheduleSettingService _scheduleSettingService;
        private readonly IScheduleTechnologyMenuService _scheduleTechnologyMenuService;
        private readonly ILicenceManagementService _licenceManagementService;

        public ScheduleByTechnologyController(IScheduleTechnologyService scheduleTechnologyService,
                                              IScheduleFrequencyService scheduleFrequencyService,
                                              IScheduleTriggerService scheduleTriggerService,
                                              IScheduleService scheduleService,
                                              ISchedulesManagementService schedulesManagementService,
                                              IScheduleExecutionService scheduleExecutionService,
                                              IScheduleSettingService scheduleSettingService,
                                              IScheduleTechnologyMenuService scheduleTechnologyMenuService,
                                              ILicenceManagementService licenceManagementService,
                                              ISchedulingExecutorService schedulingExecutorService) : base(schedulingExecutorService)
        {
            _scheduleService = scheduleService;
            _scheduleTechnologyService = scheduleTechnologyService;
            _scheduleFrequencyService = scheduleFrequencyService;
            _scheduleTriggerService = scheduleTriggerService;
            _schedulesManagementService = schedulesManagementService;
            _scheduleExecutionService = scheduleExecutionService;
            _scheduleSettingService = scheduleSettingService;
            _scheduleTechnologyMenuService = scheduleTechnologyMenuService;
            _licenceManagementService = licenceManagementService;
        }

        /// <summary>
        /// There is no page without a technology id, so this action only redirects to home.
        /// </summary>
        [RequireAuthentication]
        public IActionResult Index() => RedirectToAction("Index", "Home");

        [RequireAuthentication]
        [HttpGet]
        public IActionResult Schedule(long id)
        {
            // An unknown technology id sends the user back to the home page instead of showing an
            // error.
            var scheduleTechnology = _scheduleTechnologyService.GetById(id);
            if (scheduleTechnology is null)
                return RedirectToAction("Index", "Home");

            var viewModel = new ScheduleByTechnologyViewModel
            {
                AreaLabel = "Import",
                ControllerLabel = "ScheduleByTechnology",
                ActionLabel = "Schedule",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Import",
                ScheduleTechnologyId = scheduleTechnology.Id!.Value
            };

            // Every technology is expected to have a menu entry. Its internal name marks the
            // active menu and is also the module named on the licence page.
            var menu = _scheduleTechnologyMenuService.GetByScheduleTechnology(scheduleTechnology.Id.Value);
            viewModel.ActiveMenu = menu.Menu.InternalName;

            viewModel.ScheduleTechnologyLabel = scheduleTechnology.GetLabel();

            // The licence is checked after the model is built, because the redirect needs the menu
            // name as the module. referUrl is this request's own route, so the licence page can
            // point back here.
            if (!_licenceManagementService.IsConnectivityAvailable(scheduleTechnology.InternalName))
            {
                return RedirectToAction("MissingModuleLicence", "Licence",
                                        new { module = viewModel.ActiveMenu, referUrl = Url.RouteUrl(RouteData.Values) });
            }

            // The view receives the id of the Immediate frequency. If no frequency has that name,
            // the id stays null rather than causing a failure.
            var freqencyImmediate = _scheduleFrequencyService.GetByName("Immediate");
            viewModel.FrequencyScheduleImmediate = freqencyImmediate?.Id;

            return View("~/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml", viewModel);
        }

        /// <summary>
        /// The list is created before any lookup, so an unknown technology id yields an empty grid
        /// result instead of an error.
        /// </summary>
        public IActionResult GetSchedule(long technologyId, [DataSourceRequest] DataSourceRequest request)
        {
            // Always return a valid response, if not data will be empty by default
            var scheduleGridViewModels = new List<ScheduleGridViewModel>();
            var scheduleTechnology = _scheduleTechnologyService.GetById(technologyId);

            if (scheduleTechnology is not null)
            {
                // An unlicensed technology gets the same licence redirect as the page action
                // instead of grid data.
                if (!_licenceManagementService.IsConnectivityAvailable(scheduleTechnology.InternalName))
                {
                    var scheduleTechnologyMenu = _scheduleTechnologyMenuService.GetByScheduleTechnology(scheduleTechnology.Id!.Value);
                    
                    return RedirectToAction("MissingModuleLicence", "Licence",
                                            new { module = scheduleTechnologyMenu.Menu.InternalName, referUrl = Url.RouteUrl(RouteData.Values) });
                }

                // Only schedules of the active domain are listed. GetValueOrThrow turns a missing
                // technology id or domain id into an exception rather than a query on a default
                // value.
                var schedules = _scheduleService.GetAllByTechnologyAndDomain(scheduleTechnology.Id.GetValueOrThrow(), NavigationContextManager.ActiveDomain!.Id.GetValueOrThrow());

                foreach (var schedule in schedules)
                {
                    // Each row needs four separate service calls: the trigger, the last executing
                    // run, and the settings without dynamic parameters, all read per schedule. A
                    // grid of N schedules therefore makes about 3N lookups.
                    var scheduleTrigger = _scheduleTriggerService.GetById(schedule.ScheduleTriggerId);
                    var lastExecution = _scheduleExecutionService.GetLastExecuting(schedule.Id!.Value);
                    var modelItem = new ScheduleGridViewModel();
                    var scheduleSettings = _scheduleSettingService.GetByScheduleWithoutDynamicParams(schedule.Id!.Value).ToList();
                    modelItem.Load(schedule, scheduleTrigger, lastExecution, scheduleSettings);
                    scheduleGridViewModels.Add(modelItem);
                }
            }

            return Json(scheduleGridViewModels.ToDataSourceResult(request));
        }

        /// <summary>
        /// Batch update from the grid; the edited rows arrive bound under the models prefix.
        /// </summary>
        [HttpPost]
        public IActionResult UpdateSchedulePriorities([DataSourceRequest] DataSourceRequest request, [Bind(Prefix = "models")] IEnumerable<ScheduleGridViewModel> scheduleModels)
        {
            // The rows are materialised once, so the same objects are corrected below and then
            // returned.
            var scheduleViewModels = scheduleModels.ToList();

            // On validation errors the rows are sent back unchanged, with the model-state errors
            // attached for the grid to show.
            if (!ModelState.IsValid)
            {
                return Json(scheduleViewModels.ToDataSourceResult(request, ModelState));
            }

            // Asks the executor to apply the new priorities, keyed by schedule id. Example: rows
            // {Id 5, Priority 2} and {Id 7, Priority 1} become {5: 2, 7: 1}. Two posted rows with
            // the same Id make ToDictionary throw before anything is applied.
            var executorServiceResults = _schedulingExecutorService.SetPriorities(scheduleViewModels.ToDictionary(k => k.Id, v => v.Priority));

            foreach (var executorServiceResult in executorServiceResults)
            {
                // Results other than ScheduleNotFound list schedules. Each matching posted row
                // takes the priority the executor reports, and keeps its own when that value is
                // null, so the grid shows what was actually applied.
                if (executorServiceResult.ResultStatus != SchedulingExecutorServiceResultEnum.ScheduleNotFound)
                {
                    foreach (var scheduleInError in executorServiceResult.Schedules)
                    {
                        var scheduleViewModel = scheduleViewModels.FirstOrDefault(s => s.Id == scheduleInError.Id);

                        var priorityScheduleModel = scheduleInError?.Priority;

                        if (scheduleViewModel is not null)
                            scheduleViewModel.Priority = priorityScheduleModel ?? scheduleViewModel.Priority;
                    }
                    // This skips the direct priority update for results that carried schedules.
                    continue;
                }

                // update priority without launching schedule
                _schedulesManagementService.UpdatePriorities(scheduleViewModels.ToDictionary(k => k.Id, v => v.Priority));
            }

            // The posted rows, possibly corrected by the executor results, are returned in Kendo's
            // format.
            return Json(scheduleViewModels.ToDataSourceResult(request, ModelState));
        }

        /// <summary>
        /// The answer is a bare bool for the client; the ids are bound from the scheduleIds prefix.
        /// </summary>
        [HttpPost]
        public bool SchedulesCanBeAborted([Bind(Prefix = "scheduleIds")] List<long> scheduleIds)
        {
            return _scheduleExecutionService.SchedulesCanBeAborted(scheduleIds);
        }

        [HttpPost]
        public bool SchedulesCanBeExecuted([Bind(Prefix = "scheduleIds")] List<long> scheduleIds)
        {
            // The plural action name maps to the service's singular ScheduleCanBeExecuted, which
            // still takes the whole list.
            return _scheduleExecutionService.ScheduleCanBeExecuted(scheduleIds);
        }

        [HttpPost]
        public bool SchedulesCanBePaused([Bind(Prefix = "scheduleIds")] List<long> scheduleIds)
        {
            // Pausability is decided by the schedule service, not the execution service.
            return _scheduleService.SchedulesCanBePaused(scheduleIds);
        }

        [HttpPost]
        public bool SchedulesCanBeEnabled([Bind(Prefix = "scheduleIds")] List<long> scheduleIds)
        {
            // Like the pause check, this asks the schedule service about the whole list at once.
            return _scheduleService.SchedulesCanBeEnabled(scheduleIds);
        }

        /// <summary>
        /// Ids that match no schedule are skipped without any notice. Each existing schedule is
        /// deleted on its own, so one refused deletion does not stop the others.
        /// </summary>
        [HttpPost]
        public IActionResult DeleteSchedule(List<long> schedulesId)
        {
            var notifications = new List<UserNotification>();
            string schedulesNameDeleted = string.Empty;
            string schedulesNameNotCanceled = string.Empty;

            foreach (var item in schedulesId)
            {
                var schedule = _scheduleService.GetById(item);
                
                if (schedule is not null)
                {
                    var result = _schedulesManagementService.Delete(schedule.Id!.Value);
                    
                    // Deleted aliases and refused aliases (results ExecutableScheduleError or
                    // PaddingOrRunningError) are collected as "alias ;" runs. Any other result is
                    // not reported.
                    if (result.ScheduleManagementResultEnum == ScheduleManagementResultEnum.Delete)
                        schedulesNameDeleted = schedulesNameDeleted + result.Alias + " ;";

                    else if (result.ScheduleManagementResultEnum == ScheduleManagementResultEnum.ExecutableScheduleError ||
                        result.ScheduleManagementResultEnum == ScheduleManagementResultEnum.PaddingOrRunningError)

                        schedulesNameNotCanceled = schedulesNameNotCanceled + result.Alias + " ;";
                }
            }
            // TrimEnd removes the trailing separator. Example: "A ;B ;" becomes "A ;B".
            if (!string.IsNullOrEmpty(schedulesNameDeleted))
            {
                notifications.Add(new UserNotification
                {
                    Type = "success",
                    Message = ScheduleManagementResultEnum.Delete.GetDescription(),
                    NameEntity = schedulesNameDeleted.TrimEnd(';', ' '),
                });
            }
            if (!string.IsNullOrEmpty(schedulesNameNotCanceled))
            {
                // Both kinds of refusal share the ExecutableScheduleError message.
                notifications.Add(new UserNotification
                {
                    Type = "error",
                    Message = ScheduleManagementResultEnum.ExecutableScheduleError.GetDescription(),
                    NameEntity = schedulesNameNotCanceled.TrimEnd(';', ' '),
                });
            }

            // The response holds zero, one or two notifications, depending on which lists are
            // non-empty.
            return Json(notifications);
        }
    }
}
