/*
 * Builds one row of a schedule grid from a schedule, its trigger, its latest execution history and
 * its settings. The parameterless constructor pulls three scheduler services from the global
 * container, so a row is created without arguments and then filled by a single Load call. Load
 * copies the schedule fields and turns the trigger's weekday flags into a seven-item day list
 * ordered from Sunday. It converts the last run end time and the trigger time to the user's time
 * zone, asks the services for the immediate flag, the agent name and the frequency label, and
 * copies each setting into Parameter, masking protected strings.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
using CalreVik.Contracts.Constants.Scheduler;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.BLL.Core.Services.Scheduler;
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using Microsoft.AspNetCore.Mvc.Rendering;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.UI.Areas.Common.Models.Settings;

namespace CalreVik.Front.UI.Areas.Import.Models.ScheduleByTechnologies
{
    public class ScheduleGridViewModel
    {
        private readonly IScheduleFrequencyService _scheduleFrequencyService;
        private readonly IScheduleService _scheduleService;
        private readonly IScheduleAgentService _scheduleAgentService;

        public ScheduleGridViewModel()
        {
            // The container must be set up, with these three services registered, before any
            // instance is built, because they are resolved here rather than passed in.
            this._scheduleFrequencyService = DependencyLocator.Container.Resolve<IScheduleFrequencyService>();
            this._scheduleService = DependencyLocator.Container.Resolve<IScheduleService>();
            this._scheduleAgentService = DependencyLocator.Container.Resolve<IScheduleAgentService>();
            this.Parameter = new SettingsListModel();
            // Starts empty. LoadDayOfTheWeek appends to it, and the fixed indexes in
            // LoadScheduleTrigger assume the seven day items are the first ones in the list.
            DaysOfWeek = new List<SelectListItem>();
        }

        #region MVC Properties

        public long Id { get; set; }

        public string ScheduleFrequency { get; set; }

        public List<SelectListItem> DaysOfWeek { get; set; }
        
        public SettingsListModel Parameter { get; set; }

        public bool IsImmediate { get; set; }

        public string Alias { get; set; }

        public string Description { get; set; }

        public string LastDateRun { get; set; }
        
        public bool Activated { get; set; }

        public string Status { get; set; }

        public string StatusLabel { get; set; }

        public string BeginHours { get; set; }

        public string LastUserRun { get; set; }

        [Required]
        public int Priority { get; set; }

        public string LabelAgent { get; set; }
        #endregion

        #region MVC Methods  
        /// <summary>
        /// The schedule id and the agent id are read with .Value, so a schedule with either one
        /// null throws InvalidOperationException. scheduleTrigger and scheduleSettings must be
        /// non-null. scheduleExecutionHistory may be null, which leaves LastDateRun, Status and
        /// StatusLabel null.
        /// </summary>
        public void Load(Schedule schedule, ScheduleTrigger scheduleTrigger, ScheduleExecutionHistory scheduleExecutionHistory, IList<ScheduleSetting> scheduleSettings)
        {
            this.Id = schedule.Id.Value;
            Alias = schedule.Alias;
            Description = schedule.Description;
            LoadScheduleTrigger(scheduleTrigger);
            // The "g" format gives the current culture's short date plus short time pattern.
            this.LastDateRun = DataTypeConversionManager.ConvertToTimeZoneUser(scheduleExecutionHistory?.EndTime)?.ToString("g");
            this.BeginHours = DataTypeConversionManager.ConvertToTimeZoneUser(scheduleTrigger.ScheduleTime).ToString();
            this.Status = scheduleExecutionHistory?.ScheduleExecutionStatus.InternalName;
            this.StatusLabel = scheduleExecutionHistory?.ScheduleExecutionStatus.GetLabel();
            this.Activated = !schedule.IsPaused;
            this.Priority = schedule.Priority;
            this.IsImmediate = _scheduleService.ScheduleIsImmediate( schedule.Id.Value );
            this.LabelAgent = this._scheduleAgentService.GetById( schedule.ScheduleAgentId.Value, true, false )?.InternalName;

            foreach (ScheduleSetting scheduleSetting in scheduleSettings)
            {
                SettingItemModel schedulerSetting = new SettingItemModel();
                schedulerSetting.Load(scheduleSetting);
                // Settings whose data type is ProtectedString are masked after Load, so the stored
                // text does not reach the view. The pattern matches the whole value, and each
                // match becomes an asterisk.
                if(scheduleSetting.SettingDefinition.DataType.InternalName == "ProtectedString")
                {
                    schedulerSetting.StringValue = System.Text.RegularExpressions.Regex.Replace(schedulerSetting.StringValue, "(.*)*", "*");
                }
                this.Parameter.Settings.Add(schedulerSetting);
            }
        }

        private void LoadScheduleTrigger(ScheduleTrigger scheduleTrigger)
        {
            // LoadDayOfTheWeek builds items whose index equals the .NET day number, 0 for Sunday
            // through 6 for Saturday. That is why Saturday maps to index 6 and Sunday to index 0
            // below.
            LoadDayOfTheWeek();
            DaysOfWeek.ElementAt(6).Selected = scheduleTrigger.Saturday;
            DaysOfWeek.ElementAt(0).Selected = scheduleTrigger.Sunday;
            DaysOfWeek.ElementAt(1).Selected = scheduleTrigger.Monday;
            DaysOfWeek.ElementAt(2).Selected = scheduleTrigger.Tuesday;
            DaysOfWeek.ElementAt(3).Selected = scheduleTrigger.Wednesday;
            DaysOfWeek.ElementAt(4).Selected = scheduleTrigger.Thursday;
            DaysOfWeek.ElementAt(5).Selected = scheduleTrigger.Friday;

            // The trigger holds only the frequency id, so the display label costs one more service
            // lookup per row.
            var scheduleFrequency = _scheduleFrequencyService.GetById(scheduleTrigger.ScheduleFrequencyId);
            this.ScheduleFrequency = scheduleFrequency.GetLabel();
        }

        private void LoadDayOfTheWeek()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // DayNames is ordered Sunday first, so item i gets Value i. Under an English culture,
            // item 0 has the text Sunday and the value "0".
            for (int i = 0; i <= 6; i++)
            {
                DaysOfWeek.Add(new SelectListItem { Value = i.ToString(), Text = culture.DateTimeFormat.DayNames[i] });
            }
            // Sorting the single-digit strings "0" to "6" keeps the same order. The sorted copy is
            // a new list that replaces the property's list.
            DaysOfWeek = DaysOfWeek.OrderBy(e => e.Value).ToList();
        }
        #endregion
    }
}
