/*
 * Converts between ScheduleExecutionResultsRecord and ScheduleExecutionResult, an outcome of a
 * schedule execution that carries an association id and a metadata id. Each result points to its
 * execution, its status and its message by id, and adds a free-text MessageComplement plus an
 * approval time and approval user. Map and ReverseMap create an empty target and delegate to the
 * *ToInstance method for their direction.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Scheduler
{
    /// <summary>
    /// Maps ScheduleExecutionResultsRecord rows to ScheduleExecutionResult entities and back.
    /// </summary>
    public class ScheduleExecutionResultsRecordDALToBLLMapper : BaseMapper<ScheduleExecutionResultsRecord, ScheduleExecutionResult>
    {

        public override ScheduleExecutionResult Map(ScheduleExecutionResultsRecord source)
        {
            var target = new ScheduleExecutionResult();
            MapToInstance(source, target);
            return target;
        }

        public override ScheduleExecutionResultsRecord ReverseMap(ScheduleExecutionResult source)
        {
            var target = new ScheduleExecutionResultsRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(ScheduleExecutionResultsRecord source, ScheduleExecutionResult target)
        {
            target.Id = source.ScheduleExecutionResultId;
            target.AssociationId = source.AssociationId;
            target.MetadataId = source.MetadataId;
            target.ScheduleExecutionId = source.ScheduleExecutionId;
            target.ScheduleExecutionResultStatusId = source.ScheduleExecutionResultStatusId;
            target.ScheduleExecutionResultMessageId = source.ScheduleExecutionResultMessageId;
            target.MessageComplement = source.MessageComplement;
            // The approval time and approval user are copied as separate values; nothing here sets
            // or derives them.
            target.ApproveTime = source.ApproveTime;
            target.ApproveUserId = source.ApproveUserId;
        }

        public override void ReverseMapToInstance(ScheduleExecutionResult source, ScheduleExecutionResultsRecord target)
        {
            // The key is written only when the result has an Id. The ids on the following lines
            // are assigned directly, with no HasValue checks.
            if (source.Id.HasValue)
            {
                target.ScheduleExecutionResultId = source.Id.Value;
            }

            target.AssociationId = source.AssociationId;
            target.MetadataId = source.MetadataId;
            target.ScheduleExecutionId = source.ScheduleExecutionId;
            target.ScheduleExecutionResultStatusId = source.ScheduleExecutionResultStatusId;
            target.ScheduleExecutionResultMessageId = source.ScheduleExecutionResultMessageId;
            target.MessageComplement = source.MessageComplement;
            target.ApproveTime = source.ApproveTime;
            target.ApproveUserId = source.ApproveUserId;
        }
    }
}
