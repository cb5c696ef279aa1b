/*
 * Serves JSON option lists for schedule frequency editors: every frequency keyed by its label,
 * frequencies keyed by id minus the excluded internal names, and the seven day names in the
 * current culture. Each action fills a list of SelectListItem and returns it as JSON.
 */
using CalreVik.Front.BLL.MVC.Controllers;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CalreVik.BLL.Core.Services.Scheduler;
using System;
using CalreVik.BLL.Core.Entities.Scheduler;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    [Area("Import")]
    public class ScheduleFrequenciesController : CalreVikControllerBase
    {
        public IActionResult GetSchedulesFrequenciesValueLabel()
        {
            IEnumerable<ScheduleFrequency> allFrequencies = ScheduleFrequencyService.GetAll();
            List<SelectListItem> result = new List<SelectListItem>();
            foreach (var f in allFrequencies)
            {
                // Value and Text are both the label, so a selection from this list posts back the
                // label rather than the frequency id.
                SelectListItem elem = new SelectListItem
                {
                    Value = f.GetLabel(),
                    Text = f.GetLabel(),
                };
                result.Add(elem);
            }
            return Json(result);
        }

// reccurence frequency list
        public IActionResult GetSchedulesFrequenciesValueWithIdLabel(List<string> excludeFrequencies)
        {
            IEnumerable<ScheduleFrequency> allFrequencies = ScheduleFrequencyService.GetAll();
            List<SelectListItem> result = new List<SelectListItem>();
            foreach (var f in allFrequencies)
            {
                // A frequency is dropped when its InternalName exactly matches an entry in the
                // list (the match is case-sensitive); an empty list keeps every frequency.
                if (!excludeFrequencies.Contains(f.InternalName))
                {
                    SelectListItem elem = new SelectListItem
                    {
                        Text = f.GetLabel(),
                        Value = f.Id.Value.ToString()
                    };
                    result.Add(elem);
                }
            }
            return Json(result);
        }

        public IActionResult GetAllDays()
        {
            List<SelectListItem> allDays = new List<SelectListItem>();
            // Day names come from the culture of the current request thread, so they are
            // localized.
            CultureInfo c = CultureInfo.CurrentCulture;

            // DayNames is indexed by DayOfWeek, where Sunday is 0 and Saturday is 6, so each cast
            // selects that day's name.
            allDays.Add(new SelectListItem
            {
                Value = c.DateTimeFormat.DayNames[(int)DayOfWeek.Saturday],
                Text = c.DateTimeFormat.DayNames[(int)DayOfWeek.Saturday],
            });
            allDays.Add(new SelectListItem
            {
                Value = c.DateTimeFormat.DayNames[(int)DayOfWeek.Sunday],
                Text = c.DateTimeFormat.DayNames[(int)DayOfWeek.Sunday],
            });
            allDays.Add(new SelectListItem
            {
                Value = c.DateTimeFormat.DayNames[(int)DayOfWeek.Monday],
                Text = c.DateTimeFormat.DayNames[(int)DayOfWeek.Monday],
            });
            allDays.Add(new SelectListItem
            {
                Value = c.DateTimeFormat.DayNames[(int)DayOfWeek.Tuesday],
                Text = c.DateTimeFormat.DayNames[(int)DayOfWeek.Tuesday],
            });
            allDays.Add(new SelectListItem
            {
                Value = c.DateTimeFormat.DayNames[(int)DayOfWeek.Wednesday],
                Text = c.DateTimeFormat.DayNames[(int)DayOfWeek.Wednesday],
            });
            allDays.Add(new SelectListItem
            {
                Value = c.DateTimeFormat.DayNames[(int)DayOfWeek.Thursday],
                Text = c.DateTimeFormat.DayNames[(int)DayOfWeek.Thursday],
            });
            allDays.Add(new SelectListItem
            {
                Value = c.DateTimeFormat.DayNames[(int)DayOfWeek.Friday],
                Text = c.DateTimeFormat.DayNames[(int)DayOfWeek.Friday],
            });
            // Sorting by name discards the order in which the days were added; in English the
            // result is Friday, Monday, Saturday, Sunday, Thursday, Tuesday, Wednesday.
            allDays = allDays.OrderBy(e => e.Value).ToList();
            return Json(allDays);
        }
    }
}
