/*
 * Converts schedule execution detail entries to and from ScheduleExecutionDetailDTO by copying
 * five properties: an id, a parent execution history id, a message, an exception value and an
 * event time. Map and ReverseMap create new targets and delegate to the ...ToInstance methods.
 */
using CalreVik.Framework.Mapping;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.Contracts.DTO.Scheduler;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Scheduler
{
    public class ScheduleExecutionDetailBLLToDTOMapper : BaseMapper<ScheduleExecutionDetailHistory, ScheduleExecutionDetailDTO>
    {
        /// <summary>
        /// Takes no services, because ReverseMap builds ScheduleExecutionDetailHistory with its
        /// parameterless constructor.
        /// </summary>
        public ScheduleExecutionDetailBLLToDTOMapper()
        {
        }

        public override ScheduleExecutionDetailDTO Map(ScheduleExecutionDetailHistory source)
        {
            ScheduleExecutionDetailDTO target = new ScheduleExecutionDetailDTO();
            MapToInstance(source, target);
            return target;
        }

        public override ScheduleExecutionDetailHistory ReverseMap(ScheduleExecutionDetailDTO source)
        {
            ScheduleExecutionDetailHistory target = new ScheduleExecutionDetailHistory();
            ReverseMapToInstance(source, target);
            return target;
        }

        /// <summary>
        /// Overwrites just these five properties on an existing DTO. ScheduleExecutionHistoryId is
        /// copied as a raw id, so the parent record is neither loaded nor checked here.
        /// </summary>
        public override void MapToInstance(ScheduleExecutionDetailHistory source, ScheduleExecutionDetailDTO target)
        {
            target.Id = source.Id;
            target.ScheduleExecutionHistoryId = source.ScheduleExecutionHistoryId;
            target.Message = source.Message;
            target.Exception = source.Exception;
            target.EventTime = source.EventTime;
        }

        public override void ReverseMapToInstance(ScheduleExecutionDetailDTO source, ScheduleExecutionDetailHistory target)
        {
            target.Id = source.Id;
            target.ScheduleExecutionHistoryId = source.ScheduleExecutionHistoryId;
            target.Message = source.Message;
            target.Exception = source.Exception;
            target.EventTime = source.EventTime;
        }
    }
}
