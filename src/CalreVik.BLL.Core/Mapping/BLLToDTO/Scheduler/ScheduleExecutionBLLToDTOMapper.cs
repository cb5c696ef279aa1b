/*
 * Converts schedule execution history records to and from ScheduleExecutionDTO. It copies ids,
 * start and end times, status values and a set of per-run counters. The counters come in two
 * groups, metadata and association, each with error, warning, add, update, delete and total
 * values, plus general error and warning fields. Map and ReverseMap create a fresh target and
 * delegate to the ...ToInstance methods, so each direction has one field list. The two injected
 * services serve only as constructor arguments for entities built in ReverseMap.
 */
using CalreVik.Framework.Mapping;
using NLog;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.Contracts.DTO.Scheduler;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Scheduler
{
    public class ScheduleExecutionBLLToDTOMapper : BaseMapper<ScheduleExecutionHistory, ScheduleExecutionDTO>
    {
        private readonly IScheduleExecutionStatusService _scheduleExecutionStatusService;
        private readonly IScheduleService _scheduleService;

        /// <summary>
        /// A static NLog logger obtained once per class and shared by every instance.
        /// GetCurrentClassLogger names it after this mapper type.
        /// </summary>
        private static readonly ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        public ScheduleExecutionBLLToDTOMapper(IScheduleExecutionStatusService scheduleExecutionStatusService, IScheduleService scheduleService)
        {
            _scheduleExecutionStatusService = scheduleExecutionStatusService;
            _scheduleService = scheduleService;
        }

        public override ScheduleExecutionDTO Map(ScheduleExecutionHistory source)
        {
            ScheduleExecutionDTO target = new ScheduleExecutionDTO();
            MapToInstance(source, target);
            return target;
        }

        public override ScheduleExecutionHistory ReverseMap(ScheduleExecutionDTO source)
        {
            // The entity requires both services at construction, so it is built first and then
            // overwritten with every DTO field.
            ScheduleExecutionHistory target = new ScheduleExecutionHistory(_scheduleExecutionStatusService, _scheduleService);
            ReverseMapToInstance(source, target);
            return target;
        }

        /// <summary>
        /// Totals are copied as stored. Nothing here recomputes MetadataInTotal or
        /// AssociationInTotal from the other counters, so the DTO's totals are whatever the entity
        /// holds, not sums of its other counters.
        /// </summary>
        public override void MapToInstance(ScheduleExecutionHistory source, ScheduleExecutionDTO target)
        {
            target.Id = source.Id;
            target.UserId = source.UserId;
            target.ScheduleId = source.ScheduleId;
            target.StartTime = source.StartTime;
            target.EndTime = source.EndTime;
            target.ScheduleExecutionStatusId = source.ScheduleExecutionStatusId;
            // FinalStatus travels separately from ScheduleExecutionStatusId; both are copied as
            // they are, and neither is derived from the other here.
            target.FinalStatus = source.FinalStatus;
            target.ConnectivityFollowUpProcessingId = source.ConnectivityFollowUpProcessingId;
            target.MetadataInError = source.MetadataInError;
            target.MetadataInWarning = source.MetadataInWarning;
            target.MetadataInAdd = source.MetadataInAdd;
            target.MetadataInUpdate = source.MetadataInUpdate;
            target.MetadataInTotal = source.MetadataInTotal;
            target.AssociationInError = source.AssociationInError;
            target.AssociationInWarning = source.AssociationInWarning;
            target.AssociationInAdd = source.AssociationInAdd;
            target.AssociationInUpdate = source.AssociationInUpdate;
            target.AssociationInTotal = source.AssociationInTotal;
            target.AssociationInDelete = source.AssociationInDelete;
            target.MetadataInDelete = source.MetadataInDelete;
            target.GeneralError = source.GeneralError;
            target.GeneralWarning = source.GeneralWarning;
        }

        /// <summary>
        /// Mirrors MapToInstance over the same twenty-two properties and overwrites only these on
        /// an existing entity. A field added to both types must be listed in both methods to make a
        /// round trip.
        /// </summary>
        public override void ReverseMapToInstance(ScheduleExecutionDTO source, ScheduleExecutionHistory target)
        {
            target.Id = source.Id;
            target.UserId = source.UserId;
            target.ScheduleId = source.ScheduleId;
            target.StartTime = source.StartTime;
            target.EndTime = source.EndTime;
            target.ScheduleExecutionStatusId = source.ScheduleExecutionStatusId;
            target.FinalStatus = source.FinalStatus;
            target.ConnectivityFollowUpProcessingId = source.ConnectivityFollowUpProcessingId;
            target.MetadataInError = source.MetadataInError;
            target.MetadataInWarning = source.MetadataInWarning;
            target.MetadataInAdd = source.MetadataInAdd;
            target.MetadataInUpdate = source.MetadataInUpdate;
            target.MetadataInTotal = source.MetadataInTotal;
            target.AssociationInError = source.AssociationInError;
            target.AssociationInWarning = source.AssociationInWarning;
            target.AssociationInAdd = source.AssociationInAdd;
            target.AssociationInUpdate = source.AssociationInUpdate;
            target.AssociationInTotal = source.AssociationInTotal;
            target.AssociationInDelete = source.AssociationInDelete;
            target.MetadataInDelete = source.MetadataInDelete;
            target.GeneralError = source.GeneralError;
            target.GeneralWarning = source.GeneralWarning;
        }
    }
}
