/*
 * Loads everything a schedule execution detail page shows for one execution id. Load reads the
 * execution history and then the schedule it belongs to. From these it fills the technology key,
 * the base information, the settings list, the import language, the CSV flag, the run duration,
 * the launching user's name and the start date in the user's time zone. The four services are
 * resolved from the global container when the object is built, and all data arrives through that
 * single Load call.
 */
using Autofac;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
using CalreVik.Front.UI.Areas.Common.Models.Schedule;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;
using System;
using System.Linq;
using CalreVik.Framework.Consts;

namespace CalreVik.Front.UI.Areas.Import.Models.ScheduleHistoryDetail
{
    public class ScheduleHistoryDetailViewModel : CalreVikViewModelBase
    {
        private readonly IDataTypeService _dataTypeService;
        private readonly IScheduleExecutionService _scheduleExecutionService;
        private readonly IUserService _userService;
        private readonly IScheduleService _scheduleService;

        public ScheduleHistoryDetailViewModel()
        {
            // This empty instance only keeps the property non-null before Load runs; Load replaces
            // it.
            ScheduleBaseInfos = new ScheduleBaseInfosViewModel();
            
            this._dataTypeService = DependencyLocator.Container.Resolve<IDataTypeService>();
            this._scheduleExecutionService = DependencyLocator.Container.Resolve<IScheduleExecutionService>();
            this._userService = DependencyLocator.Container.Resolve<IUserService>();
            this._scheduleService = DependencyLocator.Container.Resolve<IScheduleService>();
        }

        #region MVC Properties

        public ScheduleBaseInfosViewModel ScheduleBaseInfos { get; set; }

        public ScheduleSettingsListModel ScheduleParameters { get; set; }

        public DateTime? ExecutionStartDate { get; set; }

        public string ExecutionUserName { get; set; }

        public string ExecutionDuration { get; set; }

        public long? ScheduleExecutionId { get; set; }

        public bool ManualImportCsv { get; set; }

        public string ScheduleTechnologyKey { get; set; }

        public long LanguageId { get; set; }

        public bool ImportCsv { get; set; }
        #endregion

        #region MVC Methods

        public void Load(long scheduleExecutionId, bool manualImportCsv, long defaultLanguageId)
        {
            this.ManualImportCsv = manualImportCsv;
            this.ScheduleExecutionId = scheduleExecutionId;

            var scheduleExecutionHistory = this._scheduleExecutionService.GetById(scheduleExecutionId);
            // Every lookup below depends on this schedule id.
            var scheduleId = scheduleExecutionHistory.ScheduleId.GetValueOrThrow("schedule id was null");

            //get technoloy Name
            var schedule = this._scheduleService.GetById(scheduleId);
            this.ScheduleTechnologyKey = schedule.ScheduleTechnology.InternalName;

            this.ScheduleBaseInfos = new ScheduleBaseInfosViewModel();
            this.ScheduleBaseInfos.Load(scheduleId);

            this.ScheduleParameters = new ScheduleSettingsListModel();
            // The settings must be loaded before the language lookup below, which searches them by
            // name.
            this.ScheduleParameters.Load(scheduleId, schedule.ScheduleTechnology);

            //Get importLanguageId
            var languageSetting = ScheduleParameters.Settings.FirstOrDefault(s => s.SettingName == "Language");
            // A schedule with no Language setting, or one whose IntegerValue is null, falls back
            // to defaultLanguageId. For example, no setting and a default of 1 give LanguageId 1.
            LanguageId = languageSetting?.IntegerValue ?? defaultLanguageId;

            // The comparison is exact and case-sensitive, so only the category internal name "Csv"
            // sets ImportCsv.
            ImportCsv = schedule.ScheduleTechnology.CategoryInternalName == "Csv";

            #region Compute execution duration

            if (scheduleExecutionHistory.StartTime != null && scheduleExecutionHistory.EndTime != null)
            {
                var finishDate = scheduleExecutionHistory.EndTime.Value;
                var executionDate = scheduleExecutionHistory.StartTime.Value;
                var duration = (finishDate - executionDate).TotalMinutes;

                // Minutes go back into a TimeSpan shown as hh:mm:ss, so 90.5 minutes shows as
                // 01:30:30. ExecutionDuration stays null if either time is missing.
                this.ExecutionDuration = TimeSpan.FromMinutes(duration).ToString(@"hh\:mm\:ss");
            }

            #endregion

            #region Set ExecutionStartDate

            var dateTimeDataType = this._dataTypeService.GetByName("DateTime");
            var dataTypeConversionManager = new DataTypeConversionManager();

            //get user full name
            var user = _userService.GetById(scheduleExecutionHistory.UserId.GetValueOrThrow("Impossible to retrieve user with null ID"));
            this.ExecutionUserName = user.FirstName + " " + user.LastName;

            // display date format with user time zone
            this.ExecutionStartDate = DateTime.Parse(dataTypeConversionManager.GetStringValue(dateTimeDataType, scheduleExecutionHistory.StartTime?.ToString(StorageFormattingConsts.StringStorageDateTimeUtc)));

            #endregion
        }
        #endregion
    }
}
