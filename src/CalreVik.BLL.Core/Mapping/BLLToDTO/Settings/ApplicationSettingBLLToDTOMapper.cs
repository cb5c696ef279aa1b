/*
 * Copies an application setting between its business entity and its DTO: the Id, the setting
 * definition id, the raw stored value and the creation time. Map and ReverseMap create a new
 * target and delegate to the matching ...ToInstance method, so each direction keeps its field list
 * in one place. The setting definition service is injected only to build the entity in ReverseMap.
 */
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.Contracts.DTO.Settings;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Settings
{
    public class ApplicationSettingBLLToDTOMapper : BaseMapper<ApplicationSetting, ApplicationSettingDTO>
    {
        private readonly ISettingDefinitionService _settingDefinitionService;

        public ApplicationSettingBLLToDTOMapper(
            ISettingDefinitionService settingDefinitionService)
        {
            _settingDefinitionService = settingDefinitionService;
        }

        public override ApplicationSettingDTO Map(ApplicationSetting source)
        {
            var target = new ApplicationSettingDTO();
            MapToInstance(source, target);
            return target;
        }

        public override ApplicationSetting ReverseMap(ApplicationSettingDTO source)
        {
            var target = new ApplicationSetting(_settingDefinitionService);
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(ApplicationSetting source, ApplicationSettingDTO target)
        {
            target.Id = source.Id;
            target.SettingDefinitionId = source.SettingDefinitionId;
            target.SettingRawValue = source.SettingRawValue;
            target.CreationTime = source.CreationTime;
        }

        /// <summary>
        /// The raw value string is copied without being parsed or checked against its definition.
        /// CreationTime is taken from the DTO; it is not set to the current time.
        /// </summary>
        public override void ReverseMapToInstance(ApplicationSettingDTO source, ApplicationSetting target)
        {
            target.Id = source.Id;
            target.SettingDefinitionId = source.SettingDefinitionId;
            target.SettingRawValue = source.SettingRawValue;
            target.CreationTime = source.CreationTime;
        }
    }
}
