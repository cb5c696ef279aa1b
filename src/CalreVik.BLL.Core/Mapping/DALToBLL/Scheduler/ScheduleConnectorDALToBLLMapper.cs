/*
 * Converts schedule connector records from the data layer into ScheduleConnector business entities
 * and back. Map builds the entity with the three injected services, then MapToInstance copies the
 * fields. ReverseMap creates an empty record and fills it through ReverseMapToInstance. Domain ids
 * are stored in the record as one comma-separated string and in the entity as a list of longs.
 */
using System.Linq;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Scheduler
{
    /// <summary>
    /// Mapper for ScheduleConnectors
    /// </summary>
    public class ScheduleConnectorDALToBLLMapper : BaseMapper<ScheduleConnectorRecord, ScheduleConnector>
    {
        /// <summary>
        /// These services are not used by the mapper itself; they are handed to every
        /// ScheduleConnector that Map creates.
        /// </summary>
        private readonly IDomainService _domainService;
        private readonly IScheduleAgentService _scheduleAgentService;
        private readonly IScheduleTechnologyService _scheduleTechnologyService;

        /// <inheritdoc />
        public ScheduleConnectorDALToBLLMapper(IDomainService domainService, IScheduleAgentService scheduleAgentService, IScheduleTechnologyService scheduleTechnologyService)
        {
            _domainService = domainService;
            _scheduleAgentService = scheduleAgentService;
            _scheduleTechnologyService = scheduleTechnologyService;
        }
        
        /// <inheritdoc />
        public override ScheduleConnector Map(ScheduleConnectorRecord source)
        {
            // The entity's constructor needs the services, so Map creates the instance itself
            // instead of relying on a parameterless constructor.
            ScheduleConnector instance = new ScheduleConnector(_domainService, _scheduleAgentService, _scheduleTechnologyService);
            MapToInstance(source, instance);
            return instance;
        }

        /// <inheritdoc />
        public override void MapToInstance(ScheduleConnectorRecord source, ScheduleConnector target)
        {
            target.Id = source.ScheduleConnectorId;
            target.ScheduleTechnologyId = source.ScheduleTechnologyId;
            target.AgentId = source.ScheduleAgentId;
            target.Name = source.Name;
            target.Description = source.Description;
            target.IsShared = source.IsShared;
            // A string such as "3,7,12" becomes the list 3, 7, 12. Both null and an empty string
            // give null rather than an empty list. An empty segment, as in "3,,7", makes
            // long.Parse throw a FormatException.
            target.DomainIds = source.DomainIds != null && source.DomainIds.Any() ? source.DomainIds.Split(",").Select(long.Parse).ToList() : null;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;
        }

        /// <inheritdoc />
        public override ScheduleConnectorRecord ReverseMap(ScheduleConnector source)
        {
            ScheduleConnectorRecord instance = new ScheduleConnectorRecord();
            ReverseMapToInstance(source, instance);
            return instance;
        }

        /// <inheritdoc />
        public override void ReverseMapToInstance(ScheduleConnector source, ScheduleConnectorRecord target)
        {
            // Nullable entity ids are copied only when set. An entity without an id leaves the
            // record's existing key untouched, so a new entity can be mapped before it has a key.
            if (source.Id != null)
            {
                target.ScheduleConnectorId = source.Id.Value;
            }

            if (source.ScheduleTechnologyId != null)
            {
                target.ScheduleTechnologyId = source.ScheduleTechnologyId.Value;
            }
            
            if (source.AgentId != null)
            {
                target.ScheduleAgentId = source.AgentId.Value;
            }
            
            target.Name = source.Name;
            target.Description = source.Description;
            target.IsShared = source.IsShared;
            // The list 3, 7, 12 becomes "3,7,12". An empty list is stored as null, so it comes
            // back from MapToInstance as null, not as an empty list.
            target.DomainIds = source.DomainIds != null && source.DomainIds.Any() ? string.Join(',', source.DomainIds) : null;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;
        }
    }
}
