/*
 * Declares two contracts: one for setting definitions with their categories and usages, and one
 * for application-wide and per-user values of a definition. A definition needs a data type, a
 * category and a usage record, so those are obtained first, and values are then stored against the
 * definition.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Results;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface ISettingsSeedingOperations {

        #region SettingDefinitions

        /// <summary>
        /// Only the first five arguments are required; the rest default to no description, null not
        /// allowed, not admin-only, no order, not a schedule identifier, no condition and not
        /// mandatory.
        /// </summary>
        SettingDefinitionsRecord GetOrCreateSettingDefinition(
            string settingKey,
            string defaultValue,
            DataTypesRecord dataType,
            SettingCategoriesRecord settingCategory,
            SettingUsagesRecord settingUsage,
            string description = null,
            bool allowNull = false,
            bool onlyForTechnicalAdmin = false,
            int? displayOrder = null,
            bool isScheduleIdentifier = false,
            long? conditionID = null,
            string conditionValue = null,
            bool isMandatory = false);

        /// <summary>
        /// The category argument is optional and defaults to null.
        /// </summary>
        SettingDefinitionsRecord GetSettingDefinition(string settingKey, SettingUsagesRecord settingUsage, SettingCategoriesRecord settingCategory = null);

        #endregion

        #region SettingCategories

        SettingCategoriesRecord GetOrCreateSettingCategory(string categoryKey, string description);

        SettingCategoriesRecord GetSettingCategory(string categoryName);

        #endregion

        #region SettingUsages

        SettingUsagesRecord GetSettingUsage(string usageName);

        SettingUsagesRecord GetOrCreateSettingUsage(string usageName, string description);

        #endregion

    }

    public interface ISettingValuesSeedingOperations {

        ApplicationSettingsRecord GetOrCreateApplicationSettingValue(SettingDefinitionsRecord definition, string value);

        ApplicationSettingsRecord GetApplicationSettingValue(SettingDefinitionsRecord definition);

        UserSettingsRecord GetOrCreateUserSettingValue(SettingDefinitionsRecord definition, UsersRecord user, string value);

        UserSettingsRecord GetUserSettingValue(SettingDefinitionsRecord definition, UsersRecord user);

    }

}
