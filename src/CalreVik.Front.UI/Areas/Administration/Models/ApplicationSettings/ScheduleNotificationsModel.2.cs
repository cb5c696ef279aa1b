/*
 * Form model for the scheduling part of the notification settings. It holds the frequency list,
 * the seven weekday check items, a start time and the trigger ids, and fills them through
 * IScheduleTriggerModelService. A controller builds it with the service constructor and then calls
 * one of the Load overloads. The parameterless constructor leaves the service null, so that
 * instance can take bound values, but calling Load on it fails. The trigger overload fills the
 * lists first, then ticks the trigger's days and converts its stored time into the user's time
 * zone.
 */
using Microsoft.AspNetCore.Mvc.Rendering;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.DataProvider;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.Common.Enums;
using CalreVik.Front.BLL.MVC.SelectListProviders;
using CalreVik.Front.BLL.ScheduleTriggerModelService;
using CalreVik.Front.UI.Areas.Common.Models.ScheduleTrigger;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings
{
    public class ScheduleNotificationsModel : SettingsListByCategoryModel, IScheduleTriggerModel
    {
        #region Constructors

        /// <summary>
        /// Null when the parameterless constructor was used, and both Load overloads dereference
        /// it.
        /// </summary>
        private readonly IScheduleTriggerModelService _scheduleTriggerModelService;

        /// <summary>
        /// Filled by ref in LoadPeriodicity and exposed through FrequencyDailyId and
        /// FrequencyImmediateId.
        /// </summary>
        private long? _frequencyDailyId ;
        private long? _frequencyImmediateId;

        /// <summary>
        /// Passed by ref to the service, which may replace the list instance. The DaysOfWeek
        /// property reads and writes this same field.
        /// </summary>
        private List<SelectListItem> _daysOfWeek;

        public ScheduleNotificationsModel()
        {
            _daysOfWeek = new List<SelectListItem>();
            Frequencies = new List<SelectListItem>();
        }

        /// <param name="scheduleTriggerModelService"></param>
        public ScheduleNotificationsModel(IScheduleTriggerModelService scheduleTriggerModelService) : this()
        {
            _scheduleTriggerModelService = scheduleTriggerModelService;
        }

        #endregion

        /// <param name="excludeFrequencies"></param>
        public void Load(List<string> excludeFrequencies = null)
        {
            _scheduleTriggerModelService.LoadDayOfTheWeek(ref _daysOfWeek);
            // Frequencies is passed as a reference, so the service fills the existing list, while
            // the two ids come back by ref. excludeFrequencies is passed on unchanged, including
            // when it is null.
            _scheduleTriggerModelService.LoadPeriodicity(Frequencies, ref _frequencyImmediateId, ref _frequencyDailyId, excludeFrequencies);
        }

        public void Load(ScheduleTrigger scheduleTrigger, INavigationContextManager navigationContextManager, List<string> excludeFrequencies = null)
        {
            Load(excludeFrequencies);
            // These indexes assume the service yields seven days starting on Sunday: 0 Sunday, 1
            // Monday and so on up to 6 Saturday. A shorter list makes ElementAt throw
            // ArgumentOutOfRangeException.
            _daysOfWeek.ElementAt(6).Selected = scheduleTrigger.Saturday;
            _daysOfWeek.ElementAt(0).Selected = scheduleTrigger.Sunday;
            _daysOfWeek.ElementAt(1).Selected = scheduleTrigger.Monday;
            _daysOfWeek.ElementAt(2).Selected = scheduleTrigger.Tuesday;
            _daysOfWeek.ElementAt(3).Selected = scheduleTrigger.Wednesday;
            _daysOfWeek.ElementAt(4).Selected = scheduleTrigger.Thursday;
            _daysOfWeek.ElementAt(5).Selected = scheduleTrigger.Friday;
            // The stored time is shown in the zone taken from the navigation context rather than
            // as stored.
            BeginHours = scheduleTrigger.ScheduleTime.ConvertToTimeZoneUser(navigationContextManager.UserTimeZone);
            // Value throws InvalidOperationException when the trigger has no id, so only saved
            // triggers can be loaded here.
            IdTrigger = scheduleTrigger.Id.Value;
            FrequencySelected = scheduleTrigger.ScheduleFrequencyId;
        }

        /// <summary>
        /// Liste des fréquences
        /// </summary>
        public List<SelectListItem> Frequencies { get; set; }

        /// <summary>
        /// Id de fréquence sélectionnée
        /// </summary>
        public long? FrequencySelected { get; set; }

        public List<SelectListItem> DaysOfWeek { get => _daysOfWeek; set => _daysOfWeek = value; }

        public string ScheduleTechnologyCategory { get; set; }

        public TimeSpan BeginHours { get; set; }

        public long? FrequencyImmediateId { get => _frequencyImmediateId; set => _frequencyImmediateId = value; }

        public long? FrequencyDailyId { get => _frequencyDailyId; set => _frequencyDailyId = value; }

        /// <summary>
        /// Depends only on ScheduleId, not on IdTrigger. Neither Load overload sets ScheduleId.
        /// </summary>
        public bool IsNew
        {
            get { return !this.ScheduleId.HasValue; }
        }

        /// <summary>
        /// Id du trigger
        /// </summary>
        public long? IdTrigger { get; set; }

        public long? ScheduleId { get ; set ; }
    }
}
