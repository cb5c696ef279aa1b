/*
 * Converts schedule settings to and from ScheduleSettingDTO. It copies the id, setting definition
 * id, schedule and connector ids, raw value and creation time. Map and ReverseMap create a new
 * target and delegate to the ...ToInstance methods. The setting definition service is not used in
 * copying; ReverseMap passes it into each new ScheduleSetting.
 */
using CalreVik.Framework.Mapping;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.Contracts.DTO.Scheduler;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Scheduler
{
    public class ScheduleSettingBLLToDTOMapper : BaseMapper<ScheduleSetting, ScheduleSettingDTO>
    {
        private readonly ISettingDefinitionService _settingDefinitionService;

        public ScheduleSettingBLLToDTOMapper(ISettingDefinitionService settingDefinitionService)
        {
            _settingDefinitionService = settingDefinitionService;
        }

        public override ScheduleSettingDTO Map(ScheduleSetting source)
        {
            ScheduleSettingDTO target = new ScheduleSettingDTO();
            MapToInstance(source, target);
            return target;
        }

        public override ScheduleSetting ReverseMap(ScheduleSettingDTO source)
        {
            ScheduleSetting target = new ScheduleSetting(_settingDefinitionService);
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(ScheduleSetting source, ScheduleSettingDTO target)
        {
            target.Id = source.Id;
            // The entity's SettingDefinitionId is unwrapped with .Value, so mapping requires it to
            // be set. If it is a nullable value holding nothing, .Value throws
            // InvalidOperationException. The reverse direction assigns the DTO value directly.
            target.SettingDefinitionId = source.SettingDefinitionId.Value;
            target.ScheduleId = source.ScheduleId;
            target.ConnectorId = source.ConnectorId;
            // The raw value is copied as stored; it is not parsed against its setting definition
            // here.
            target.SettingRawValue = source.SettingRawValue;
            target.CreationTime = source.CreationTime;
        }

        public override void ReverseMapToInstance(ScheduleSettingDTO source, ScheduleSetting target)
        {
            target.Id = source.Id;
            target.SettingDefinitionId = source.SettingDefinitionId;
            target.ScheduleId = source.ScheduleId;
            target.ConnectorId = source.ConnectorId;
            target.SettingRawValue = source.SettingRawValue;
            target.CreationTime = source.CreationTime;
        }
    }
}
