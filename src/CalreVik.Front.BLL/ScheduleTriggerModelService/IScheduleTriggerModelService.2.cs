/*
 * Fills schedule form select lists of frequencies and weekdays.
 */
using Microsoft.AspNetCore.Mvc.Rendering;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.ScheduleTriggerModelService
{
    public interface IScheduleTriggerModelService
    {
        /// <summary>
        /// Outputs the immediate and daily frequency ids; exclusions default to null.
        /// </summary>
        void LoadPeriodicity(List<SelectListItem> frequencies, out long? frequencyImmediateId, out long? frequencyDailyId, List<string> excludeFrequencies = null);
        void LoadDayOfTheWeek(ref List<SelectListItem> daysOfWeek);
    }
}
