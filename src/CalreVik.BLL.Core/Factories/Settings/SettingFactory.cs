/*
 * Builds a user-level setting value that is ready to save. It resolves the setting definition
 * under the "UserSettings" usage. When the user has an id, it reuses that user's existing setting
 * with the same key; otherwise it creates a new one. In both cases it applies the value.
 */
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.Users.UserSettings;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.Framework.Exceptions.Technical;

namespace CalreVik.BLL.Core.Factories.Settings;

public class SettingFactory : ISettingFactory
{
    private readonly ISettingDefinitionService _settingDefinitionService;
    private readonly ISettingUsageService _settingUsageService;
    private readonly IUserSettingService _userSettingService;

    public SettingFactory(ISettingDefinitionService settingDefinitionService, ISettingUsageService settingUsageService, IUserSettingService userSettingService)
    {
        _settingDefinitionService = settingDefinitionService;
        _settingUsageService = settingUsageService;
        _userSettingService = userSettingService;
    }

    public UserSetting CreateUserSetting(string settingKey, object value, IUserInfos user)
    {
        SettingUsage lUserSettingUsageSetting = _settingUsageService.GetByName("UserSettings");

        // The lookup is scoped to the usage fetched above, so a key that is defined only under
        // another usage counts as missing and throws.
        ISettingDefinition lSettingDefinition = _settingDefinitionService.GetByKey(settingKey, lUserSettingUsageSetting);

        if (lSettingDefinition == null)
        {
            throw new MissingElementException(settingKey, typeof(SettingDefinition));
        }

        UserSetting lSetting = null;

        // A user without an id skips the lookup and always gets a new setting whose UserId is
        // null.
        if (user.Id.HasValue)
        {
            lSetting = _userSettingService.GetForUser(user.Id)
                .FirstOrDefault(s => s.SettingKey == settingKey);
        }

        if (lSetting == null)
        {
            lSetting = new UserSetting(_settingDefinitionService)
            {
                CreationTime = DateTime.Now, SettingDefinitionId = lSettingDefinition.Id, UserId = user.Id
            };
        }

        // This runs on reused and new settings alike. For a user with an id, calling again with
        // the same key overwrites the value rather than adding a second setting.
        lSetting.SetValue(value);

        return lSetting;
    }
}
