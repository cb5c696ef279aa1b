/*
 * Builds a UserSetting for a given user from a setting key and an untyped object value.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.Users.UserSettings;

namespace CalreVik.BLL.Core.Entities.Settings.Abstractions
{
    public interface ISettingFactory
    {
        UserSetting CreateUserSetting(string settingKey, object value, IUserInfos user);
    }
}
