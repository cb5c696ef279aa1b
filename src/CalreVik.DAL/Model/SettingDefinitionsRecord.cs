/*
 * Defines one setting: its key string, data type, category and usage ids, default value, null and
 * mandatory flags, and an optional condition on another setting definition with a value for it.
 * Application, schedule and user settings hang off a definition through three collections that
 * start empty, and the zero key drives IsNew.
 */
using CalreVik.Framework.DAL.Types;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("SettingDefinitionsRecord Id={SettingDefinitionId}")]
    public class SettingDefinitionsRecord : IKeyedEntity
    {
        public SettingDefinitionsRecord()
        {
            ScheduleSettings = new HashSet<ScheduleSettingsRecord>();
            UserSettings = new HashSet<UserSettingsRecord>();
            // SettingDefinitions, the fourth collection, is not set here and is null on a new
            // instance until assigned.
            ApplicationSettings = new HashSet<ApplicationSettingsRecord>();
        }

        public long SettingDefinitionId { get; set; }
        public long SettingCategoryId { get; set; }
        public long SettingUsageId { get; set; }
        public long DataTypeId { get; set; }
        public string SettingKey { get; set; }
        public bool AllowNullValue { get; set; }
        /// <summary>
        /// DefaultValue is a string whatever the DataTypeId, so the caller must convert it to read
        /// it as another type.
        /// </summary>
        public string DefaultValue { get; set; }
        public string InternalDescription { get; set; }
        public bool OnlyForTechnicalAdmin { get; set; }
        public int? DisplayOrder { get; set; }
        public bool IsScheduleIdentifier { get; set; }
        /// <summary>
        /// The condition refers to another record of this same type, through this id and the
        /// ConditionSettingDefinition navigation; a null id leaves the definition without one.
        /// </summary>
        public long? ConditionSettingDefinitionId { get; set; }
        public bool IsMandatory { get; set; }
        public string ConditionSettingDefinitionValue { get; set; }

        public virtual SettingDefinitionsRecord ConditionSettingDefinition { get; set; }
        public virtual DataTypesRecord DataTypes { get; set; }
        public virtual SettingCategoriesRecord SettingCategories { get; set; }
        public virtual SettingUsagesRecord SettingUsages { get; set; }
        public virtual ICollection<ApplicationSettingsRecord> ApplicationSettings { get; set; }
        public virtual ICollection<ScheduleSettingsRecord> ScheduleSettings { get; set; }
        public virtual ICollection<UserSettingsRecord> UserSettings { get; set; }
        public virtual ICollection<SettingDefinitionsRecord> SettingDefinitions { get; set; }


        public bool IsNew
        {
            get
            {
                return (EntityId == null);
            }
        }

        public long? EntityId
        {
            get { return SettingDefinitionId == 0 ? (long?)null : SettingDefinitionId; }
        }
    }
}
