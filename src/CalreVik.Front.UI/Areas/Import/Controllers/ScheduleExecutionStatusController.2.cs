/*
 * Returns every schedule execution status as a JSON list of select options, for authenticated
 * users only. Each option's value is the status internal name and its text is the status label. An
 * empty result from the service yields an empty JSON array.
 */
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    /// <summary>
    /// Controller for schedule execution statuses
    /// </summary>

    [Area("Import")]
    [RequireAuthentication]
    public class ScheduleExecutionStatusController : CalreVikControllerBase
    {
        private readonly IScheduleExecutionStatusService _scheduleExecutionStatusService;

        /// <summary>
        /// Constructeur
        /// </summary>
        public ScheduleExecutionStatusController(IScheduleExecutionStatusService scheduleExecutionStatusService)
        {
            _scheduleExecutionStatusService = scheduleExecutionStatusService;
        }       

        public IActionResult GetSchedulesExecutionStatus()
        {
            // All statuses are returned unfiltered and in the order the service gives them.
            var scheduleTriggers = _scheduleExecutionStatusService.GetAll();

            var scheduleVmList = new List<SelectListItem>();
            foreach (var schedule in scheduleTriggers)
            {
                // The internal name is the option value, so client code posts internal names back
                // rather than labels.
                var scheduleVm = new SelectListItem
                {
                    Value = schedule.InternalName,
                    Text = schedule.GetLabel()
                };
                scheduleVmList.Add(scheduleVm);
            }

            return Json(scheduleVmList);
        }
    }
}
