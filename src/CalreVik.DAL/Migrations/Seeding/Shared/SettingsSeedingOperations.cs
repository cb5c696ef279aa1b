/*
 * Seeds setting metadata. Categories and usages are fetched by internal name or inserted, and
 * setting definitions are keyed by setting key, usage and category, so the category and usage
 * records must exist before their definitions. Unlike the insert-only helpers,
 * GetOrCreateSettingDefinition also brings an existing definition in line with the passed default,
 * flags, display order and condition, saving only when something differs. The returned definitions
 * carry the SettingDefinitionId that setting value seeding reads.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;

using NLog;
namespace CalreVik.DAL.Migrations.Seeding.Shared
{
    public class SettingsSeedingOperations : ISettingsSeedingOperations
    {
        private readonly ISettingDefinitionsRecordRepository _settingDefinitionsRepository;
        private readonly ISettingCategoriesRecordRepository _categoriesRepository;
        private readonly ISettingUsagesRecordRepository _settingUsagesRepository;
        private readonly IDataTypeSeedingOperations _dataTypeOperations;

        public SettingsSeedingOperations(ISettingDefinitionsRecordRepository settingDefinitionsRepository,
               ISettingCategoriesRecordRepository categoriesRepository,
               ISettingUsagesRecordRepository settingUsagesRepository,
               IDataTypeSeedingOperations dataTypeOperations)
        {
            _settingDefinitionsRepository = settingDefinitionsRepository;
            _categoriesRepository = categoriesRepository;
            _settingUsagesRepository = settingUsagesRepository;
            _dataTypeOperations = dataTypeOperations;

        }

        /// <summary>
        /// The lookup key is settingKey plus the usage and category ids, so the same key under
        /// another usage or category is a separate definition. settingUsage is dereferenced on
        /// every call; settingCategory and dataType are dereferenced only on insert.
        /// </summary>
        public SettingDefinitionsRecord GetOrCreateSettingDefinition(string settingKey, string defaultValue, DataTypesRecord dataType, SettingCategoriesRecord settingCategory, SettingUsagesRecord settingUsage, string description = null, bool allowNull = false, bool onlyForTechnicalAdmin = false, int? displayOrder = null, bool isScheduleIdentifier = false, long? conditionID = null, string conditionValue = null, bool isMandatory = false)
        {
            var definition = GetSettingDefinition(settingKey, settingUsage, settingCategory);

            if (definition == null)
            {
                Logger.Debug($"Creation of new ApplicationSetting {settingKey}");
                definition = new SettingDefinitionsRecord();
                definition.SettingCategoryId = settingCategory.SettingCategoryId;
                definition.SettingUsageId = settingUsage.SettingUsageId;
                definition.SettingKey = settingKey;
                definition.DataTypeId = dataType.DataTypeId;
                definition.InternalDescription = description;
                definition.OnlyForTechnicalAdmin = onlyForTechnicalAdmin;
                definition.DefaultValue = defaultValue;
                definition.AllowNullValue = allowNull;
                definition.DisplayOrder = displayOrder;
                definition.IsScheduleIdentifier = isScheduleIdentifier;
                definition.ConditionSettingDefinitionId = conditionID;
                definition.ConditionSettingDefinitionValue = conditionValue;
                definition.IsMandatory = isMandatory;
                _settingDefinitionsRepository.Save(definition);
            }
            else
            {
                // Only these eight fields are compared and rewritten; the description, data type,
                // category and usage of an existing definition stay as stored. Example: a stored
                // DefaultValue "10" and a call with "20", all else equal, triggers one Save with
                // every tracked field reassigned. A call with identical values makes no Save.
                if (definition.DefaultValue != defaultValue || definition.DisplayOrder != displayOrder || definition.AllowNullValue != allowNull ||
                    definition.OnlyForTechnicalAdmin != onlyForTechnicalAdmin || definition.IsScheduleIdentifier != isScheduleIdentifier ||
                    definition.ConditionSettingDefinitionId != conditionID || definition.ConditionSettingDefinitionValue != conditionValue ||
                    definition.IsMandatory != isMandatory)
                {
                    definition.DefaultValue = defaultValue;
                    definition.AllowNullValue = allowNull;
                    definition.DisplayOrder = displayOrder;
                    definition.OnlyForTechnicalAdmin = onlyForTechnicalAdmin;
                    definition.IsScheduleIdentifier = isScheduleIdentifier;
                    definition.ConditionSettingDefinitionId = conditionID;
                    definition.ConditionSettingDefinitionValue = conditionValue;
                    definition.IsMandatory = isMandatory;
                    _settingDefinitionsRepository.Save(definition);
                }
            }
            return definition;
        }

        /// <summary>
        /// A null category is passed on as a null category id; how that narrows the match is
        /// decided by GetByKeyAndUsage.
        /// </summary>
        public SettingDefinitionsRecord GetSettingDefinition(string settingKey, SettingUsagesRecord settingUsage, SettingCategoriesRecord? settingCategory = null)
        {
            return _settingDefinitionsRepository.GetByKeyAndUsage(settingKey, settingUsage.SettingUsageId, settingCategory?.SettingCategoryId);
        }

        /// <summary>
        /// Insert-only: an existing category keeps its stored description even if a different one
        /// is passed.
        /// </summary>
        public SettingCategoriesRecord GetOrCreateSettingCategory(string categoryKey, string description)
        {
            SettingCategoriesRecord category = GetSettingCategory(categoryKey);
            if (category == null)
            {
                Logger.Debug($"Creation of new SettingCategory {categoryKey}");
                category = new SettingCategoriesRecord();
                category.InternalName = categoryKey;
                category.InternalDescription = description;
                _categoriesRepository.Save(category);
            }
            return category;
        }

        public SettingCategoriesRecord GetSettingCategory(string categoryName)
        {
            return _categoriesRepository.GetByInternalName(categoryName);
        }

        /// <summary>
        /// Same insert-only pattern as categories, keyed by the usage internal name; the
        /// description is used only when a new usage is created.
        /// </summary>
        public SettingUsagesRecord GetOrCreateSettingUsage(string usageKey, string description)
        {
            SettingUsagesRecord usage = GetSettingUsage(usageKey);
            if (usage == null)
            {
                Logger.Debug($"Creation of new SettingUsage {usageKey}");
                usage = new SettingUsagesRecord();
                usage.InternalName = usageKey;
                usage.InternalDescription = description;
                _settingUsagesRepository.Save(usage);
            }
            return usage;
        }

        public SettingUsagesRecord GetSettingUsage(string usageName)
        {
            return _settingUsagesRepository.GetByInternalName(usageName);
        }

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}
