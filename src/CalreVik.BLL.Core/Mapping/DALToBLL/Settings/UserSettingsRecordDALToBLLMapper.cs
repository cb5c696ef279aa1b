/*
 * Converts user setting rows to UserSetting entities and back. Map builds the entity with the
 * setting definition service and fills the key, the raw value, the definition, the user and the
 * creation time. ReverseMapToInstance writes them back, requires a definition and a user, and
 * supplies a creation time when the entity has none.
 */
using CalreVik.BLL.Core.Entities.Users.UserSettings;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Settings
{
    /// <summary>
    /// Maps UserSettingsRecord rows to UserSetting entities and back.
    /// </summary>
    public class UserSettingsRecordDALToBLLMapper : BaseMapper<UserSettingsRecord, UserSetting>
    {
        private readonly ISettingDefinitionService _settingDefinitionService;

        public UserSettingsRecordDALToBLLMapper(ISettingDefinitionService settingDefinitionService)
        {
            _settingDefinitionService = settingDefinitionService;
        }

        public override UserSetting Map(UserSettingsRecord source)
        {
            var target = new UserSetting(_settingDefinitionService);
            MapToInstance(source, target);
            return target;
        }

        public override UserSettingsRecord ReverseMap(UserSetting source)
        {
            var target = new UserSettingsRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(UserSettingsRecord source, UserSetting target)
        {
            target.Id = source.UserSettingId;
            // The stored SettingValue becomes SettingRawValue, and only that property is written
            // back, so the column round-trips unchanged.
            target.SettingRawValue = source.SettingValue;
            target.SettingDefinitionId = source.SettingDefinitionId;
            target.UserId = source.UserId;
            target.CreationTime = source.CreationTime;
        }

        public override void ReverseMapToInstance(UserSetting source, UserSettingsRecord target)
        {
            if (source.Id.HasValue)
            {
                target.UserSettingId = source.Id.Value;
            }

            // Both ids are nullable on the entity, and .Value throws InvalidOperationException if
            // either is missing. A user setting must belong to both a definition and a user before
            // it can be stored.
            target.SettingDefinitionId = source.SettingDefinitionId.Value;
            target.UserId = source.UserId.Value;
            target.SettingValue = source.SettingRawValue;
            // A setting that was never stored gets DateTime.UtcNow as its creation time at mapping
            // time.
            target.CreationTime = source.CreationTime ?? DateTime.UtcNow;
        }
    }
}
