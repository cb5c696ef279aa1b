/*
 * Converts setting definition rows into the ISettingDefinition abstraction and back. Map always
 * creates a concrete SettingDefinition with four injected services: data types, categories, usages
 * and translations. MapToInstance and ReverseMapToInstance work against the interface, so any
 * implementation can be filled or read. The reverse direction requires a category, a usage and a
 * data type id, while the condition fields and the remaining columns pass through unchanged.
 */
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Settings
{
    /// <summary>
    /// Maps SettingDefinitionsRecord rows to SettingDefinition entities and back.
    /// </summary>
    public class SettingDefinitionsRecordDALToBLLMapper : BaseMapper<SettingDefinitionsRecord, ISettingDefinition>
    {
        private readonly IDataTypeService _dataTypeService;
        private readonly ISettingCategoryService _settingCategoryService;
        private readonly ISettingUsageService _settingUsageService;
        private readonly IEntityTranslationProvider _entityTranslationProvider;

        public SettingDefinitionsRecordDALToBLLMapper(IDataTypeService dataTypeService, ISettingCategoryService settingCategoryService, ISettingUsageService settingUsageService, IEntityTranslationProvider entityTranslationProvider)
        {
            _dataTypeService = dataTypeService;
            _settingCategoryService = settingCategoryService;
            _settingUsageService = settingUsageService;
            _entityTranslationProvider = entityTranslationProvider;
        }

        public override ISettingDefinition Map(SettingDefinitionsRecord source)
        {
            // The four services are bound to the entity at construction. A definition filled
            // through MapToInstance on an instance made elsewhere gets none of them from this
            // mapper.
            var target = new SettingDefinition(_dataTypeService, _settingCategoryService, _settingUsageService, _entityTranslationProvider);
            MapToInstance(source, target);
            return target;
        }

        public override SettingDefinitionsRecord ReverseMap(ISettingDefinition source)
        {
            var target = new SettingDefinitionsRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        /// <summary>
        /// The target is typed as the interface, so MapToInstance works for every
        /// ISettingDefinition and not only for the SettingDefinition that Map creates.
        /// </summary>
        public override void MapToInstance(SettingDefinitionsRecord source, ISettingDefinition target)
        {
            target.Id = source.SettingDefinitionId;
            target.SettingCategoryId = source.SettingCategoryId;
            target.SettingUsageId = source.SettingUsageId;
            target.DataTypeId = source.DataTypeId;
            target.SettingKey = source.SettingKey;
            target.AllowNullValue = source.AllowNullValue;
            target.DefaultValue = source.DefaultValue;
            target.InternalDescription = source.InternalDescription;
            target.OnlyForTechnicalAdmin = source.OnlyForTechnicalAdmin;
            target.DisplayOrder = source.DisplayOrder;
            target.IsScheduleIdentifier = source.IsScheduleIdentifier;
            // ConditionSettingDefinitionId and ConditionSettingDefinitionValue are copied
            // independently. Nothing here checks that the value is set whenever the id is, or that
            // the id refers to an existing definition.
            target.ConditionSettingDefinitionId = source.ConditionSettingDefinitionId;
            target.IsMandatory = source.IsMandatory;
            target.ConditionSettingDefinitionValue = source.ConditionSettingDefinitionValue;
        }

        public override void ReverseMapToInstance(ISettingDefinition source, SettingDefinitionsRecord target)
        {
            if (source.Id.HasValue)
            {
                // A definition without an Id leaves SettingDefinitionId at its default, so the
                // record is treated as new.
                target.SettingDefinitionId = source.Id.Value;
            }

            // These three ids are nullable on the entity, and .Value throws
            // InvalidOperationException if any is missing. A definition needs a category, a usage
            // and a data type before it can be mapped back.
            target.SettingCategoryId = source.SettingCategoryId.Value;
            target.SettingUsageId = source.SettingUsageId.Value;
            target.DataTypeId = source.DataTypeId.Value;
            target.SettingKey = source.SettingKey;
            target.AllowNullValue = source.AllowNullValue;
            target.DefaultValue = source.DefaultValue;
            target.InternalDescription = source.InternalDescription;
            target.OnlyForTechnicalAdmin = source.OnlyForTechnicalAdmin;
            target.DisplayOrder = source.DisplayOrder;
            target.IsScheduleIdentifier = source.IsScheduleIdentifier;
            // Unlike the ids above, the condition id is copied without .Value, so a definition
            // without a condition maps back without error.
            target.ConditionSettingDefinitionId = source.ConditionSettingDefinitionId;
            target.IsMandatory = source.IsMandatory;
            target.ConditionSettingDefinitionValue = source.ConditionSettingDefinitionValue;
        }
    }
}
