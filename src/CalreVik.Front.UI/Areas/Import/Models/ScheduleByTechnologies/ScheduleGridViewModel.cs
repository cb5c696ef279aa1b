using Autofac;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.Front.BLL.Schedule.Settings;
using CalreVik.Front.UI.Areas.Common.Models.Settings;
using SettingItemModel = CalreVik.Front.BLL.Schedule.Settings.SettingItemModel;
using CalreVik.Framework.DependencyInjection;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace CalreVik.Front.UI.Areas.Import.Models.ScheduleByTechnologies
{
    /// <summary>
    /// One row of the schedule grid for a technology. Load is meant to run once per instance,
    /// because the days of the week and the settings are appended, not replaced.
    /// </summary>
    public class ScheduleGridViewModel
    {
        /// <summary>
        /// How to schedule the plan
        /// </summary>
        private IScheduleFrequencyService _scheduleFrequencyService;
        /// <summary>
        /// Donne les information sur une planification
        /// </summary>
        private IScheduleService _scheduleService;
        /// <summary>
        /// Donne les information sur une connexion d'une planification
        /// </summary>
        private IScheduleConnectorService _scheduleConnectionService;

        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public ScheduleGridViewModel(IHttpContextAccessor httpContextAccessor)
        {
            // Parameter is created before DefaultConstructor, and Load later adds each setting to
            // Parameter.Settings.
            Parameter = new SettingsListModel(httpContextAccessor);
            DefaultConstructor();
        }
        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public ScheduleGridViewModel()
        {
            Parameter = new SettingsListModel();
            DefaultConstructor();
        }
        private void DefaultConstructor()
        {
            // Services come from the global container rather than the constructor, so both
            // constructors get them. The container must be built before any instance is created.
            _scheduleFrequencyService = DependencyLocator.Container.Resolve<IScheduleFrequencyService>();
            _scheduleService = DependencyLocator.Container.Resolve<IScheduleService>();
            _scheduleConnectionService = DependencyLocator.Container.Resolve<IScheduleConnectorService>();
            DaysOfWeek = new List<SelectListItem>();
        }
        /// <summary>
        /// Id Du schedule
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// La fréquency en chaine de caractère, ex: one time only, jours
        /// </summary>
        public string ScheduleFrequency { get; set; }

        /// <summary>
        /// Liste des jours de la semaine
        /// </summary>
        public List<SelectListItem> DaysOfWeek { get; set; }

        /// <summary>
        /// La configuration sont les settings rattaché au schedule
        /// </summary>
        public SettingsListModel Parameter { get; set; }


        /// <summary>
        /// Donne l'information si le schedule est immédiat
        /// </summary>
        public bool IsImmediate { get; set; }

        /// <summary>
        /// Alias du schedule
        /// </summary>
        public string Alias { get; set; }
        /// <summary>
        /// Description du schedule
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Date de la dernière exécution
        /// </summary>
        public string LastDateRun { get; set; }

        /// <summary>
        /// Schedule activé
        /// </summary>
        public bool Activated { get; set; }

        public string Status { get; set; }

        public string StatusLabel { get; set; }

        /// <summary>
        /// Heures de début formater en tenant compte de la zone horaire de l'utilisateur localisé
        /// </summary>
        public string BeginHours { get; set; }

        public string LastUserRun { get; set; }

        /// <summary>
        /// Level of priority of the job execution.
        /// </summary>
        [Required]
        public int Priority { get; set; }

        public string LabelConnection { get; set; }

        /// <summary>
        /// Load
        /// </summary>
        public void Load(CalreVik.BLL.Core.Entities.Scheduler.Schedule schedule, ScheduleTrigger scheduleTrigger, ScheduleExecutionHistory scheduleExecutionHistory, IList<ScheduleSetting> scheduleSettings)
        {
            // Id.Value throws for a schedule without an Id, so only persisted schedules can be
            // loaded.
            Id = schedule.Id.Value;

            Alias = schedule.Alias;
            Description = schedule.Description;
            LoadScheduleTrigger(scheduleTrigger);

            // With no execution history this stays null. Otherwise "g" gives the short date and
            // short time of the current culture in the user's time zone.
            LastDateRun = DataTypeConversionManager.ConvertToTimeZoneUser(scheduleExecutionHistory?.EndTime)?.ToString("g");

            BeginHours = DataTypeConversionManager.ConvertToTimeZoneUser(scheduleTrigger.ScheduleTime).ToString();

            // No history leaves both Status and StatusLabel null.
            var executionStatus = scheduleExecutionHistory?.ScheduleExecutionStatus;
            Status = executionStatus?.InternalName;
            StatusLabel = executionStatus?.GetLabel();
            // The grid shows "activated" as the inverse of the paused flag.
            Activated = !schedule.IsPaused;
            Priority = schedule.Priority;
            // This makes one service call per row.
            IsImmediate = _scheduleService.ScheduleIsImmediate(schedule.Id.Value);
            // The connector is looked up only when one is set. An unknown id leaves
            // LabelConnection null.
            if (schedule.ScheduleConnectorId != null)
            {
                LabelConnection = _scheduleConnectionService.GetById(schedule.ScheduleConnectorId.Value)
                    ?.Name;
            }

            foreach (var setting in scheduleSettings)
            {
                var settingItem = new SettingItemModel();
                settingItem.Load(setting);

                // Si le type de de param est un mot de passe, reset la value avec des asterix
                if (setting.SettingDefinition.DataType.InternalName == "ProtectedString")
                {
                    // Protected values are masked before they reach the view. The asterisks do not
                    // track the value's length, for example "abc" becomes "**". Regex.Replace
                    // throws if StringValue is null.
                    settingItem.StringValue = Regex.Replace(settingItem.StringValue, @"(.*)*", "*");
                }

                Parameter.Settings.Add(settingItem);
            }
        }

        /// <summary>
        /// Load parametre du schedule
        /// </summary>
        private void LoadScheduleTrigger(ScheduleTrigger scheduleTrigger)
        {
            // Days must be loaded before the Selected flags are set by index.
            LoadDayOfTheWeek();

            // Index equals the DayOfWeek value: Sunday is 0 and Saturday is 6. The order of these
            // assignments does not matter.
            DaysOfWeek.ElementAt(6).Selected = scheduleTrigger.Saturday;
            DaysOfWeek.ElementAt(0).Selected = scheduleTrigger.Sunday;
            DaysOfWeek.ElementAt(1).Selected = scheduleTrigger.Monday;
            DaysOfWeek.ElementAt(2).Selected = scheduleTrigger.Tuesday;
            DaysOfWeek.ElementAt(3).Selected = scheduleTrigger.Wednesday;
            DaysOfWeek.ElementAt(4).Selected = scheduleTrigger.Thursday;
            DaysOfWeek.ElementAt(5).Selected = scheduleTrigger.Friday;
            // The result is used without a null check, so the trigger's frequency must exist.
            var scheduleFrequencyResult = _scheduleFrequencyService.GetById(scheduleTrigger.ScheduleFrequencyId, false, false);
            ScheduleFrequency = scheduleFrequencyResult.GetLabel();
        }

        private void LoadDayOfTheWeek()
        {
            // Day names follow CurrentCulture, not CurrentUICulture.
            var cultureInfo = CultureInfo.CurrentCulture;

            // DayNames always has seven entries starting with Sunday, whatever the culture.
            for (int i = 0; i <= 6; i++)
            {
                DaysOfWeek.Add(new SelectListItem { Value = i.ToString(), Text = cultureInfo.DateTimeFormat.DayNames[i] });
            }
            // Values are the single digits "0" to "6", so string order equals numeric order and
            // the insertion order is kept. The property is replaced with a new list.
            DaysOfWeek = DaysOfWeek.OrderBy(e => e.Value).ToList();
        }
    }


}
