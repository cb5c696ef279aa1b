/*
 * Declares saving or deleting one user setting by definition and user ids, saving a UTC timezone,
 * and deleting default start page settings.
 */
using CalreVik.BLL.Core.Entities.Users;

namespace CalreVik.BLL.Services.UserSettings;

public interface IUserSettingsServiceManagement
{
    UserSettingsServiceResult Save(string value, long settingDefinitionId, long userId);
    UserSettingsServiceResult SaveUtcTimezone(long userId);
    UserSettingsServiceResult Delete(long settingDefinitionId, long userId);
    void DeleteDefaultStartPageSettingsForUser(IUserExtendedInfos user);
}
