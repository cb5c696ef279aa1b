/*
 * Converts schedule execution result statuses to and from ScheduleExecutionResultStatusDTO. It
 * copies the id, internal name, internal description and display order in both directions. Map and
 * ReverseMap build new targets and delegate to the ...ToInstance methods, the single place where
 * each direction's fields are listed.
 */
using CalreVik.Framework.Mapping;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.Contracts.DTO.Scheduler;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Scheduler
{
    public class ScheduleExecutionResultStatusBLLToDTOMapper : BaseMapper<ScheduleExecutionResultStatus, ScheduleExecutionResultStatusDTO>
    {
        public ScheduleExecutionResultStatusBLLToDTOMapper()
        {
        }

        public override ScheduleExecutionResultStatusDTO Map(ScheduleExecutionResultStatus source)
        {
            ScheduleExecutionResultStatusDTO target = new ScheduleExecutionResultStatusDTO();
            MapToInstance(source, target);
            return target;
        }

        public override ScheduleExecutionResultStatus ReverseMap(ScheduleExecutionResultStatusDTO source)
        {
            // The entity takes no constructor arguments, so this mapper needs no injected
            // services.
            ScheduleExecutionResultStatus target = new ScheduleExecutionResultStatus();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(ScheduleExecutionResultStatus source, ScheduleExecutionResultStatusDTO target)
        {
            target.Id = source.Id;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            // DisplayOrder is copied as it is; this mapper neither sorts nor renumbers statuses.
            target.DisplayOrder = source.DisplayOrder;
        }

        /// <summary>
        /// Writes back the same four properties that MapToInstance reads, so a round trip between
        /// entity and DTO keeps all of them.
        /// </summary>
        public override void ReverseMapToInstance(ScheduleExecutionResultStatusDTO source, ScheduleExecutionResultStatus target)
        {
            target.Id = source.Id;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
        }
    }
}
