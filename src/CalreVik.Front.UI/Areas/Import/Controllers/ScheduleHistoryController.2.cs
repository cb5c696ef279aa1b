/*
 * Serves the execution history page of one schedule and the JSON data behind its Kendo grid, and
 * inherits the launch, stop and enable/disable actions of ScheduleControllerBase. History looks up
 * the schedule and its technology, then builds three sub-models that fill the page's view model.
 * GetHistorical loads every execution of a schedule, newest first, and lets Kendo apply the grid's
 * paging, sorting and filtering.
 */
using Microsoft.AspNetCore.Mvc;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.Front.UI.Areas.Common.Models.Schedule;
using CalreVik.Front.UI.Areas.Import.Models.ScheduleHistorical;
using Kendo.Mvc.UI;
using System.Linq;
using Kendo.Mvc.Extensions;
using CalreVik.BLL.Services.Scheduling.Execution.Executor;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    [Area("Import")]
    public class ScheduleHistoryController : ScheduleControllerBase
    {
        private readonly IScheduleExecutionService _scheduleExecutionService;
        private readonly IScheduleService _scheduleService;
        private readonly IScheduleTechnologyService _scheduleTechnologyService;

        /// <summary>
        /// The executor service is only handed to the base class, which uses it for the inherited
        /// POST actions.
        /// </summary>
        public ScheduleHistoryController(IScheduleExecutionService scheduleExecutionService,
            IScheduleService scheduleService,
            ISchedulingExecutorService schedulingExecutorService,
            IScheduleTechnologyService scheduleTechnologyService)
            : base(schedulingExecutorService)
        {
            _scheduleExecutionService = scheduleExecutionService;
            _scheduleService = scheduleService;
            _scheduleTechnologyService = scheduleTechnologyService;
        }

        [RequireAuthentication]
        public IActionResult Index()
        {
            // Reaching the bare controller sends the user to the home page, since a history needs
            // a schedule id.
            return RedirectToAction("Index", "Home");
        }

        [RequireAuthentication]
        public IActionResult History(long Id)
        {
            var schedule = _scheduleService.GetById(Id, true, false);
            // An unknown id sends the user home instead of rendering an empty page.
            if(schedule == null)
            {
                return RedirectToAction("Index", "Home");
            }
            var scheduleTechnology = _scheduleTechnologyService.GetById(schedule.ScheduleTechnologyId, false, false);
            var scheduleStateModel = new ScheduleStateViewModel();
            scheduleStateModel.Load(Id);

            var scheduleBaseInfosModel = new ScheduleBaseInfosViewModel();
            scheduleBaseInfosModel.Load(Id);

            var scheduleSettingModel = new ScheduleSettingsListModel();
            // Only the settings sub-model also receives the schedule technology fetched above.
            scheduleSettingModel.Load(Id, scheduleTechnology);

            var model = new ScheduleHistoryViewModel
            {
                ScheduleBaseInfos = scheduleBaseInfosModel,
                ScheduleState = scheduleStateModel,
                ScheduleParameters = scheduleSettingModel,
                AreaLabel = "Import",
                ControllerLabel = "ScheduleHistory",
                ActionLabel = "History",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Import"
            };
            return View("~/Areas/Import/Views/ScheduleHistory/ScheduleHistory.cshtml", model);
        }

        public IActionResult GetHistorical(long scheduleId, [DataSourceRequest] DataSourceRequest request)
        {
            var results = _scheduleExecutionService.GetByScheduleIdFromDatabase(scheduleId);
            // Executions are materialized and sorted by StartTime descending, so the grid shows
            // the newest run first unless its request asks for another sort.
            var resultsOrdered = results.ToList().OrderByDescending(s => s.StartTime);
            var viewModels = resultsOrdered.Select(r =>
            {
                var newModel = new ScheduleHistoryGridViewModel();
                newModel.Load(r);
                return newModel;
            });
            // ToDataSourceResult runs the mapping and applies the grid request in memory, over
            // every execution of the schedule.
            return Json(viewModels.ToDataSourceResult(request));
        }
    }
}
