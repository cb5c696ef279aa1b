/*
 * Converts a scheduler agent between its business entity and its DTO, in both directions. Map and
 * ReverseMap each create a new target and pass it to the matching ...ToInstance method, which
 * copies the seven fields one at a time. The translation provider is stored only so that
 * ReverseMap can pass it to the entity's constructor.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.DTO.Scheduler;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Scheduler
{
    public class ScheduleAgentBLLToDTOMapper : BaseMapper<ScheduleAgent, ScheduleAgentDTO>
    {

        /// <summary>
        /// Read only in ReverseMap. The DTO direction needs no service because the DTO is built
        /// with a parameterless constructor.
        /// </summary>
        private readonly IEntityTranslationProvider _entityTranslationProvider;
        public ScheduleAgentBLLToDTOMapper(IEntityTranslationProvider entityTranslationProvider)
        {
            _entityTranslationProvider = entityTranslationProvider;
        }

        public override ScheduleAgentDTO Map(ScheduleAgent source)
        {
            var target = new ScheduleAgentDTO();
            MapToInstance(source, target);
            return target;
        }

        public override ScheduleAgent ReverseMap(ScheduleAgentDTO source)
        {
            var target = new ScheduleAgent(_entityTranslationProvider);
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(ScheduleAgent source, ScheduleAgentDTO target)
        {
            target.Id = source.Id;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.Url = source.Url;
            target.Port = source.Port;
            target.Login = source.Login;
            target.Password = source.Password;

        }

        /// <summary>
        /// Overwrites every listed member of an existing entity, including Id, so calling it on a
        /// loaded entity replaces that entity's identity with the DTO's. Login and Password are
        /// copied unchanged in both directions.
        /// </summary>
        public override void ReverseMapToInstance(ScheduleAgentDTO source, ScheduleAgent target)
        {
            target.Id = source.Id;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.Url = source.Url;
            target.Port = source.Port;
            target.Login = source.Login;
            target.Password = source.Password;
        }
    }
}
