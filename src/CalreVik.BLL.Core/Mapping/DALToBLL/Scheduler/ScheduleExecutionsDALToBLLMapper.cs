/*
 * Converts between ScheduleExecutionHistoriesRecord and ScheduleExecutionHistory, one run of a
 * schedule with its user, start and end times, status and counters. The counters come in two
 * groups, metadata and association, each split into error, warning, add, update, delete and total,
 * with general error and warning values besides. The mapper holds the execution status service and
 * the schedule service it receives and passes both to every entity Map builds; MapToInstance does
 * not set them. Every value except the key is copied directly in both directions, and both
 * directions list the fields in the same order.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Scheduler
{
    /// <summary>
    /// Maps ScheduleExecutionHistoriesRecord rows to ScheduleExecutionHistory entities and back.
    /// </summary>
    public class ScheduleExecutionsDALToBLLMapper : BaseMapper<ScheduleExecutionHistoriesRecord, ScheduleExecutionHistory>
    {
        /// <summary>
        /// Both services are only forwarded to ScheduleExecutionHistory constructors in Map; the
        /// mapper calls nothing on them.
        /// </summary>
        private readonly IScheduleExecutionStatusService _scheduleExecutionStatusService;
        private readonly IScheduleService _scheduleService;

        /// <summary>
        /// Stored as given, with no null checks.
        /// </summary>
        public ScheduleExecutionsDALToBLLMapper(IScheduleExecutionStatusService scheduleExecutionStatusService, IScheduleService scheduleService)
        {
            _scheduleExecutionStatusService = scheduleExecutionStatusService;
            _scheduleService = scheduleService;
        }

        public override ScheduleExecutionHistory Map(ScheduleExecutionHistoriesRecord source)
        {
            // The services go in at construction, before MapToInstance copies any field onto the
            // entity.
            var target = new ScheduleExecutionHistory(_scheduleExecutionStatusService, _scheduleService);
            MapToInstance(source, target);
            return target;
        }

        public override ScheduleExecutionHistoriesRecord ReverseMap(ScheduleExecutionHistory source)
        {
            var target = new ScheduleExecutionHistoriesRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(ScheduleExecutionHistoriesRecord source, ScheduleExecutionHistory target)
        {
            target.Id = source.ScheduleExecutionHistoryId;
            target.UserId = source.UserId;
            target.ScheduleId = source.ScheduleId;
            target.StartTime = source.StartTime;
            target.EndTime = source.EndTime;
            // ScheduleExecutionStatusId and FinalStatus are mapped as separate values; this mapper
            // neither derives one from the other nor compares them.
            target.ScheduleExecutionStatusId = source.ScheduleExecutionStatusId;
            target.FinalStatus = source.FinalStatus;
            target.ConnectivityFollowUpProcessingId = source.ConnectivityFollowUpProcessingId;
            target.MetadataInError = source.MetadataInError;
            target.MetadataInWarning = source.MetadataInWarning;
            target.MetadataInAdd = source.MetadataInAdd;
            target.MetadataInUpdate = source.MetadataInUpdate;
            target.MetadataInDelete = source.MetadataInDelete;
            // Totals are copied as stored, not recomputed from the add, update and delete counts.
            // A record with MetadataInAdd 2, MetadataInUpdate 3 and MetadataInTotal 10 therefore
            // maps to an entity whose total is 10.
            target.MetadataInTotal = source.MetadataInTotal;
            target.AssociationInError = source.AssociationInError;
            target.AssociationInWarning = source.AssociationInWarning;
            target.AssociationInAdd = source.AssociationInAdd;
            target.AssociationInUpdate = source.AssociationInUpdate;
            target.AssociationInDelete = source.AssociationInDelete;
            target.AssociationInTotal = source.AssociationInTotal;
            target.GeneralError = source.GeneralError;
            target.GeneralWarning = source.GeneralWarning;
        }

        public override void ReverseMapToInstance(ScheduleExecutionHistory source, ScheduleExecutionHistoriesRecord target)
        {
            if (source.Id.HasValue)
            {
                // Only an existing history sets the key; a new one leaves the record's default key
                // in place.
                target.ScheduleExecutionHistoryId = source.Id.Value;
            }

            target.UserId = source.UserId;
            target.ScheduleId = source.ScheduleId;
            target.StartTime = source.StartTime;
            target.EndTime = source.EndTime;
            target.ScheduleExecutionStatusId = source.ScheduleExecutionStatusId;
            target.FinalStatus = source.FinalStatus;
            // Keep this list in step with MapToInstance, because a field added to one direction
            // but not the other is lost on a round trip from record to entity and back.
            target.ConnectivityFollowUpProcessingId = source.ConnectivityFollowUpProcessingId;
            target.MetadataInError = source.MetadataInError;
            target.MetadataInWarning = source.MetadataInWarning;
            target.MetadataInAdd = source.MetadataInAdd;
            target.MetadataInUpdate = source.MetadataInUpdate;
            target.MetadataInDelete = source.MetadataInDelete;
            target.MetadataInTotal = source.MetadataInTotal;
            target.AssociationInError = source.AssociationInError;
            target.AssociationInWarning = source.AssociationInWarning;
            target.AssociationInAdd = source.AssociationInAdd;
            target.AssociationInUpdate = source.AssociationInUpdate;
            target.AssociationInDelete = source.AssociationInDelete;
            target.AssociationInTotal = source.AssociationInTotal;
            target.GeneralError = source.GeneralError;
            target.GeneralWarning = source.GeneralWarning;
        }
    }
}
