/*
 * Fills select lists for schedule trigger forms. LoadPeriodicity takes all frequencies, drops
 * excluded internal names, and records the ids of Immediate and Daily. It then orders the
 * remaining frequencies by a fixed rank and appends items labelled through the frequency service,
 * with the id as each value. LoadDayOfTheWeek adds the seven days under culture-specific names,
 * with each DayOfWeek number as the value.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Scheduler;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CalreVik.Front.BLL.ScheduleTriggerModelService
{
    public class ScheduleTriggerModelService : IScheduleTriggerModelService
    {
        private readonly IScheduleFrequencyService _scheduleFrequencyService;

        public ScheduleTriggerModelService(IScheduleFrequencyService scheduleFrequencyService)
        {
            _scheduleFrequencyService = scheduleFrequencyService;
        }

        public void LoadPeriodicity(List<SelectListItem> frequencies, out long? frequencyImmediateId, out long? frequencyDailyId, List<string> excludeFrequencies = null)
        {
            // Each out id stays null when its frequency is absent or excluded.
            frequencyImmediateId = null;
            frequencyDailyId = null;
            var scheduleFrequencies = _scheduleFrequencyService.GetAll();

            // A null or empty exclusion list keeps every frequency.
            if ((excludeFrequencies != null) && excludeFrequencies.Any())
            {
                scheduleFrequencies = scheduleFrequencies.Where(f => excludeFrequencies.Contains(f.InternalName) == false);
            }
            List<SelectListItem> frequenciesInternal = new List<SelectListItem>();
            // The rank fixes the display order; for example, Monthly, Immediate and Daily come out
            // as Immediate, Daily, Monthly.
            var scheduleFrequencyByOrderRank = new Dictionary<string, int>
            {
                {"Immediate", 1},
                {"Daily", 2},
                {"Weekly", 3},
                {"Monthly", 4},
            };
            foreach (var scheduleFrequency in scheduleFrequencies.ToList())
            {
                if (scheduleFrequency.InternalName == "Immediate")
                {
                    // Id.Value throws if a frequency has no Id.
                    frequencyImmediateId = scheduleFrequency.Id.Value;

                }
                if (scheduleFrequency.InternalName == "Daily")
                {
                    frequencyDailyId = scheduleFrequency.Id.Value;
                }

                // First throws when the internal name is not one of the four ranked names, so any
                // other frequency aborts the whole load.
                var order = scheduleFrequencyByOrderRank.First(e => e.Key == scheduleFrequency.InternalName).Value;

                frequenciesInternal.Add(new SelectListItem
                {
                    Text = scheduleFrequency.InternalName,
                    Value = scheduleFrequency.Id.Value.ToString()
                });
            }

            // At this point Text still holds the internal name, so it can be used for ranking
            // before it is replaced by the label below.
            var frequenciesInternalOrdered = frequenciesInternal.OrderBy(e => scheduleFrequencyByOrderRank.First(ed => ed.Key == e.Text).Value);

            // Items are appended to the caller's list, so existing entries stay; each label comes
            // from GetByName followed by GetLabel(null).
            frequencies.AddRange(frequenciesInternalOrdered.Select(e => new SelectListItem
            {
                Text = _scheduleFrequencyService.GetByName(e.Text).GetLabel(null),
                Value = e.Value
            }));
        }

        public void LoadDayOfTheWeek(ref List<SelectListItem> daysOfWeek)
        {
            // Day names follow the current thread culture, so they change with the request's
            // language.
            var cultureInfo = CultureInfo.CurrentCulture;

            daysOfWeek.Add(new SelectListItem { Value = ((int)DayOfWeek.Saturday).ToString(), Text = cultureInfo.DateTimeFormat.DayNames[(int)DayOfWeek.Saturday] });
            daysOfWeek.Add(new SelectListItem { Value = ((int)DayOfWeek.Sunday).ToString(), Text = cultureInfo.DateTimeFormat.DayNames[(int)DayOfWeek.Sunday] });
            daysOfWeek.Add(new SelectListItem { Value = ((int)DayOfWeek.Monday).ToString(), Text = cultureInfo.DateTimeFormat.DayNames[(int)DayOfWeek.Monday] });
            daysOfWeek.Add(new SelectListItem { Value = ((int)DayOfWeek.Tuesday).ToString(), Text = cultureInfo.DateTimeFormat.DayNames[(int)DayOfWeek.Tuesday] });
            daysOfWeek.Add(new SelectListItem { Value = ((int)DayOfWeek.Wednesday).ToString(), Text = cultureInfo.DateTimeFormat.DayNames[(int)DayOfWeek.Wednesday] });
            daysOfWeek.Add(new SelectListItem { Value = ((int)DayOfWeek.Thursday).ToString(), Text = cultureInfo.DateTimeFormat.DayNames[(int)DayOfWeek.Thursday] });
            daysOfWeek.Add(new SelectListItem { Value = ((int)DayOfWeek.Friday).ToString(), Text = cultureInfo.DateTimeFormat.DayNames[(int)DayOfWeek.Friday] });

            // Values are "0" to "6", so string order matches numeric order: Sunday comes first and
            // Saturday last, overriding the insertion order. Through ref, the caller's variable
            // receives the new sorted list.
            daysOfWeek = daysOfWeek.OrderBy(e => e.Value).ToList();
        }
    }
}
