/*
 * Describes the form model for a schedule trigger. It carries the frequency choices and the
 * selected frequency, the days of the week and the start time. It also holds the ids of the
 * immediate and daily frequencies and the trigger and schedule ids. Load accepts frequencies to
 * exclude.
 */
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Common.Models.ScheduleTrigger
{
    public interface IScheduleTriggerModel
    {
        bool CenteredElement { get; set; }

        bool AutoBindFrenquencies { get; set; }

        #region Properties

        List<SelectListItem> Frequencies { get; set; }

        public long? FrequencySelected { get; set; }

        public List<SelectListItem> DaysOfWeek { get; set; }

        public TimeSpan BeginHours { get; set; }

        public long? FrequencyImmediateId { get; set; }

        public long? FrequencyDailyId { get; set; }

        public bool IsNew { get; }

        public long? IdTrigger { get; set; }

        public long? ScheduleId { get; set; }

        List<string> ExcludeFrequencies { get; set; }

        #endregion Properties

        public void Load(List<string> excludeFrequencies = null);
    }
}
