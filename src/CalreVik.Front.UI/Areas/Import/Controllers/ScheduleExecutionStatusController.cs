/*
 * Serves the schedule execution statuses as JSON to authenticated users in the Import area. The
 * action reads every status from the injected service in the order the service returns them. It
 * maps each one to a select item, with the internal name as the value and the translated label as
 * the text.
 */
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using static CalreVik.Framework.Extensions.InternationalizationExtensions;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    [Area("Import")]
    [RequireAuthentication]
    public class ScheduleExecutionStatusController : CalreVikControllerBase
    {
        readonly IScheduleExecutionStatusService _scheduleExecutionStatusService;

        public ScheduleExecutionStatusController(IScheduleExecutionStatusService scheduleExecutionStatusService)
        {
            _scheduleExecutionStatusService = scheduleExecutionStatusService;
        }

        public IActionResult GetSchedulesExecutionStatus()
        {
            // No paging or filtering is applied, and an empty result yields an empty JSON array.
            var schedulingsExecutionStatuss = _scheduleExecutionStatusService.GetAll();
            var selectList = new List<SelectListItem>();
            foreach (var schedulingExecutionStatus in schedulingsExecutionStatuss)
            {
                var selectListItem = new SelectListItem() { Value = schedulingExecutionStatus.InternalName, Text = schedulingExecutionStatus.GetLabel() };
                selectList.Add(selectListItem);
            }

            var scheduleExecutionStatusResult = selectList;
            // The items are serialized as SelectListItem objects, so the client reads their Value
            // and Text properties.
            return Json(scheduleExecutionStatusResult);
        }
    }
}
