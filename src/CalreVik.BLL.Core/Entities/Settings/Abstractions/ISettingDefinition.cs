/*
 * Defines a setting by its key, category, usage and data type. The last three are set by nullable
 * id and read back as get-only objects. It also has a string default, nullability and mandatory
 * flags, and a condition pairing another nullable definition id with a string value.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Core.Entities.Settings.Abstractions
{
    public interface ISettingDefinition : IValidatable, ITranslatableEntity, IHaveDisplayOrder
    {
        long? SettingCategoryId { get; set; }
        bool OnlyForTechnicalAdmin { get; set; }
        long? DataTypeId { get; set; }
        string SettingKey { get; set; }
        bool IsScheduleIdentifier { get; set; }
        bool AllowNullValue { get; set; }
        string DefaultValue { get; set; }

        DataType DataType { get; }
        SettingUsage SettingUsage { get; }
        SettingCategory SettingCategory { get; }
        long? SettingUsageId { get; set; }
        string InternalDescription { get; set; }
        long? ConditionSettingDefinitionId { get; set; }
        string ConditionSettingDefinitionValue { get; set; }
        bool IsMandatory { get; set; }

        /// <summary>
        /// GetDescription takes no language argument, unlike the field and metadata description
        /// methods, which accept an optional ILanguage.
        /// </summary>
        string GetDescription();
    }
}
