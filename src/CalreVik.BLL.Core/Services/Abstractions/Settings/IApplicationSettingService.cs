using CalreVik.BLL.Core.Entities.Settings;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Settings
{
    /// <summary>
    /// Application setting service.
    /// </summary>
    public interface IApplicationSettingService
    {
        /// <summary>
        /// Gets all.
        /// </summary>
        /// <returns>List of all entities.</returns>
        IEnumerable<ApplicationSetting> GetAll();

        /// <summary>
        /// Gets a specific application setting by identifier.
        /// </summary>
        /// <param name="id">The id of the application setting.</param>
        /// <param name="allowNonExisting">If an unknown application setting identifier should be ignored and return <c>null</c>.</param>
        /// <returns>The matching application setting.</returns>
        ApplicationSetting GetById(long id, bool allowNonExisting = false);

        /// <summary>
        /// Forces a reload of the application settings cache.
        /// </summary>
        void ClearCache();

        /// <summary>
        /// Saves a application setting.
        /// </summary>
        /// <param name="applicationSetting">The application setting to save.</param>
        void Save(ApplicationSetting applicationSetting);

        /// <summary>
        /// Saves a list of application setting.
        /// </summary>
        /// <param name="applicationSettings">The application setting list to save.</param>
        void SaveList(IList<ApplicationSetting> applicationSettings);

        /// <summary>
        /// Deletes a application setting.
        /// </summary>
        /// <param name="applicationSetting">The application setting to delete.</param>
        void DeletePhysical(ApplicationSetting applicationSetting);

        /// <summary>
        /// Deletes a list of application setting.
        /// </summary>
        /// <param name="applicationSettings">The application setting list to delete.</param>
        void DeleteListPhysical(IList<ApplicationSetting> applicationSettings);

        /// <summary>
        /// Gets by parameter key.
        /// </summary>
        /// <param name="parameterKey">The parameter key.</param>
        /// <param name="allowMissing">If an unknown parameter key should be ignored and return <c>null</c>.</param>
        /// <returns>The application setting identified by key.</returns>
        ApplicationSetting GetByKey(string parameterKey, bool allowMissing = false);

        /// <summary>
        /// Gets by setting category.
        /// </summary>
        /// <param name="category">The setting category.</param>
        /// <returns>A list of settings for a given category.</returns>
        IEnumerable<ApplicationSetting> GetByCategory(SettingCategory category);

        /// <summary>
        /// Updates the setting value.
        /// </summary>
        /// <param name="settingName">The setting name.</param>
        /// <param name="settingValue">The setting value.</param>
        void UpdateSettingValue(string settingName, string settingValue);

        /// <summary>
        /// Gets the current value for the setting with the specified name. If the setting is not found in the database, default setting is used.
        /// If the setting is missing from the list of default values as well, an exception is thrown.
        /// </summary>
        /// <param name="settingName">The setting name.</param>
        /// <param name="allowMissing">If <c>true</c>, not throwing exception if setting is missing.</param>
        /// <returns>The value.</returns>
        string GetSettingValue(string settingName, bool allowMissing = false);
    }
}
