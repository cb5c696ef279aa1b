/*
 * Converts schedule connectors between the entity and ScheduleConnectorDTO. Scalar properties are
 * copied directly, and the domain id list is turned into a comma-separated string and back. Map
 * and ReverseMap build a new target and hand it to the ...ToInstance methods, which hold the field
 * lists. The three injected services are not used in copying; ReverseMap passes them into each new
 * ScheduleConnector it constructs.
 */
using CalreVik.Framework.Mapping;
using System;
using System.Linq;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.Contracts.DTO.Scheduler;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Scheduler
{
    public class ScheduleConnectorBLLToDTOMapper : BaseMapper<ScheduleConnector, ScheduleConnectorDTO>
    {
        private readonly IDomainService _domainService;
        private readonly IScheduleAgentService _scheduleAgentService;
        private readonly IScheduleTechnologyService _scheduleTechnologyService;

        public ScheduleConnectorBLLToDTOMapper(IDomainService domainService, IScheduleAgentService agentService, IScheduleTechnologyService scheduleTechnologyService)
        {
            _domainService = domainService;
            _scheduleAgentService = agentService;
            _scheduleTechnologyService = scheduleTechnologyService;
        }

        public override ScheduleConnectorDTO Map(ScheduleConnector source)
        {
            ScheduleConnectorDTO target = new ScheduleConnectorDTO();
            MapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(ScheduleConnector source, ScheduleConnectorDTO target)
        {
            target.Id = source.Id;
            target.ScheduleTechnologyId = source.ScheduleTechnologyId;
            target.AgentId = source.AgentId;
            target.Name = source.Name;
            target.Description = source.Description;
            target.IsShared = source.IsShared;
            // A null or empty id list becomes null rather than an empty string. Otherwise the ids
            // are joined with commas, so ids 3 and 7 become "3,7".
            target.DomainIds = source.DomainIds != null && source.DomainIds.Any() ? string.Join(',', source.DomainIds) : null;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;
        }

        public override ScheduleConnector ReverseMap(ScheduleConnectorDTO source)
        {
            // Built with the mapper's three services first; the DTO fields are copied in
            // afterwards.
            ScheduleConnector target = new ScheduleConnector(_domainService, _scheduleAgentService, _scheduleTechnologyService);
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void ReverseMapToInstance(ScheduleConnectorDTO source, ScheduleConnector target)
        {
            target.Id = source.Id;
            target.Id = source.Id;
            target.ScheduleTechnologyId = source.ScheduleTechnologyId;
            target.AgentId = source.AgentId;
            target.Name = source.Name;
            target.Description = source.Description;
            target.IsShared = source.IsShared;
            // Reverses the join in MapToInstance: "3,7" splits into "3" and "7", which parse to
            // the longs 3 and 7. A null or empty string gives null. Every piece must be a valid
            // long, because long.Parse throws FormatException on text such as the empty piece
            // produced by "3,,7".
            target.DomainIds = source.DomainIds != null && source.DomainIds.Any() ? source.DomainIds.Split(",", StringSplitOptions.None).Select(long.Parse).ToList() : null;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;
        }
    }
}
