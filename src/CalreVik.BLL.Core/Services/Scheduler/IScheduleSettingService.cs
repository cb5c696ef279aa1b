/*
 * Declares the service contract for ScheduleSetting records: listing, lookup by id, saving one or
 * many, physical deletion by entity, by id or in bulk, and queries by schedule, connector,
 * connection or setting definition. ClearCache sits beside GetById's forceReload flag.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Scheduler
{
    public interface IScheduleSettingService
    {
        IEnumerable<ScheduleSetting> GetAll();
        /// <summary>
        /// Both flags default to false, so a call with only an id uses the default behaviour.
        /// </summary>
        ScheduleSetting GetById(long id, bool allowNonExisting = false, bool forceReload = false);
        void ClearCache();
        void Save(ScheduleSetting scheduleSetting);
        void SaveList(IList<ScheduleSetting> scheduleSettings);
        void DeletePhysical(ScheduleSetting scheduleSetting);
        void DeletePhysical(long scheduleSettingId);
        void DeleteListPhysical(IList<ScheduleSetting> scheduleSettings);
        IEnumerable<ScheduleSetting> GetBySchedule(long scheduleId);
        IEnumerable<ScheduleSetting> GetByConnector(long connectorId);
        ScheduleSetting GetBySettingDefinitionIdAndScheduleId(long settingDefinitionId, long scheduleId, bool allowNull);
        IEnumerable<ScheduleSetting> GetByScheduleWithoutDynamicParams(long scheduleId);
        IEnumerable<ScheduleSetting> GetByConnectionWithoutDynamicParams(long connectionId);
        /// <summary>
        /// The dictionary is keyed by setting definition id with the setting value as its value;
        /// agent and connection ids may be null, while technology and domain ids are required.
        /// </summary>
        IEnumerable<string> GetAlreadyExistingAliasWithTheSameScheduleSettings(Dictionary<long, string> settingValueBySettingDefinitionIdKey, long? scheduleAgentId, long? scheduleConnectionId, long scheduleTechnologyId, long scheduleDomainId);
        ScheduleConnector GetConnectionWithSameParameter(long scheduleId, long scheduleTechnologyId, long userId);
        IEnumerable<ScheduleSetting> GetByScheduleWithoutOnlyForTechnicalAdmin(long scheduleId);
        /// <summary>
        /// Unlike the alias query above, this one returns connector ids and takes a user id instead
        /// of connection and domain ids.
        /// </summary>
        IEnumerable<long> GetAlreadyExistingConnectorIdWithSameScheduleSettings(Dictionary<long, string> settingValueBySettingDefinitionId, long? scheduleAgentId, long scheduleTechnologyId, long currentUserId);
        IEnumerable<ScheduleSetting> GetFilterSettingsBySchedule(long scheduleId);
        IEnumerable<ScheduleSetting> GetByScheduleWithoutFilter(long scheduleId);
    }
}
