/*
 * View model for editing a schedule trigger: frequency choices, days of the week, start time and
 * ids. The parameterless Load asks the injected service to fill Frequencies, set the immediate and
 * daily frequency ids and supply the day list. The overload for an existing trigger runs that
 * first, then copies the trigger's days, frequency, time and id onto the model.
 */
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.ScheduleTriggerModelService;
using CalreVik.Framework.Helpers;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace CalreVik.Front.UI.Areas.Common.Models.ScheduleTrigger
{
    public class SchedulesTriggerModel : CalreVikViewModelBase, IScheduleTriggerModel
    {
        private readonly IScheduleTriggerModelService _scheduleTriggerModelService;
        private List<SelectListItem> _daysOfWeek;
        private long? _frequencyDailyId;
        private long? _frequencyImmediateId;
        private List<SelectListItem> _frequencies;

        /// <summary>
        /// Leaves the service null, so Load can only work on an instance built with the service
        /// constructor.
        /// </summary>
        public SchedulesTriggerModel()
        {
            _frequencies = new List<SelectListItem>();
            _daysOfWeek = new List<SelectListItem>();
        }

        public SchedulesTriggerModel(IScheduleTriggerModelService scheduleTriggerModelService) : this()
        {
            _scheduleTriggerModelService = scheduleTriggerModelService;
        }

        public virtual void Load(List<string> excludeFrequencies = null)
        {
            // The two id fields and the day list are passed by ref, so the service can assign them
            // directly or replace the list.
            _scheduleTriggerModelService.LoadPeriodicity(Frequencies, ref _frequencyImmediateId, ref _frequencyDailyId, excludeFrequencies);
            _scheduleTriggerModelService.LoadDayOfTheWeek(ref _daysOfWeek);
        }

        public void Load(BLL.Core.Entities.Scheduler.ScheduleTrigger scheduleTrigger, string userTimezone)
        {
            // Load is virtual, so an override runs here too, and it must fill DaysOfWeek before
            // the indexing below.
            Load();
            // The indexes assume the day list runs from Sunday at 0 to Saturday at 6. Fewer than
            // seven items makes ElementAt throw ArgumentOutOfRangeException.
            var saturday = DaysOfWeek.ElementAt(6);
            saturday.Selected = scheduleTrigger.Saturday;

            var sunday = DaysOfWeek.ElementAt(0);
            sunday.Selected = scheduleTrigger.Sunday;

            var monday = DaysOfWeek.ElementAt(1);
            monday.Selected = scheduleTrigger.Monday;

            var tuesday = DaysOfWeek.ElementAt(2);
            tuesday.Selected = scheduleTrigger.Tuesday;

            var wednesday = DaysOfWeek.ElementAt(3);
            wednesday.Selected = scheduleTrigger.Wednesday;

            var thursday = DaysOfWeek.ElementAt(4);
            thursday.Selected = scheduleTrigger.Thursday;

            var friday = DaysOfWeek.ElementAt(5);
            friday.Selected = scheduleTrigger.Friday;

            FrequencySelected = scheduleTrigger.ScheduleFrequencyId;

            BeginHours = TimeSpanTools.ConvertToTimeZoneUser(scheduleTrigger.ScheduleTime, userTimezone);

            // Id must be set, because .Value throws InvalidOperationException for a trigger
            // without one.
            IdTrigger = scheduleTrigger.Id.Value;
        }

        public List<SelectListItem> Frequencies
        {
            get => _frequencies;
            set => _frequencies = value;
        }

        public long? FrequencySelected { get; set; }
        public long? ScheduleTechnologySelected { get; set; }

        public List<SelectListItem> DaysOfWeek
        {
            get => _daysOfWeek;
            set => _daysOfWeek = value;
        }

        public string ScheduleTechnologyCategory { get; set; }

        public string ScheduleTechnologyName { get; set; }

        public TimeSpan BeginHours { get; set; }

        public long? FrequencyImmediateId
        {
            get => _frequencyImmediateId;
            set => _frequencyImmediateId = value;
        }

        public long? FrequencyDailyId
        {
            get => _frequencyDailyId;
            set => _frequencyDailyId = value;
        }

        /// <summary>
        /// Depends on ScheduleId only, not on IdTrigger.
        /// </summary>
        public bool IsNew => !ScheduleId.HasValue;

        public long? IdTrigger { get; set; }

        public long? ScheduleId { get; set; }
    }
}
