/*
 * Converts schedule frequencies to and from ScheduleFrequencyDTO by copying the id, internal name,
 * internal description and display order. Map and ReverseMap make a fresh target and delegate to
 * the ...ToInstance methods, which hold the field lists.
 */
using CalreVik.Framework.Mapping;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.Contracts.DTO.Scheduler;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Scheduler
{
    public class ScheduleFrequencyBLLToDTOMapper : BaseMapper<ScheduleFrequency, ScheduleFrequencyDTO>
    {
        public ScheduleFrequencyBLLToDTOMapper()
        {
        }

        public override ScheduleFrequencyDTO Map(ScheduleFrequency source)
        {
            ScheduleFrequencyDTO target = new ScheduleFrequencyDTO();
            MapToInstance(source, target);
            return target;
        }

        public override ScheduleFrequency ReverseMap(ScheduleFrequencyDTO source)
        {
            // The entity is built with a parameterless constructor, so no services are injected
            // into this mapper.
            ScheduleFrequency target = new ScheduleFrequency();
            ReverseMapToInstance(source, target);
            return target;
        }

        /// <summary>
        /// Overwrites only these four properties on the DTO passed in. ReverseMapToInstance writes
        /// the same four back, so a round trip keeps them.
        /// </summary>
        public override void MapToInstance(ScheduleFrequency source, ScheduleFrequencyDTO target)
        {
            target.Id = source.Id;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
        }

        public override void ReverseMapToInstance(ScheduleFrequencyDTO source, ScheduleFrequency target)
        {
            target.Id = source.Id;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
        }
    }
}
