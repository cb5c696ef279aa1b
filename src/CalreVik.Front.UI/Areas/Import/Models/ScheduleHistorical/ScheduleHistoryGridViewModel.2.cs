/*
 * Builds one row of a schedule execution history grid from a ScheduleExecutionHistory record. Load
 * fills display strings for the start and end times through the DateTime data type conversion and
 * formats the run duration. It also builds the launching user's full name and copies the metadata
 * and association counters when they are present. The data type service is resolved in the
 * constructor, and the user and statistics services inside Load, all from the global container. A
 * null record leaves every property at its default.
 */
using System;
using Autofac;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
using CalreVik.BLL.Services.Connectivity.Statistics;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Consts;

namespace CalreVik.Front.UI.Areas.Import.Models.ScheduleHistorical
{
    public class ScheduleHistoryGridViewModel
    {
        private readonly IDataTypeService _dataTypeService;

        public ScheduleHistoryGridViewModel()
        {
            this._dataTypeService = DependencyLocator.Container.Resolve<IDataTypeService>();
        }

        #region MVC Properties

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

        #endregion

        #region MVC Mehtods
        public void Load(ScheduleExecutionHistory scheduleExecutionHistory)
        {
            var userService = DependencyLocator.Container.Resolve<IUserService>();
            var connectivityStatisticsService = DependencyLocator.Container.Resolve<IConnectivityStatisticsService>();
            
            // The services are resolved before this check, so even a null record needs them
            // registered. On null, Id stays 0, every string stays null and every counter stays 0.
            if (scheduleExecutionHistory == null)
            {
                return;
            }

            this.Id = scheduleExecutionHistory.Id.Value;

            var dateTimeDataType = _dataTypeService.GetByName("DateTime");
            var dataTypeConversionManager = new DataTypeConversionManager();

            // Each time is first written in the UTC storage format and then handed to the
            // conversion manager with the DateTime data type to get the display text. A missing
            // time passes null instead of a string.
            this.StartTime = dataTypeConversionManager.GetStringValue(dateTimeDataType, scheduleExecutionHistory.StartTime?.ToString(StorageFormattingConsts.StringStorageDateTimeUtc));
            this.EndTime = dataTypeConversionManager.GetStringValue(dateTimeDataType, scheduleExecutionHistory.EndTime?.ToString(StorageFormattingConsts.StringStorageDateTimeUtc));
            this.Status = scheduleExecutionHistory.ScheduleExecutionStatus.InternalName;
            this.StatusLabel = scheduleExecutionHistory.ScheduleExecutionStatus.GetLabel();
            
            if (scheduleExecutionHistory.StartTime != null && scheduleExecutionHistory.EndTime != null)
            {
                var finishDate = scheduleExecutionHistory.EndTime.Value;
                var executionDate = scheduleExecutionHistory.StartTime.Value;
                // Total minutes go back into a TimeSpan, so seconds are kept: a 90.5 minute run
                // shows as 01:30:30. The hh field holds only the hours part of the value, so a 25
                // hour run shows as 01:00:00. Duration stays null when either time is missing.
                var duration = (finishDate - executionDate).TotalMinutes;

                this.Duration = TimeSpan.FromMinutes(duration).ToString(@"hh\:mm\:ss");
            }

            var user = userService.GetById(scheduleExecutionHistory.UserId.GetValueOrThrow("Impossible to retrieve user with null ID"));
            // The name is the first name, one space, then the last name. An empty first name
            // therefore gives a leading space.
            this.UserName = user.FirstName + " " + user.LastName;

            // Only MetadataInAdd is tested. Once it has a value, every other counter is read with
            // .Value, so any of them being null throws InvalidOperationException. Without it, all
            // fourteen counters stay 0.
            if (scheduleExecutionHistory.MetadataInAdd != null)
            {

                this.MetadataAddCount = scheduleExecutionHistory.MetadataInAdd.Value;
                this.MetadataDeleteCount = scheduleExecutionHistory.MetadataInDelete.Value;
                this.MetadataUpdateCount = scheduleExecutionHistory.MetadataInUpdate.Value;
                this.MetadataWarningCount = scheduleExecutionHistory.MetadataInWarning.Value;
                this.MetadataErrorCount = scheduleExecutionHistory.MetadataInError.Value;
                this.MetadataTotalCount = scheduleExecutionHistory.MetadataInTotal.Value;
                this.GeneralErrorCount = scheduleExecutionHistory.GeneralError.Value;
                this.GeneralWarningCount = scheduleExecutionHistory.GeneralWarning.Value;

                this.AssociationsAddCount = scheduleExecutionHistory.AssociationInAdd.Value;
                this.AssociationsDeleteCount = scheduleExecutionHistory.AssociationInDelete.Value;
                this.AssociationsUpdateCount = scheduleExecutionHistory.AssociationInUpdate.Value;
                this.AssociationsWarningCount = scheduleExecutionHistory.AssociationInWarning.Value;
                this.AssociationsErrorCount = scheduleExecutionHistory.AssociationInError.Value;
                this.AssociationTotalCount = scheduleExecutionHistory.AssociationInTotal.Value;
            }
        }
        #endregion
    }
}
