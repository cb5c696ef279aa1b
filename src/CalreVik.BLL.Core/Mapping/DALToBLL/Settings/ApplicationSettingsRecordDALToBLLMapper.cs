/*
 * Converts application setting rows to ApplicationSetting entities and back. Map builds the entity
 * with the setting definition service, and MapToInstance copies the key, the raw value, the
 * definition and the creation time. ReverseMapToInstance writes the same four values back,
 * requires a definition id and supplies a creation time when the entity has none.
 */
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Settings
{
    /// <summary>
    /// Maps ApplicationSettingsRecord rows to ApplicationSetting entities and back.
    /// </summary>
    public class ApplicationSettingsRecordDALToBLLMapper : BaseMapper<ApplicationSettingsRecord, ApplicationSetting>
    {
        private readonly ISettingDefinitionService _settingDefinitionService;

        public ApplicationSettingsRecordDALToBLLMapper(ISettingDefinitionService settingDefinitionService)
        {
            _settingDefinitionService = settingDefinitionService;
        }

        public override ApplicationSetting Map(ApplicationSettingsRecord source)
        {
            var target = new ApplicationSetting(_settingDefinitionService);
            MapToInstance(source, target);
            return target;
        }

        public override ApplicationSettingsRecord ReverseMap(ApplicationSetting source)
        {
            var target = new ApplicationSettingsRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(ApplicationSettingsRecord source, ApplicationSetting target)
        {
            target.Id = source.ApplicationSettingId;
            // The stored SettingValue column becomes SettingRawValue, and the reverse direction
            // writes SettingRawValue back into the same column.
            target.SettingRawValue = source.SettingValue;
            target.SettingDefinitionId = source.SettingDefinitionId;
            target.CreationTime = source.CreationTime;
        }

        public override void ReverseMapToInstance(ApplicationSetting source, ApplicationSettingsRecord target)
        {
            if (source.Id.HasValue)
            {
                target.ApplicationSettingId = source.Id.Value;
            }

            // .Value throws InvalidOperationException when the entity has no definition id, so
            // such a setting can't be turned into a record.
            target.SettingDefinitionId = source.SettingDefinitionId.Value;
            target.SettingValue = source.SettingRawValue;
            // An entity without a CreationTime gets DateTime.UtcNow when it is mapped, so a new
            // setting carries its first mapping time.
            target.CreationTime = source.CreationTime ?? DateTime.UtcNow;
        }
    }
}
