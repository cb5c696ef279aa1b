/*
 * Serves a schedule's history page and the data for its execution grid. History loads the schedule
 * and its technology, then combines the base-class builders (base information, settings and
 * optional filters) with the schedule state into one page model. GetHistorical returns past
 * executions, newest first, shaped for a Kendo grid request.
 */
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.Import.Models.ScheduleHistorical;
using CalreVik.Front.UI.Areas.Import.Models.Schedule;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Linq;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.Front.UI.Areas.Common.Models.Schedule;
using CalreVik.Front.UI.Areas.Common.Models.Settings;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    [Area("Import")]
    public class ScheduleHistoryController : ScheduleControllerBase
    {
        [RequireAuthentication]
        public IActionResult Index()
        {
            return RedirectToAction("Index", "Home", new { area = "" });
        }

        [RequireAuthentication]
        public IActionResult GotoConnection(long Id)
        {
            // Forwards the caller's Id as the route value id of the connection page.
            return RedirectToAction("ConnectivityConnectionAction", "ConnectivityConnection",
                new {id = Id});
        }

        [RequireAuthentication]
        public IActionResult History(long Id)
        {
            var schedule = ScheduleService.GetById(Id, true, false);

            // An unknown schedule id sends the user back to the home page instead of showing an
            // error.
            if (schedule == null)
            {
                return RedirectToAction("Index", "Home", new { area = "" });
            }

            // Calls Value on the technology id, so a schedule that has no technology throws here.
            Int64? technologyId = schedule.GetScheduleTechnologyId();
            ScheduleTechnology technology = ScheduleTechnologyService.GetById(technologyId.Value);
            ScheduleStateViewModel scheduleState = new ScheduleStateViewModel();
            scheduleState.Load(Id);

            var scheduleBaseInfosViewModel =
                GenerateAndLoadScheduleBaseInfosViewModel(schedule, technologyId.Value);
            var scheduleParameters = GenerateAndLoadScheduleSettingsListModel(Id, technology);
            // Whether a filter category exists decides two things: which filter model is built,
            // and whether the page shows the filter area at all.
            var technologyHaveFilter = SettingCategoryService
                .IsFilterCategoryExist(technology.InternalName);

            var scheduleFilters = technologyHaveFilter
                ? GetScheduleFiltersImportViewModel(Id, technology)
                : new ScheduleFiltersImportViewModel();

            var model = new ScheduleHistoryViewModel(ContextAccessor)
            {
                ScheduleBaseInfos = scheduleBaseInfosViewModel,
                ScheduleState = scheduleState,
                ScheduleParameters = scheduleParameters,
                ScheduleFilters = scheduleFilters,
                AreaLabel = "Import",
                ControllerLabel = "ScheduleHistory",
                ActionLabel = "History",

                DisplayingHelp = true,
                DisplayingUserProfileButton = true,

                ActiveActionTracking = true,
                ActionTrackingContext = "Import",
                DisplayFilter = technologyHaveFilter
            };

            return View("~/Areas/Import/Views/ScheduleHistory/ScheduleHistory.cshtml", model);
        }

        public IActionResult GetHistorical(long scheduleId, [DataSourceRequest] DataSourceRequest request)
        {
            // Reads every execution of the schedule from the database into memory and sorts it
            // newest first; the grid's paging, sorting and filtering are then applied to that
            // in-memory sequence.
            var results = ScheduleExecutionService.GetByScheduleIdFromDatabase(scheduleId).ToList()
                .OrderByDescending(s => s.StartTime);

            // The projection is deferred, so each row model is created and loaded only while
            // ToDataSourceResult enumerates the rows.
            var scheduleTaskList = results.Select(r =>
            {
                var scheduleTask = new ScheduleHistoryGridViewModel();

                scheduleTask.Load(r);

                return scheduleTask;
            });

            return Json(scheduleTaskList.ToDataSourceResult(request));
        }
    }
}
