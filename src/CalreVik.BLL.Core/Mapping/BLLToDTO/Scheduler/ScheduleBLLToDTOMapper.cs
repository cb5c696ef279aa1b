/*
 * Converts schedule entities to and from ScheduleDTO by copying thirteen properties, the same set
 * in both directions. Map and ReverseMap each create a fresh target and hand it to the matching
 * ...ToInstance method, so each direction keeps its field list in one place. The two injected
 * services are never read while copying. ReverseMap only passes them into the constructor of each
 * new Schedule entity.
 */
using CalreVik.Framework.Mapping;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.Contracts.DTO.Scheduler;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Scheduler
{
    public class ScheduleBLLToDTOMapper : BaseMapper<Entities.Scheduler.Schedule, ScheduleDTO>
    {
        private readonly IScheduleTechnologyService _scheduleTechnologyService;
        private readonly IScheduleConnectorService _scheduleConnectorService;

        public ScheduleBLLToDTOMapper(IScheduleTechnologyService scheduleTechnologyService, IScheduleConnectorService scheduleConnectorService)
        {
            _scheduleTechnologyService = scheduleTechnologyService;
            _scheduleConnectorService = scheduleConnectorService;
        }

        public override ScheduleDTO Map(Entities.Scheduler.Schedule source)
        {
            ScheduleDTO target = new ScheduleDTO();
            MapToInstance(source, target);
            return target;
        }

        public override Entities.Scheduler.Schedule ReverseMap(ScheduleDTO source)
        {
            // The Schedule entity needs both services at construction, so a DTO cannot be turned
            // into an entity without them. The new entity then takes every listed field from the
            // DTO.
            Entities.Scheduler.Schedule target = new Entities.Scheduler.Schedule(_scheduleTechnologyService, _scheduleConnectorService);
            ReverseMapToInstance(source, target);
            return target;
        }

        /// <summary>
        /// Writes onto a target supplied by the caller and overwrites only these properties; any
        /// other DTO members keep their values. A property added to both types must be listed here
        /// and in ReverseMapToInstance to survive a round trip.
        /// </summary>
        public override void MapToInstance(Entities.Scheduler.Schedule source, ScheduleDTO target)
        {
            target.Id = source.Id;
            target.UserId = source.UserId;
            target.ScheduleTechnologyId = source.ScheduleTechnologyId;
            target.ScheduleConnectorId = source.ScheduleConnectorId;
            target.IsPaused = source.IsPaused;
            target.ScheduleTriggerId = source.ScheduleTriggerId;
            target.DomainId = source.DomainId;
            target.Alias = source.Alias;
            target.Description = source.Description;
            target.Priority = source.Priority;
            target.ScheduleAgentId = source.ScheduleAgentId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }

        public override void ReverseMapToInstance(ScheduleDTO source, Entities.Scheduler.Schedule target)
        {
            target.Id = source.Id;
            target.UserId = source.UserId;
            target.ScheduleTechnologyId = source.ScheduleTechnologyId;
            target.ScheduleConnectorId = source.ScheduleConnectorId;
            target.ScheduleTriggerId = source.ScheduleTriggerId;
            target.DomainId = source.DomainId;
            target.IsPaused = source.IsPaused;
            target.Alias = source.Alias;
            target.Description = source.Description;
            target.Priority = source.Priority;
            target.ScheduleAgentId = source.ScheduleAgentId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }
    }
}
