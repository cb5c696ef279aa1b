/*
 * Converts schedule setting rows to ScheduleSetting entities and converts entities back to rows.
 * Map and ReverseMap each create an empty target and hand it to the matching *ToInstance method,
 * so every field assignment lives in one place per direction. Each entity is built with the
 * setting definition service that the mapper receives in its constructor.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Scheduler
{
    /// <summary>
    /// Maps ScheduleSettingsRecord rows to ScheduleSetting entities and back.
    /// </summary>
    public class ScheduleSettingsDALToBLLMapper : BaseMapper<ScheduleSettingsRecord, ScheduleSetting>
    {
        private readonly ISettingDefinitionService _settingDefinitionService;

        public ScheduleSettingsDALToBLLMapper(ISettingDefinitionService settingDefinitionService)
        {
            _settingDefinitionService = settingDefinitionService;
        }

        public override ScheduleSetting Map(ScheduleSettingsRecord source)
        {
            // The entity needs the definition service at construction, so Map can't use a
            // parameterless constructor as ReverseMap does.
            var target = new ScheduleSetting(_settingDefinitionService);
            MapToInstance(source, target);
            return target;
        }

        public override ScheduleSettingsRecord ReverseMap(ScheduleSetting source)
        {
            var target = new ScheduleSettingsRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(ScheduleSettingsRecord source, ScheduleSetting target)
        {
            target.Id = source.ScheduleSettingId;
            target.SettingRawValue = source.SettingValue;
            target.ConnectorId = source.ScheduleConnectorId;
            target.SettingDefinitionId = source.SettingDefinitionId;
            target.ScheduleId = source.ScheduleId;
            // The same SettingValue column fills both SettingRawValue and SettingValue, and
            // ReverseMapToInstance writes only SettingRawValue back to the column.
            target.SettingValue = source.SettingValue;
            target.CreationTime = source.CreationTime;
        }

        public override void ReverseMapToInstance(ScheduleSetting source, ScheduleSettingsRecord target)
        {
            // The key is copied only when the entity has one, so a new entity leaves
            // ScheduleSettingId at its default value.
            if (source.Id.HasValue)
            {
                target.ScheduleSettingId = source.Id.Value;
            }

            // SettingDefinitionId is nullable on the entity, and .Value throws
            // InvalidOperationException when it is empty, so a setting must have a definition
            // before it can be mapped to a row.
            target.SettingDefinitionId = source.SettingDefinitionId.Value;
            target.ScheduleId = source.ScheduleId;
            target.ScheduleConnectorId = source.ConnectorId;
            target.SettingValue = source.SettingRawValue;
            // An entity that was never stored has no CreationTime, so it is stamped with the
            // current UTC time at the moment it is mapped.
            target.CreationTime = source.CreationTime ?? DateTime.UtcNow;
        }
    }
}
