using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Core.Services.Abstractions.Settings
{
    /// <summary>
    /// Setting definition service.
    /// </summary>
    public interface ISettingDefinitionService
    {
        /// <summary>
        /// Returns all settings that are registered in the system.
        /// </summary>
        /// <returns>List of settings registered in the system.</returns>
        IEnumerable<ISettingDefinition> GetAll();

        /// <summary>
        /// Returns a specific setting for the specified identifier.
        /// </summary>
        /// <param name="id">The id of the setting.</param>
        /// <param name="allowNonExisting">If an unknown setting identifier should be ignored and return <c>null</c>.</param>
        /// <param name="forceReload">If the settings should be taken over from the database rather than cache.</param>
        /// <returns>The matching setting.</returns>
        ISettingDefinition GetById(long id, bool allowNonExisting = false, bool forceReload = false);

        /// <summary>
        /// Forces a reload of the settings cache.
        /// </summary>
        void ClearCache();

        /// <summary>
        /// Saves a setting.
        /// </summary>
        /// <param name="settingDefinition">The setting to save.</param>
        void Save(ISettingDefinition settingDefinition);

        /// <summary>
        /// Saves a list of settings.
        /// </summary>
        /// <param name="settingDefinitions">The settings to save.</param>
        void SaveList(IList<ISettingDefinition> settingDefinitions);

        /// <summary>
        /// Deletes a setting.
        /// </summary>
        /// <param name="settingDefinition">The setting to delete.</param>
        void DeletePhysical(ISettingDefinition settingDefinition);

        /// <summary>
        /// Deletes a list of settings.
        /// </summary>
        /// <param name="settingDefinitions">The settings to delete.</param>
        void DeleteListPhysical(IList<ISettingDefinition> settingDefinitions);

        /// <summary>
        /// Gets by setting key.
        /// </summary>
        /// <param name="settingKey">The setting key.</param>
        /// <param name="settingUsage">The setting usage.</param>
        /// <returns>The setting identified by key.</returns>
        ISettingDefinition GetByKey(string settingKey, ISettingUsage settingUsage);

        /// <summary>
        /// Gets all ordered.
        /// </summary>
        /// <returns>Returns ordered list of settings.</returns>
        IEnumerable<ISettingDefinition> GetAllOrdered();

        /// <summary>
        /// Returns all settings based on the provided category and settings usage.
        /// </summary>
        /// <param name="category">The setting category.</param>
        /// <param name="settingUsage">Setting usages.</param>
        /// <returns>List of settings.</returns>
        IEnumerable<ISettingDefinition> GetByCategory(SettingCategory category, ISettingUsage settingUsage);

        /// <summary>
        /// Gets by parameter key.
        /// </summary>
        /// <param name="parameterKey">The parameter key.</param>
        /// <param name="category">The category.</param>
        /// <returns>A setting identified by parameter key and category.</returns>
        ISettingDefinition GetByKey(string parameterKey, SettingCategory category);

        /// <summary>
        /// Gets settings definition for scheduler.
        /// </summary>
        /// <returns>A list of grouped setting definitions for scheduler.</returns>
        IEnumerable<IGrouping<SettingCategory, ISettingDefinition>> GetSettingForScheduler();

        /// <summary>
        /// Gets by category and setting key.
        /// </summary>
        /// <param name="settingCategoryId">The setting category id.</param>
        /// <param name="settingKey">The setting key.</param>
        /// <returns>A setting identified by category id and key.</returns>
        ISettingDefinition GetByCategoryAndSettingKey(long settingCategoryId, string settingKey);

        /// <summary>
        /// Gets setting for add schedule.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="settingUsage">The setting usage.</param>
        /// <returns>A list of setting definitions for add schedule.</returns>
        IEnumerable<ISettingDefinition> GetSettingForAddSchedule(SettingCategory category, ISettingUsage settingUsage);
    }
}
