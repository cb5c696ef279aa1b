/*
 * Converts schedule execution result messages to and from ScheduleExecutionResultMessageDTO by
 * copying the id, internal name, internal description and message complement. Map and ReverseMap
 * create new targets and delegate to the ...ToInstance methods, which hold the four-property field
 * lists.
 */
using CalreVik.Framework.Mapping;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.Contracts.DTO.Scheduler;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Scheduler
{
    public class ScheduleExecutionResultMessageBLLToDTOMapper : BaseMapper<ScheduleExecutionResultMessage, ScheduleExecutionResultMessageDTO>
    {
        public ScheduleExecutionResultMessageBLLToDTOMapper()
        {
        }

        public override ScheduleExecutionResultMessageDTO Map(ScheduleExecutionResultMessage source)
        {
            ScheduleExecutionResultMessageDTO target = new ScheduleExecutionResultMessageDTO();
            MapToInstance(source, target);
            return target;
        }

        public override ScheduleExecutionResultMessage ReverseMap(ScheduleExecutionResultMessageDTO source)
        {
            // A parameterless constructor is enough here, unlike the mappers whose entities take
            // services; all four fields come from the DTO afterwards.
            ScheduleExecutionResultMessage target = new ScheduleExecutionResultMessage();
            ReverseMapToInstance(source, target);
            return target;
        }

        /// <summary>
        /// Overwrites only these four properties on the existing DTO, and null strings stay null.
        /// </summary>
        public override void MapToInstance(ScheduleExecutionResultMessage source, ScheduleExecutionResultMessageDTO target)
        {
            target.Id = source.Id;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.MessageComplement = source.MessageComplement;
        }

        public override void ReverseMapToInstance(ScheduleExecutionResultMessageDTO source, ScheduleExecutionResultMessage target)
        {
            target.Id = source.Id;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.MessageComplement = source.MessageComplement;
        }
    }
}
