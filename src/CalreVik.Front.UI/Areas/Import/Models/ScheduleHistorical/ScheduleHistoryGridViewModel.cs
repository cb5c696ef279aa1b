/*
 * Builds one row of the schedule execution history grid from a ScheduleExecutionHistory record.
 * The constructor resolves the data type service from the static DependencyLocator container. Load
 * resolves the user service on each call, then copies the record's id, status, user name and
 * counters and turns its timestamps into display strings. Load must be called after construction,
 * and a null record leaves every property at its default.
 */
using System;
using Autofac;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Services.Connectivity.Statistics;
using CalreVik.Framework.Consts;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;
using Quartz;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.UI.Areas.Import.Models.ScheduleHistorical
{
    public class ScheduleHistoryGridViewModel
    {
        /// <summary>
        /// Resolved once per instance in the constructor; Load uses it to fetch the "DateTime" data
        /// type that drives the timestamp conversion.
        /// </summary>
        private readonly IDataTypeService _dataTypeService;
        
        public long Id { get; set; }

        public string EndTime { get; set; }
        public string StartTime { get; set; }
        public string UserName { get; set; }
        public string Duration { get; set; }
        
        public string Status { get; set; }
        public string StatusLabel { get; set; }

        public long AssociationsAddCount { get; set; }
        public long AssociationsWarningCount { get; set; }
        public long AssociationsErrorCount { get; set; }
        
        public long MetadataWarningCount { get; set; }
        public long MetadataErrorCount { get; set; }

        public long AssociationsDeleteCount { get; set; }
        public long AssociationsUpdateCount { get; set; }
        
        public long MetadataAddCount { get; set; }
        public long MetadataDeleteCount { get; set; }
        public long MetadataUpdateCount { get; set; }

        public long GeneralWarningCount { get; set; }
        public long GeneralErrorCount { get; set; }

        public long MetadataTotalCount { get; set; }
        public long AssociationTotalCount { get; set; }

        public ScheduleHistoryGridViewModel()
        {
            _dataTypeService = DependencyLocator.Container.Resolve<IDataTypeService>();
        }
        
        public void Load(ScheduleExecutionHistory scheduleExecutionHistory)
        {
            var userService = DependencyLocator.Container.Resolve<IUserService>();
            var connectivityStatisticsService = DependencyLocator.Container.Resolve<IConnectivityStatisticsService>();

            if (scheduleExecutionHistory == null)
            {
                return;
            }
            
            // Id is read with .Value, so any record passed here is expected to carry an id.
            Id = scheduleExecutionHistory.Id.Value;

            var dataType = _dataTypeService.GetByName("DateTime");
            var dataTypeConversionManager = new DataTypeConversionManager();

            // Each timestamp is first written in the storage UTC format and then passed, with the
            // DateTime data type, to GetStringValue to get the text shown in the grid; a missing
            // time is passed as null instead.
            StartTime = dataTypeConversionManager.GetStringValue(dataType,
                scheduleExecutionHistory.StartTime != null
                    ? scheduleExecutionHistory.StartTime.Value.ToString(StorageFormattingConsts.StringStorageDateTimeUtc)
                    : null);

            EndTime = dataTypeConversionManager.GetStringValue(dataType,
                scheduleExecutionHistory.EndTime != null
                    ? scheduleExecutionHistory.EndTime.Value.ToString(StorageFormattingConsts.StringStorageDateTimeUtc)
                    : null);

            Status = scheduleExecutionHistory.ScheduleExecutionStatus.InternalName;
            StatusLabel = scheduleExecutionHistory.ScheduleExecutionStatus.GetLabel();
            
            // Duration stays null unless both ends are known. For example, a run from 10:00:00 to
            // 11:30:30 gives 90.5 minutes, which TimeSpan.FromMinutes turns back into a span shown
            // as 01:30:30.
            if (scheduleExecutionHistory.StartTime != null && scheduleExecutionHistory.EndTime != null)
            {
                double totalMinutes = scheduleExecutionHistory.EndTime.Value
                    .Subtract(scheduleExecutionHistory.StartTime.Value).TotalMinutes;

                Duration = TimeSpan.FromMinutes(totalMinutes).ToString(@"hh\:mm\:ss");
            }
            
            // UserName joins first and last name with one space; the user id is unwrapped through
            // GetValueOrThrow before the lookup.
            var user = userService.GetById(scheduleExecutionHistory.UserId.GetValueOrThrow("Impossible to retrieve user with null ID"));
            UserName = user.FirstName + " " + user.LastName;
            
            // MetadataInAdd alone decides whether any counter is copied. When it is null, all
            // fourteen counters keep 0; otherwise each is read with .Value and so must then be
            // set.
            if (scheduleExecutionHistory.MetadataInAdd != null)
            {
                MetadataAddCount = scheduleExecutionHistory.MetadataInAdd.Value;
                MetadataDeleteCount = scheduleExecutionHistory.MetadataInDelete.Value;
                MetadataUpdateCount = scheduleExecutionHistory.MetadataInUpdate.Value;
                MetadataWarningCount = scheduleExecutionHistory.MetadataInWarning.Value;
                MetadataErrorCount = scheduleExecutionHistory.MetadataInError.Value;
                MetadataTotalCount = scheduleExecutionHistory.MetadataInTotal.Value;
                GeneralErrorCount = scheduleExecutionHistory.GeneralError.Value;
                GeneralWarningCount = scheduleExecutionHistory.GeneralWarning.Value;
                AssociationsAddCount = scheduleExecutionHistory.AssociationInAdd.Value;
                AssociationsDeleteCount = scheduleExecutionHistory.AssociationInDelete.Value;
                AssociationsUpdateCount = scheduleExecutionHistory.AssociationInUpdate.Value;
                AssociationsWarningCount = scheduleExecutionHistory.AssociationInWarning.Value;
                AssociationsErrorCount = scheduleExecutionHistory.AssociationInError.Value;
                AssociationTotalCount = scheduleExecutionHistory.AssociationInTotal.Value;
            }
        }
    }
}
