/*
 * Maps a metadata Field entity to an API model whose JSON content depends on a serialize mode.
 * Load stores the mode first, then fills the base id, internal name and label, the data type, and
 * either the top-level mandatory flag or, in Complete mode, the descriptions, the category and the
 * nested properties model. Newtonsoft.Json calls the ShouldSerialize methods, which read that
 * stored mode to leave out members the mode does not cover.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.BLL.Api;
using CalreVik.Front.UI.Areas.Api.Models.Domain;
using Newtonsoft.Json;

namespace CalreVik.Front.UI.Areas.Api.Models.Field
{
	public class ApiFieldModel : ApiModelBase
	{
		// Properties

		public string InternalDescription { get; set; }

		public string Description { get; set; }

		public ApiFieldDataTypeModel DataType { get; set; }

		public ApiFieldCategoryModel FieldCategory { get; set; }

		public ApiFieldPropertiesModel Properties { get; set; }

		public bool IsMandatory { get; set; }

		// Methods

		public bool ShouldSerializeInternalDescription() => SerializePropertyModeEnum == ApiSerializePropertyModeEnum.Complete;

		public bool ShouldSerializeDescription() => SerializePropertyModeEnum == ApiSerializePropertyModeEnum.Complete;

		/// <summary>
		/// The data type is emitted in both IdAndInternalName and Complete modes, unlike the other
		/// members here, which need Complete.
		/// </summary>
		public bool ShouldSerializeDataType() => SerializePropertyModeEnum == ApiSerializePropertyModeEnum.IdAndInternalName || SerializePropertyModeEnum == ApiSerializePropertyModeEnum.Complete;

		public bool ShouldSerializeFieldCategory() => SerializePropertyModeEnum == ApiSerializePropertyModeEnum.Complete;

		public bool ShouldSerializeProperties() => SerializePropertyModeEnum == ApiSerializePropertyModeEnum.Complete;

		/// <summary>
		/// The top-level mandatory flag appears only in IdAndInternalName mode; in Complete mode
		/// the same flag is carried inside Properties.
		/// </summary>
		public bool ShouldSerializeIsMandatory() => SerializePropertyModeEnum == ApiSerializePropertyModeEnum.IdAndInternalName;

		public ApiFieldModel() : base()
		{
			// Created here so that Load can fill it in place.
			Properties = new ApiFieldPropertiesModel();
		}

		// Methods
		public void Load(CalreVik.BLL.Core.Entities.Meta.Field field, ILanguage language, ApiSerializePropertyModeEnum serializePropertyMode, IFieldCategoryService fieldCategoryService = null, IWeightService weightService = null)
		{
			// Stored first because every ShouldSerialize method reads it during serialization.
			SerializePropertyModeEnum = serializePropertyMode;

			Id = field.Id;
			InternalName = field.InternalName;
			Label = field.GetLabel(language);

			if (field.DataType != null)
			{
				DataType = new ApiFieldDataTypeModel()
				{
					Id = field.DataType.Id,
					InternalName = field.DataType.InternalName,
					Label = field.DataType.GetLabel(language)
				};
			}

			if (serializePropertyMode == ApiSerializePropertyModeEnum.Complete)
			{
				InternalDescription = field.InternalDescription;
				Description = field.GetDescription(language);

				// Complete mode requires a non-null fieldCategoryService and a field with a
				// category id, since .Value is read directly; if no category is found,
				// FieldCategory stays null.
				FieldCategory fieldCategory = fieldCategoryService.GetById(field.FieldCategoryId.Value);

				if (fieldCategory != null)
				{
					FieldCategory = new ApiFieldCategoryModel()
					{
						Id = fieldCategory.Id,
						InternalName = fieldCategory.InternalName,
						Label = fieldCategory.GetLabel(language),
						IsVisible = fieldCategory.IsVisible
					};
				}

				// weightService must be non-null in Complete mode, because LoadFromField calls it
				// unconditionally.
				Properties.LoadFromField(field, weightService);
			}
			else if (serializePropertyMode == ApiSerializePropertyModeEnum.IdAndInternalName)
			{
				IsMandatory = field.IsMandatory;
			}
		}
	}
}
