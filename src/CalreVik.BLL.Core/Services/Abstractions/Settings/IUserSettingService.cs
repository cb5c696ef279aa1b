using CalreVik.BLL.Core.Collections.Settings;
using CalreVik.BLL.Core.Entities.Users.UserSettings;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Settings
{
    /// <summary>
    /// User setting service.
    /// </summary>
    public interface IUserSettingService
    {
        /// <summary>
        /// Gets all.
        /// </summary>
        /// <returns>List of all users settings.</returns>
        IEnumerable<UserSetting> GetAll();

        /// <summary>
        /// Gets a specific user setting by identifier.
        /// </summary>
        /// <param name="id">The id of the user setting.</param>
        /// <param name="allowNonExisting">If a missing user setting should be ignored and return <c>null</c>.</param>
        /// <returns>The matching user setting.</returns>
        UserSetting GetById(long id, bool allowNonExisting = false);

        /// <summary>
        /// Forces a reload of the users settings cache.
        /// </summary>
        void ClearCache();

        /// <summary>
        /// Saves a user setting.
        /// </summary>
        /// <param name="userSetting">The user setting to save.</param>
        void Save(UserSetting userSetting);

        /// <summary>
        /// Saves a list of user setting.
        /// </summary>
        /// <param name="userSettings">The user settings to save.</param>
        void SaveList(IList<UserSetting> userSettings);

        /// <summary>
        /// Deletes a user setting.
        /// </summary>
        /// <param name="userSetting">The user setting to delete.</param>
        void DeletePhysical(UserSetting userSetting);

        /// <summary>
        /// Deletes a list of user setting.
        /// </summary>
        /// <param name="userSettings">The user settings to delete.</param>
        void DeleteListPhysical(IList<UserSetting> userSettings);

        /// <summary>
        /// Modifies settings for user with given user id and new settings.
        /// </summary>
        /// <param name="userId">User id.</param>
        /// <param name="newSettings">New settings.</param>
        void ModifySettingsForUser(long? userId, UserSettingsCollection newSettings);

        /// <summary>
        /// Gets for user.
        /// </summary>
        /// <param name="userId">User id.</param>
        /// <returns>A list of user settings.</returns>
        List<UserSetting> GetForUser(long? userId);
    }
}
