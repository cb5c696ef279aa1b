/*
 * Supplies select-list data as JSON for scheduling screens: the labels of all schedule frequencies
 * and the seven weekday names of the request culture. Both lists use the displayed text as the
 * item value, so whatever the client posts back is a label, not an id.
 */
using Microsoft.AspNetCore.Mvc;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.BLL.Core.Services.Scheduler;
using System.Linq;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.Globalization;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    [Area("Import")]
    public class ScheduleFrequenciesController : CalreVikControllerBase
    {
        private readonly IScheduleFrequencyService _scheduleFrequencyService;

        public ScheduleFrequenciesController(IScheduleFrequencyService scheduleFrequencyService)
        {
            _scheduleFrequencyService = scheduleFrequencyService;
        }
        public IActionResult GetSchedulesFrequenciesValueLabel()
        {
            var frequencies = _scheduleFrequencyService.GetAll();
            var frequenciesSelectList = new List<SelectListItem>();
            foreach (var frequency in frequencies)
            {
                // Value and Text are both the frequency label, so matching a posted value back to
                // a frequency depends on the labels being distinct.
                var frequencyListItem = new SelectListItem
                {
                    Value = frequency.GetLabel(null),
                    Text = frequency.GetLabel(null)
                };
                frequenciesSelectList.Add(frequencyListItem);
            }
            return Json(frequenciesSelectList);
        }

        public IActionResult GetAllDays()
        {
            var daysSelectList = new List<SelectListItem>();
            // The names come from the current culture, so both the text and the posted value are
            // localized per request.
            var currentCulture = CultureInfo.CurrentCulture;

            // DayNames follows DayOfWeek, with index 0 as Sunday and 6 as Saturday, so the list is
            // built starting with Saturday.
            daysSelectList.Add(new SelectListItem { Value = currentCulture.DateTimeFormat.DayNames[6], Text = currentCulture.DateTimeFormat.DayNames[6] });
            daysSelectList.Add(new SelectListItem { Value = currentCulture.DateTimeFormat.DayNames[0], Text = currentCulture.DateTimeFormat.DayNames[0] });
            daysSelectList.Add(new SelectListItem { Value = currentCulture.DateTimeFormat.DayNames[1], Text = currentCulture.DateTimeFormat.DayNames[1] });
            daysSelectList.Add(new SelectListItem { Value = currentCulture.DateTimeFormat.DayNames[2], Text = currentCulture.DateTimeFormat.DayNames[2] });
            daysSelectList.Add(new SelectListItem { Value = currentCulture.DateTimeFormat.DayNames[3], Text = currentCulture.DateTimeFormat.DayNames[3] });
            daysSelectList.Add(new SelectListItem { Value = currentCulture.DateTimeFormat.DayNames[4], Text = currentCulture.DateTimeFormat.DayNames[4] });
            daysSelectList.Add(new SelectListItem { Value = currentCulture.DateTimeFormat.DayNames[5], Text = currentCulture.DateTimeFormat.DayNames[5] });

            // Sorting by name replaces the insertion order. With en-US names the result is Friday,
            // Monday, Saturday, Sunday, Thursday, Tuesday, Wednesday.
            daysSelectList = daysSelectList.OrderBy(e => e.Value).ToList();

            return Json(daysSelectList);
        }
    }
}
