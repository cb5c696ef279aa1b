/*
 * Drives the schedule trigger editor. It holds the frequency and weekday option lists, the
 * selected frequency, the start time and the ids, and renders a readable periodicity.
 * Load(excludeFrequencies) fills the frequencies and weekdays through the trigger model service
 * and records which frequency ids mean immediate and daily. Load(trigger, timezone) then marks the
 * trigger's weekdays and converts its time. GetPeriodicityToString relies on those recorded ids
 * and the selected days.
 */
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.ScheduleTriggerModelService;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Collections.Generic;
using System.Globalization;

using System.Linq;

using CalreVik.Framework.Helpers;

namespace CalreVik.Front.UI.Areas.Common.Models.ScheduleTrigger
{
    public class SchedulesTriggerModel : CalreVikViewModelBase, IScheduleTriggerModel
    {
        private List<SelectListItem> _daysOfWeek;
        private List<SelectListItem> _frequencies;
        private long? _frequencyDailyId;
        private long? _frequencyImmediateId;
        private IScheduleTriggerModelService _scheduleTriggerModelService;

        public SchedulesTriggerModel(IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
        {
            DefaultConstructor();
        }
        /// <summary>
        /// Only this constructor sets the trigger model service, which both Load overloads need. It
        /// chains to the accessor constructor and then runs DefaultConstructor again, which
        /// replaces the still-empty lists.
        /// </summary>
        public SchedulesTriggerModel(IScheduleTriggerModelService scheduleTriggerModelService, IHttpContextAccessor httpContextAccessor) : this(httpContextAccessor)
        {
            _scheduleTriggerModelService = scheduleTriggerModelService;
            DefaultConstructor();
        }

        public SchedulesTriggerModel()
        {
            DefaultConstructor();
        }

        /// <summary>
        /// Starts with empty option lists and exclusions, and turns on centering and automatic
        /// frequency binding.
        /// </summary>
        private void DefaultConstructor()
        {
            _frequencies = new List<SelectListItem>();
            _daysOfWeek = new List<SelectListItem>();
            ExcludeFrequencies = new List<string>();
            CenteredElement = true;
            AutoBindFrenquencies = true;
        }

        /// <summary>
        /// Appends all seven days of the current culture, then orders them by value as strings.
        /// Index 0 is then DayNames[0], which is Sunday in .NET, through index 6 for Saturday. A
        /// second call doubles the list.
        /// </summary>
        public void LoadDayOfTheWeek()
        {
            var currentCulture = CultureInfo.CurrentCulture;
            _daysOfWeek.Add(new SelectListItem { Value = 6.ToString(), Text = currentCulture.DateTimeFormat.DayNames[6] });
            _daysOfWeek.Add(new SelectListItem { Value = 0.ToString(), Text = currentCulture.DateTimeFormat.DayNames[0] });
            _daysOfWeek.Add(new SelectListItem { Value = 1.ToString(), Text = currentCulture.DateTimeFormat.DayNames[1] });
            _daysOfWeek.Add(new SelectListItem { Value = 2.ToString(), Text = currentCulture.DateTimeFormat.DayNames[2] });
            _daysOfWeek.Add(new SelectListItem { Value = 3.ToString(), Text = currentCulture.DateTimeFormat.DayNames[3] });
            _daysOfWeek.Add(new SelectListItem { Value = 4.ToString(), Text = currentCulture.DateTimeFormat.DayNames[4] });
            _daysOfWeek.Add(new SelectListItem { Value = 5.ToString(), Text = currentCulture.DateTimeFormat.DayNames[5] });
            _daysOfWeek = _daysOfWeek.OrderBy(e => e.Value).ToList();
        }

        public virtual void Load(List<string> excludeFrequencies = null)
        {
            _scheduleTriggerModelService.LoadPeriodicity(Frequencies, out _frequencyImmediateId, out _frequencyDailyId, excludeFrequencies);
            // The list is passed by ref, so the service may replace the list instance.
            _scheduleTriggerModelService.LoadDayOfTheWeek(ref _daysOfWeek);
        }

        public void Load(CalreVik.BLL.Core.Entities.Scheduler.ScheduleTrigger scheduleTrigger, string userTimezone)
        {
            // Calls the virtual overload with no exclusion list, so ExcludeFrequencies is not
            // applied here, and an override runs instead if one exists.
            Load();
            // Index i is taken as day i counting from Sunday as 0. The service must therefore
            // leave at least seven days in that order, or ElementAt throws.
            DaysOfWeek.ElementAt(6).Selected = scheduleTrigger.Saturday;
            DaysOfWeek.ElementAt(0).Selected = scheduleTrigger.Sunday;
            DaysOfWeek.ElementAt(1).Selected = scheduleTrigger.Monday;
            DaysOfWeek.ElementAt(2).Selected = scheduleTrigger.Tuesday;
            DaysOfWeek.ElementAt(3).Selected = scheduleTrigger.Wednesday;
            DaysOfWeek.ElementAt(4).Selected = scheduleTrigger.Thursday;
            DaysOfWeek.ElementAt(5).Selected = scheduleTrigger.Friday;
            FrequencySelected = scheduleTrigger.ScheduleFrequencyId;
            // The stored time is converted into the user's time zone for display, and the trigger
            // must have an id for the next line.
            BeginHours = TimeSpanTools.ConvertToTimeZoneUser(scheduleTrigger.ScheduleTime, userTimezone);
            IdTrigger = scheduleTrigger.Id.Value;
        }

        /// <summary>
        /// With "Weekly" passed, Monday and Friday checked and BeginHours 08:30, the result is
        /// "Weekly Monday-Friday 08:30:00" in an English culture. Equality is lifted over
        /// nullables, so a null selection with a null immediate id returns just the name.
        /// </summary>
        public string GetPeriodicityToString(string frequencyName)
        {
            if (FrequencySelected == FrequencyImmediateId)
            {
                return frequencyName;
            }
            if (FrequencySelected == FrequencyDailyId)
            {

                return frequencyName + " " + BeginHours;
            }
            var listDaysOfWeek = string.Join('-', DaysOfWeek.Where(f => f.Selected).Select(f => f.Text));
            return frequencyName + " " + listDaysOfWeek + " " + BeginHours;
        }

        public bool CenteredElement { get; set; }

        public List<SelectListItem> Frequencies
        {
            get { return _frequencies; }
            set { _frequencies = value; }
        }

        public long? FrequencySelected { get; set; }
        public long? ScheduleTechnologySelected { get; set; }
        public long? ScheduleConnectionSelected { get; set; }

        public List<SelectListItem> DaysOfWeek
        {
            get { return _daysOfWeek; }
            set { _daysOfWeek = value; }
        }

        public string ScheduleTechnologyCategory { get; set; }
        public string ScheduleTechnologyName { get; set; }
        public string ScheduleConnectionName { get; set; }
        public TimeSpan BeginHours { get; set; }

        public long? FrequencyImmediateId
        {
            get { return _frequencyImmediateId; }
            set { _frequencyImmediateId = value; }
        }

        public long? FrequencyDailyId
        {
            get { return _frequencyDailyId; }
            set { _frequencyDailyId = value; }
        }

        /// <summary>
        /// Newness is judged by the schedule id, not the trigger id.
        /// </summary>
        public bool IsNew
        {
            get { return !ScheduleId.HasValue; }
        }

        public long? IdTrigger { get; set; }
        public long? ScheduleId { get; set; }
        public List<string> ExcludeFrequencies { get; set; }
        public bool AutoBindFrenquencies { get; set; }
    }
}
