/*
 * Fills drop-down lists for schedule triggers: frequencies from the frequency service, and days of
 * the week named by the current culture. Both methods add items to lists the caller supplies.
 */
using CalreVik.BLL.Core.Entities.Abstractions; 
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Scheduler;
using Microsoft.AspNetCore.Mvc.Rendering; 
using System.Collections.Generic;
using System.Globalization;
using System.Linq; 
using System;

namespace CalreVik.Front.BLL.ScheduleTriggerModelService
{
    public class ScheduleTriggerModelService: IScheduleTriggerModelService 
    {
        private readonly IScheduleFrequencyService _scheduleFrequencyService;

        public ScheduleTriggerModelService( IScheduleFrequencyService scheduleFrequencyService )
        {
            this._scheduleFrequencyService = scheduleFrequencyService; 
        }

        /// <summary>
        /// Appends one item per frequency in the order Immediate, Daily, Weekly, Monthly, with the
        /// label as text and the id as value; the out ids are null when those frequencies are
        /// missing or excluded.
        /// </summary>
        public void LoadPeriodicity( List<SelectListItem> frequencies, out long? frequencyImmediateId,
            out long? frequencyDailyId, List<string> excludeFrequencies = null )
        {
            frequencyImmediateId = null;
            frequencyDailyId = null; 

            IEnumerable<ScheduleFrequency> resultSchedulerFrequency = _scheduleFrequencyService.GetAll();

            // Exclusions are matched on InternalName, and a null or empty list keeps every
            // frequency.
            if(excludeFrequencies != null && excludeFrequencies.Any())
            {
                resultSchedulerFrequency = resultSchedulerFrequency.Where( f => !excludeFrequencies.Contains(f.InternalName));
            }

            var orderedFrequencies = new List<SelectListItem>();

            // Fixed ranks set the display order; a frequency whose name is not a key here makes
            // First throw InvalidOperationException.
            var scheduleFrequencyByOrderRank = new Dictionary<string,int>() {
                {"Immediate" ,1},{"Daily",2},{"Monthly",4},{"Weekly",3} };

            foreach(ScheduleFrequency scheduleFrequency in resultSchedulerFrequency.ToList())
            {
                if(scheduleFrequency.InternalName == "Immediate")  
                    frequencyImmediateId = scheduleFrequency.Id.Value;

                if(scheduleFrequency.InternalName == "Daily")
                    frequencyDailyId = scheduleFrequency.Id.Value;  

                var orderRank = scheduleFrequencyByOrderRank.First( e=>e.Key == scheduleFrequency.InternalName).Value;

                orderedFrequencies.Add(new SelectListItem { Text = scheduleFrequency.InternalName, Value = scheduleFrequency.Id.Value.ToString() });
            }
            // Items are sorted by looking up the rank of their Text, which still holds the
            // internal name at this point.
            var sortedFrequencies = orderedFrequencies.OrderBy(e=> scheduleFrequencyByOrderRank.First(ed=>ed.Key==e.Text).Value);
            // Only after sorting is each text replaced by the label, fetched again by internal
            // name from the service.
            foreach(var sli in sortedFrequencies.Select( e => new SelectListItem
            {
                Text = _scheduleFrequencyService.GetByName(e.Text).GetLabel(),
                Value = e.Value
            }))
            { 
                frequencies.Add(sli);
            }
        }

        /// <summary>
        /// Adds the seven days with the DayOfWeek number as value (Sunday 0 to Saturday 6) and the
        /// culture's day name as text; ref is needed because the list is replaced by a sorted copy.
        /// </summary>
        public void LoadDayOfTheWeek(ref List<SelectListItem> daysOfWeek)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            daysOfWeek.Add(new SelectListItem {
                Value = ((int)DayOfWeek.Saturday).ToString(),
                Text = culture.DateTimeFormat.DayNames[(int)DayOfWeek.Saturday]
            });
            daysOfWeek.Add(new SelectListItem {
                Value = ((int)DayOfWeek.Sunday).ToString(),
                Text = culture.DateTimeFormat.DayNames[(int)DayOfWeek.Sunday]
            });
            daysOfWeek.Add(new SelectListItem {
                Value = ((int)DayOfWeek.Monday).ToString(),
                Text = culture.DateTimeFormat.DayNames[(int)DayOfWeek.Monday]
            });
            daysOfWeek.Add(new SelectListItem {
                Value = ((int)DayOfWeek.Tuesday).ToString(),
                Text = culture.DateTimeFormat.DayNames[(int)DayOfWeek.Tuesday]
            });
            daysOfWeek.Add(new SelectListItem {
                Value = ((int)DayOfWeek.Wednesday).ToString(),
                Text = culture.DateTimeFormat.DayNames[(int)DayOfWeek.Wednesday]
            });
            daysOfWeek.Add(new SelectListItem {
                Value = ((int)DayOfWeek.Thursday).ToString(),
                Text = culture.DateTimeFormat.DayNames[(int)DayOfWeek.Thursday]
            });
            daysOfWeek.Add(new SelectListItem {
                Value = ( ( int )DayOfWeek.Friday ).ToString(),
                Text = culture.DateTimeFormat.DayNames[(int)DayOfWeek.Friday]
            });
            // The sort is by value string, which for the single digits "0" to "6" matches numeric
            // order, so Sunday comes first; items already in the list are sorted in with the days.
            daysOfWeek = daysOfWeek.OrderBy( e => e.Value ).ToList();
        }
    }
}
