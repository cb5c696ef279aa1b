/*
 * Converts schedule execution statuses to and from ScheduleExecutionStatusDTO by copying the id,
 * internal name, internal description and display order. Map and ReverseMap create a new target
 * and delegate to the ...ToInstance methods. The injected translation provider is not used in
 * copying; ReverseMap passes it into each new ScheduleExecutionStatus entity.
 */
using CalreVik.Framework.Mapping;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.DTO.Scheduler;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Scheduler
{
    public class ScheduleExecutionStatusBLLToDTOMapper : BaseMapper<ScheduleExecutionStatus, ScheduleExecutionStatusDTO>
    {
        /// <summary>
        /// Held only to satisfy the entity constructor in ReverseMap.
        /// </summary>
        private readonly IEntityTranslationProvider _entityTranslationProvider;

        public ScheduleExecutionStatusBLLToDTOMapper(IEntityTranslationProvider entityTranslationProvider)
        {
            _entityTranslationProvider = entityTranslationProvider;
        }

        public override ScheduleExecutionStatusDTO Map(ScheduleExecutionStatus source)
        {
            ScheduleExecutionStatusDTO target = new ScheduleExecutionStatusDTO();
            MapToInstance(source, target);
            return target;
        }

        public override ScheduleExecutionStatus ReverseMap(ScheduleExecutionStatusDTO source)
        {
            // Built with the provider first; every listed field then comes from the DTO.
            ScheduleExecutionStatus target = new ScheduleExecutionStatus(_entityTranslationProvider);
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(ScheduleExecutionStatus source, ScheduleExecutionStatusDTO target)
        {
            target.Id = source.Id;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
        }

        /// <summary>
        /// Sets InternalName and InternalDescription through plain property setters, unlike the
        /// technology mapper, which routes them through SetInternalFields.
        /// </summary>
        public override void ReverseMapToInstance(ScheduleExecutionStatusDTO source, ScheduleExecutionStatus target)
        {
            target.Id = source.Id;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
        }
    }
}
