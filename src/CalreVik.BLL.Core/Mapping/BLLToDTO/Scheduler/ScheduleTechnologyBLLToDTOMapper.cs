/*
 * Converts schedule technologies to and from ScheduleTechnologyDTO. It copies the id, display
 * order, job and category internal names, default schedule agent id, and the internal name and
 * description. Map and ReverseMap create a new target and delegate to the ...ToInstance methods.
 * The translation provider is used only as a constructor argument for entities built in
 * ReverseMap.
 */
using CalreVik.Framework.Mapping;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.DTO.Scheduler;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Scheduler
{
    public class ScheduleTechnologyBLLToDTOMapper : BaseMapper<ScheduleTechnology, ScheduleTechnologyDTO>
    {
        private readonly IEntityTranslationProvider _entityTranslationProvider;

        public ScheduleTechnologyBLLToDTOMapper(IEntityTranslationProvider entityTranslationProvider)
        {
            _entityTranslationProvider = entityTranslationProvider;
        }

        public override ScheduleTechnologyDTO Map(ScheduleTechnology source)
        {
            ScheduleTechnologyDTO target = new ScheduleTechnologyDTO();
            MapToInstance(source, target);
            return target;
        }

        public override ScheduleTechnology ReverseMap(ScheduleTechnologyDTO source)
        {
            ScheduleTechnology target = new ScheduleTechnology(_entityTranslationProvider);
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(ScheduleTechnology source, ScheduleTechnologyDTO target)
        {
            target.Id = source.Id;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
            target.JobInternalName = source.JobInternalName;
            target.CategoryInternalName = source.CategoryInternalName;
            // DefaultScheduleAgentId is copied as a bare id; the agent itself is not looked up.
            target.DefaultScheduleAgentId = source.DefaultScheduleAgentId;
        }

        public override void ReverseMapToInstance(ScheduleTechnologyDTO source, ScheduleTechnology target)
        {
            target.Id = source.Id;
            // Name and description are set together through SetInternalFields rather than property
            // setters, so whatever that method does with the pair applies on every reverse map.
            // Both DTO values are passed in one call.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.DisplayOrder = source.DisplayOrder;
            target.JobInternalName = source.JobInternalName;
            target.CategoryInternalName = source.CategoryInternalName;
            target.DefaultScheduleAgentId = source.DefaultScheduleAgentId;
        }
    }
}
