/*
 * Converts between ScheduleAgentsRecord and ScheduleAgent, which hold an agent's name,
 * description, URL, port, login and password. The mapper keeps the translation provider it
 * receives and passes it to every ScheduleAgent that Map creates. MapToInstance leaves that
 * dependency as the given instance already has it. Names and descriptions are assigned straight to
 * the properties in both directions.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Scheduler
{
    /// <summary>
    /// Maps ScheduleAgentsRecord rows to ScheduleAgent entities and back.
    /// </summary>
    public class ScheduleAgentsRecordDALToBLLMapper : BaseMapper<ScheduleAgentsRecord, ScheduleAgent>
    {
        /// <summary>
        /// Passed only to the ScheduleAgent constructor in Map.
        /// </summary>
        private readonly IEntityTranslationProvider _entityTranslationProvider;

        public ScheduleAgentsRecordDALToBLLMapper(IEntityTranslationProvider entityTranslationProvider)
        {
            _entityTranslationProvider = entityTranslationProvider;
        }

        public override ScheduleAgent Map(ScheduleAgentsRecord source)
        {
            var target = new ScheduleAgent(_entityTranslationProvider);
            MapToInstance(source, target);
            return target;
        }

        public override ScheduleAgentsRecord ReverseMap(ScheduleAgent source)
        {
            var target = new ScheduleAgentsRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(ScheduleAgentsRecord source, ScheduleAgent target)
        {
            target.Id = source.ScheduleAgentId;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.Url = source.Url;
            target.Port = source.Port;
            target.Login = source.Login;
            // Login and Password are assigned directly from the record, and ReverseMapToInstance
            // writes them back the same way.
            target.Password = source.Password;
        }

        public override void ReverseMapToInstance(ScheduleAgent source, ScheduleAgentsRecord target)
        {
            // The key is set only when the agent has an Id; otherwise the record's current key is
            // kept.
            if (source.Id.HasValue)
            {
                target.ScheduleAgentId = source.Id.Value;
            }

            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.Url = source.Url;
            target.Port = source.Port;
            target.Login = source.Login;
            target.Password = source.Password;
        }
    }
}
