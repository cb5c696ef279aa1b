/*
 * Builds the schedule form for a notification settings category: day-of-week and frequency select
 * lists, plus the trigger's start time, id and chosen frequency. Load fills the lists through
 * IScheduleTriggerModelService and takes back the immediate and daily frequency ids. The overload
 * that takes a ScheduleTrigger runs that Load first, then marks the saved days and copies the
 * trigger's values. Load needs the service, so only the constructor that receives one can run it;
 * the other constructors leave the service null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.Front.BLL.ScheduleTriggerModelService;
using CalreVik.Front.UI.Areas.Common.Models.ScheduleTrigger;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings
{
    public class ScheduleNotificationsModel : SettingsListByCategoryModel, IScheduleTriggerModel
    {
        private readonly IScheduleTriggerModelService _scheduleTriggerModelService;

        public ScheduleNotificationsModel(IHttpContextAccessor httpContextAccessor)
            : base(httpContextAccessor)
        {
            DefaultConstructor();
        }

        /// <summary>
        /// Chains to the accessor constructor, so DefaultConstructor runs there and again here.
        /// Each run only assigns new empty lists, and the service is stored afterwards.
        /// </summary>
        public ScheduleNotificationsModel(IScheduleTriggerModelService scheduleTriggerModelService, IHttpContextAccessor httpContextAccessor)
            : this(httpContextAccessor)
        {
            _scheduleTriggerModelService = scheduleTriggerModelService;
            DefaultConstructor();
        }

        public ScheduleNotificationsModel()
        {
            DefaultConstructor();
        }

        /// <summary>
        /// Every constructor calls this, so a model that is never loaded still renders with empty
        /// lists rather than null ones.
        /// </summary>
        private void DefaultConstructor()
        {
            _daysOfWeek = new List<SelectListItem>();
            Frequencies = new List<SelectListItem>();
        }

        /// <summary>
        /// excludeFrequencies defaults to null and is passed unchanged to LoadPeriodicity.
        /// </summary>
        public void Load(List<string> excludeFrequencies = null)
        {
            // The day list is passed by ref and the two frequency ids by out. That is why they use
            // backing fields, since C# cannot pass properties by ref or out.
            _scheduleTriggerModelService.LoadDayOfTheWeek(ref _daysOfWeek);
            _scheduleTriggerModelService.LoadPeriodicity(Frequencies, out _frequencyImmediateId, out _frequencyDailyId, excludeFrequencies);
        }

        public void Load(ScheduleTrigger scheduleTrigger, INavigationContextManager navigationContextManager, List<string> excludeFrequencies = null)
        {
            // The lists must be filled first, because the lines below index into the day list that
            // Load produces.
            Load(excludeFrequencies);
            // Index 0 takes Sunday and index 6 takes Saturday, so the day list must hold seven
            // days in Sunday-to-Saturday order. ElementAt throws ArgumentOutOfRangeException if
            // the list is shorter.
            _daysOfWeek.ElementAt(6).Selected = scheduleTrigger.Saturday;
            _daysOfWeek.ElementAt(0).Selected = scheduleTrigger.Sunday;
            _daysOfWeek.ElementAt(1).Selected = scheduleTrigger.Monday;
            _daysOfWeek.ElementAt(2).Selected = scheduleTrigger.Tuesday;
            _daysOfWeek.ElementAt(3).Selected = scheduleTrigger.Wednesday;
            _daysOfWeek.ElementAt(4).Selected = scheduleTrigger.Thursday;
            _daysOfWeek.ElementAt(5).Selected = scheduleTrigger.Friday;
            BeginHours = scheduleTrigger.ScheduleTime;
            // Id.Value throws if the trigger has no id, so only a trigger with an id can be loaded
            // this way.
            IdTrigger = scheduleTrigger.Id.Value;
            FrequencySelected = scheduleTrigger.ScheduleFrequencyId;
        }

        public bool CenteredElement { get; set; }

        public List<SelectListItem> Frequencies { get; set; }

        public long? FrequencySelected { get; set; }

        private List<SelectListItem> _daysOfWeek;

        public List<SelectListItem> DaysOfWeek
        {
            get { return _daysOfWeek; }
            set { _daysOfWeek = value; }
        }

        public string ScheduleTechnologyCategory { get; set; }

        public TimeSpan BeginHours { get; set; }

        private long? _frequencyImmediateId;

        public long? FrequencyImmediateId
        {
            get { return _frequencyImmediateId; }
            set { _frequencyImmediateId = value; }
        }

        private long? _frequencyDailyId;

        public long? FrequencyDailyId
        {
            get { return _frequencyDailyId; }
            set { _frequencyDailyId = value; }
        }

        /// <summary>
        /// IsNew depends on ScheduleId, not IdTrigger. A model that has a trigger id but no
        /// schedule id still counts as new.
        /// </summary>
        public bool IsNew => !ScheduleId.HasValue;

        public long? IdTrigger { get; set; }
        public long? ScheduleId { get; set; }

        public List<string> ExcludeFrequencies { get; set; }

        public bool AutoBindFrenquencies { get; set; } = false;
    }
}
