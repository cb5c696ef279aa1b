/*
 * Converts a per-user setting value between its business entity and its DTO. Along with the raw
 * value and creation time, it carries the owning user id and the definition id. Map and ReverseMap
 * each create a target and call the matching in-place method, which copies five fields.
 */
using CalreVik.BLL.Core.Entities.Users.UserSettings;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.Contracts.DTO;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Settings
{
    public class UserSettingBLLToDTOMapper : BaseMapper<UserSetting, UserSettingDTO>
    {
        /// <summary>
        /// Kept only so that ReverseMap can pass it to the UserSetting constructor; the forward
        /// direction never uses it.
        /// </summary>
        private readonly ISettingDefinitionService _settingDefinitionService;

        public UserSettingBLLToDTOMapper(
            ISettingDefinitionService settingDefinitionService)
        {
            _settingDefinitionService = settingDefinitionService;
        }

        public override UserSettingDTO Map(UserSetting source)
        {
            var target = new UserSettingDTO();
            MapToInstance(source, target);
            return target;
        }

        public override UserSetting ReverseMap(UserSettingDTO source)
        {
            var target = new UserSetting(_settingDefinitionService);
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(UserSetting source, UserSettingDTO target)
        {
            target.Id = source.Id;
            target.SettingDefinitionId = source.SettingDefinitionId;
            target.UserId = source.UserId;
            target.SettingRawValue = source.SettingRawValue;
            target.CreationTime = source.CreationTime;
        }

        /// <summary>
        /// UserId and SettingDefinitionId are taken straight from the DTO. This method does not
        /// check that the pair is unique or that the definition exists.
        /// </summary>
        public override void ReverseMapToInstance(UserSettingDTO source, UserSetting target)
        {
            target.Id = source.Id;
            target.SettingDefinitionId = source.SettingDefinitionId;
            target.UserId = source.UserId;
            target.SettingRawValue = source.SettingRawValue;
            target.CreationTime = source.CreationTime;
        }
    }
}
