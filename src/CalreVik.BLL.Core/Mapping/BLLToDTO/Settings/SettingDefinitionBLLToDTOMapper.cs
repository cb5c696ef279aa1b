/*
 * Translates setting definitions between the business layer and their DTO, copying fourteen fields
 * in each direction, including the key, data type, category, usage, default value and a
 * conditional-display id and value pair. The mapper is typed to the ISettingDefinition interface,
 * so Map accepts any implementation, while ReverseMap always produces the concrete
 * SettingDefinition. Four services are injected and stored only to be passed to that new entity;
 * neither copy method uses them.
 */
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.DTO.Settings;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Settings
{
    public class SettingDefinitionBLLToDTOMapper : BaseMapper<ISettingDefinition, SettingDefinitionDTO>
    {
        /// <summary>
        /// These four fields are read only in ReverseMap. There they are passed to the
        /// SettingDefinition constructor in the order data type, category, usage, translation
        /// provider, and any change must keep that constructor's order.
        /// </summary>
        private readonly IDataTypeService _dataTypeService;
        private readonly ISettingCategoryService _settingCategoryService;
        private readonly ISettingUsageService _settingUsageService;
        private readonly IEntityTranslationProvider _entityTranslationProvider;

        public SettingDefinitionBLLToDTOMapper(
            IDataTypeService dataTypeService,
            ISettingCategoryService settingCategoryService,
            ISettingUsageService settingUsageService,
            IEntityTranslationProvider entityTranslationProvider)
        {
            _dataTypeService = dataTypeService;
            _settingCategoryService = settingCategoryService;
            _settingUsageService = settingUsageService;
            _entityTranslationProvider = entityTranslationProvider;
        }

        public override SettingDefinitionDTO Map(ISettingDefinition source)
        {
            var target = new SettingDefinitionDTO();
            MapToInstance(source, target);
            return target;
        }

        /// <summary>
        /// Declared to return the interface but builds the concrete class, so a caller that needs
        /// members specific to SettingDefinition must cast the result.
        /// </summary>
        public override ISettingDefinition ReverseMap(SettingDefinitionDTO source)
        {
            var target = new SettingDefinition(
                _dataTypeService,
                _settingCategoryService,
                _settingUsageService,
                _entityTranslationProvider);
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(ISettingDefinition source, SettingDefinitionDTO target)
        {
            target.Id = source.Id;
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
            // The condition pair is copied as a raw id and value. Nothing here checks that the
            // referenced definition exists or that the value fits its type.
            target.ConditionSettingDefinitionId = source.ConditionSettingDefinitionId;
            target.ConditionSettingDefinitionValue = source.ConditionSettingDefinitionValue;
            target.IsMandatory = source.IsMandatory;
        }

        /// <summary>
        /// Takes the interface, so it can refill any ISettingDefinition implementation in place,
        /// not only one created by ReverseMap. All fourteen listed members, including Id, are
        /// overwritten from the DTO.
        /// </summary>
        public override void ReverseMapToInstance(SettingDefinitionDTO source, ISettingDefinition target)
        {
            target.Id = source.Id;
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
            target.ConditionSettingDefinitionId = source.ConditionSettingDefinitionId;
            target.ConditionSettingDefinitionValue = source.ConditionSettingDefinitionValue;
            target.IsMandatory = source.IsMandatory;
        }
    }
}
