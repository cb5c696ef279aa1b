/*
 * Builds a field view whose emitted members depend on the serialization mode that Load records.
 * Load always copies the id, internal name and language label, plus the data type when the field
 * has one. COMPLETE mode adds the descriptions, the category fetched through the category service
 * and the detailed properties, while SIMPLE mode adds only the mandatory flag. The ShouldSerialize
 * methods emit just the members each mode fills.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.BLL.Api;

namespace CalreVik.Front.UI.Areas.Api.Models.Field
{
    public class ApiFieldModel : ApiModelBase
    {
        public string? InternalDescription { get; set; }

        public string? Description { get; set; }

        public ApiFieldDataTypeModel? DataType { get; set; }

        public ApiFieldCategoryModel? FieldCategory { get; set; }

        public ApiFieldPropertiesModel Properties { get; set; }

        public bool IsMandatory { get; set; }

        public bool ShouldSerializeInternalDescription()
        {
            return base.SerializePropertyModeEnum == ApiSerializePropertyModeEnum.COMPLETE;
        }

        public bool ShouldSerializeDescription()
        {
            return base.SerializePropertyModeEnum == ApiSerializePropertyModeEnum.COMPLETE;
        }

        /// <summary>
        /// DataType is filled in every mode when the field has one, but it is emitted only in
        /// SIMPLE or COMPLETE mode.
        /// </summary>
        public bool ShouldSerializeDataType()
        {
            return base.SerializePropertyModeEnum == ApiSerializePropertyModeEnum.SIMPLE
                || base.SerializePropertyModeEnum == ApiSerializePropertyModeEnum.COMPLETE;
        }

        public bool ShouldSerializeFieldCategory()
        {
            return base.SerializePropertyModeEnum == ApiSerializePropertyModeEnum.COMPLETE;
        }

        public bool ShouldSerializeProperties()
        {
            return base.SerializePropertyModeEnum == ApiSerializePropertyModeEnum.COMPLETE;
        }

        /// <summary>
        /// In COMPLETE mode the mandatory flag is emitted inside Properties instead.
        /// </summary>
        public bool ShouldSerializeIsMandatory()
        {
            return base.SerializePropertyModeEnum == ApiSerializePropertyModeEnum.SIMPLE;
        }

        /// <summary>
        /// Properties starts as an empty object so COMPLETE loading can fill it directly.
        /// </summary>
        public ApiFieldModel()
        {
            Properties = new ApiFieldPropertiesModel();
        }

        /// <summary>
        /// Both services default to null, but COMPLETE mode uses them, so callers of that mode must
        /// pass them; ApiFieldValueModel loads in SIMPLE mode and omits them.
        /// </summary>
        public void Load(CalreVik.BLL.Core.Entities.Meta.Field field, ILanguage language, ApiSerializePropertyModeEnum serializePropertyMode, IFieldCategoryService fieldCategoryService = null, IWeightService weightService = null)
        {
            // Set first so the ShouldSerialize checks, run later, match what was loaded.
            base.SerializePropertyModeEnum = serializePropertyMode;
            base.Id = field.Id;
            base.InternalName = field.InternalName;
            base.Label = field.GetLabel(language);
            CalreVik.BLL.Core.Entities.Meta.DataType? dataType = field.DataType;
            if (dataType != null)
            {
                DataType = new ApiFieldDataTypeModel
                {
                    Id = dataType.Id,
                    InternalName = dataType.InternalName,
                    Label = dataType.GetLabel(language)
                };
            }

            if (serializePropertyMode == ApiSerializePropertyModeEnum.COMPLETE)
            {
                InternalDescription = field.InternalDescription;
                Description = field.GetDescription(language);
                // FieldCategoryId must have a value in COMPLETE mode; a category that is not found
                // leaves FieldCategory null.
                CalreVik.BLL.Core.Entities.Meta.FieldCategory? fieldCategory = fieldCategoryService!.GetById(field.FieldCategoryId.Value, true, false);
                if (fieldCategory != null)
                {
                    FieldCategory = new ApiFieldCategoryModel
                    {
                        Id = fieldCategory.Id,
                        InternalName = fieldCategory.InternalName,
                        Label = fieldCategory.GetLabel(language),
                        IsVisible = fieldCategory.IsVisible
                    };
                }

                Properties.LoadFromField(field, weightService);
            }
            else if (serializePropertyMode == ApiSerializePropertyModeEnum.SIMPLE)
            {
                IsMandatory = field.IsMandatory;
            }
        }
    }
}
