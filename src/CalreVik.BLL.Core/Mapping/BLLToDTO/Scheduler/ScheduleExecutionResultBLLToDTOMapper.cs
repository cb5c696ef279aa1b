/*
 * Converts schedule execution results to and from ScheduleExecutionResultDTO by copying eight
 * properties. These are the id, the association and metadata ids, the owning execution id, the
 * status and message ids, and the approval time and user. Map and ReverseMap create a new target
 * and delegate to the ...ToInstance methods, so each direction keeps one field list.
 */
using CalreVik.Framework.Mapping;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.Contracts.DTO.Scheduler;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Scheduler
{
    public class ScheduleExecutionResultBLLToDTOMapper : BaseMapper<ScheduleExecutionResult, ScheduleExecutionResultDTO>
    {
        /// <summary>
        /// No services are needed, since ReverseMap builds the entity with a parameterless
        /// constructor.
        /// </summary>
        public ScheduleExecutionResultBLLToDTOMapper()
        {
        }

        public override ScheduleExecutionResultDTO Map(ScheduleExecutionResult source)
        {
            ScheduleExecutionResultDTO target = new ScheduleExecutionResultDTO();
            MapToInstance(source, target);
            return target;
        }

        public override ScheduleExecutionResult ReverseMap(ScheduleExecutionResultDTO source)
        {
            ScheduleExecutionResult target = new ScheduleExecutionResult();
            ReverseMapToInstance(source, target);
            return target;
        }

        /// <summary>
        /// The related status and message travel only as ids; this method does not resolve them
        /// into their own DTOs.
        /// </summary>
        public override void MapToInstance(ScheduleExecutionResult source, ScheduleExecutionResultDTO target)
        {
            target.Id = source.Id;
            target.AssociationId = source.AssociationId;
            target.MetadataId = source.MetadataId;
            target.ScheduleExecutionId = source.ScheduleExecutionId;
            target.ScheduleExecutionResultStatusId = source.ScheduleExecutionResultStatusId;
            target.ScheduleExecutionResultMessageId = source.ScheduleExecutionResultMessageId;
            // ApproveTime and ApproveUserId are copied independently, so the DTO holds one without
            // the other whenever the source does.
            target.ApproveTime = source.ApproveTime;
            target.ApproveUserId = source.ApproveUserId;
        }

        public override void ReverseMapToInstance(ScheduleExecutionResultDTO source, ScheduleExecutionResult target)
        {
            target.Id = source.Id;
            target.AssociationId = source.AssociationId;
            target.MetadataId = source.MetadataId;
            target.ScheduleExecutionId = source.ScheduleExecutionId;
            target.ScheduleExecutionResultStatusId = source.ScheduleExecutionResultStatusId;
            target.ScheduleExecutionResultMessageId = source.ScheduleExecutionResultMessageId;
            target.ApproveTime = source.ApproveTime;
            target.ApproveUserId = source.ApproveUserId;
        }
    }
}
