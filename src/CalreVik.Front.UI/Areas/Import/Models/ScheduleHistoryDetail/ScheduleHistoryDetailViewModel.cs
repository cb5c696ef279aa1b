/*
 * Holds the header of the execution detail page: schedule parameters from the base class plus the
 * execution id, technology key, CSV flags, duration, start date and the user who ran it. Load
 * copies these from the execution and schedule records and replaces ScheduleBaseInfos with the
 * instance passed in.
 */
using System;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.Framework.Consts;
using CalreVik.Framework.Extensions;
using CalreVik.Front.UI.Areas.Common.Models.Schedule;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.Import.Models.ScheduleHistoryDetail
{
    public class ScheduleHistoryDetailViewModel : ScheduleParametersViewModel
    {
        private readonly IDataTypeService _dataTypeService;
        private readonly IUserService _userService;
        
        public ScheduleBaseInfosViewModel ScheduleBaseInfos { get; set; }
        public DateTime? ExecutionStartDate { get; set; }
        public string ExecutionUserName { get; set; }
        public string ExecutionDuration { get; set; }
        public long? ScheduleExecutionId { get; set; }
        public bool ManualImportCsv { get; set; }
        public string ScheduleTechnologyKey { get; set; }
        public long LanguageId { get; set; }
        public bool ImportCsv { get; set; }
        
        public ScheduleHistoryDetailViewModel(IDataTypeService dataTypeService,
            IUserService userService,
            IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
        {
            // This ScheduleBaseInfos only serves until Load swaps in the caller's object.
            ScheduleBaseInfos = new ScheduleBaseInfosViewModel();
            _dataTypeService = dataTypeService;
            _userService = userService;
        }

        public void Load(ScheduleExecutionHistory scheduleExecution, CalreVik.BLL.Core.Entities.Scheduler.Schedule schedule, bool manualImportCsv,
            ScheduleBaseInfosViewModel scheduleBaseInfos)
        {
            ManualImportCsv = manualImportCsv;
            ScheduleExecutionId = scheduleExecution.Id;
            ScheduleTechnologyKey = schedule.ScheduleTechnology.InternalName;
            ScheduleBaseInfos = scheduleBaseInfos;
            // ImportCsv depends on the technology category being "Csv", while ManualImportCsv is
            // whatever the caller passes.
            ImportCsv = schedule.ScheduleTechnology.CategoryInternalName == "Csv";
            // Duration is computed as in the history grid; for example, exactly 45 minutes gives
            // "00:45:00". It stays null when either time is missing.
            if (scheduleExecution.StartTime != null && scheduleExecution.EndTime != null)
            {
                double totalMinutes = scheduleExecution.EndTime.Value
                    .Subtract(scheduleExecution.StartTime.Value).TotalMinutes;

                ExecutionDuration = TimeSpan.FromMinutes(totalMinutes).ToString(@"hh\:mm\:ss");
            }

            var dataType = _dataTypeService.GetByName("DateTime");

            var dataTypeConversionManager = new DataTypeConversionManager();

            var user = _userService.GetById(scheduleExecution.UserId.GetValueOrThrow("Impossible to retrieve user with null ID"));
            ExecutionUserName = user.FirstName + " " + user.LastName;
            // The start time is written in the storage UTC format and converted for display with
            // the DateTime data type. It is then read back with DateTime.Parse under the current
            // culture, so ExecutionStartDate holds whatever that conversion produced.
            ExecutionStartDate = DateTime.Parse(dataTypeConversionManager.GetStringValue(dataType,
                scheduleExecution.StartTime != null
                    ? scheduleExecution.StartTime.Value.ToString(StorageFormattingConsts.StringStorageDateTimeUtc)
                    : null));
            
        }
    }
}
