/*
 * Holds a field's editing and display flags for the API, copied one to one from the Field entity
 * by LoadFromField, together with the field's weighting resolved through the weight service.
 * ApiFieldModel fills it only in Complete mode.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using Newtonsoft.Json;

namespace CalreVik.Front.UI.Areas.Api.Models.Field
{
	public class ApiFieldPropertiesModel
	{
		public bool IsMainLabel { get; set; }

		/// <summary>
		/// Written to JSON as IsIdentification instead of the property name.
		/// </summary>
		[JsonProperty("IsIdentification")]
		public bool IsPartOfCompositeKey { get; set; }

		public bool IsTranslated { get; set; }

		public bool InsertOnly { get; set; }

		public bool IsEditable { get; set; }

		public bool IsMandatory { get; set; }

		public string InitialValue { get; set; }

		public bool EnableInitialValueUsage { get; set; }

		public bool RefreshInitialValueOnUpdate { get; set; }

		public bool RequireExtendedEdition { get; set; }

		public bool IsVisible { get; set; }

		public bool DisplayInList { get; set; }

		public bool DisplayInAsso { get; set; }

		public bool UserDeletable { get; set; }

		public string ReferenceField { get; set; }

		public bool ApplyAutocomplete { get; set; }

		public ApiFieldWeightModel Weight { get; set; }

		public ApiFieldPropertiesModel() : base()
		{
		}

		// Methods
		public void LoadFromField(CalreVik.BLL.Core.Entities.Meta.Field field, IWeightService weightService)
		{
			IsMainLabel = field.IsMainLabel;
			IsPartOfCompositeKey = field.IsPartOfCompositeKey;
			IsMandatory = field.IsMandatory;
			InsertOnly = field.InsertOnly;
			IsEditable = field.IsEditable;
			IsTranslated = field.IsTranslated;
			IsVisible = field.IsVisible;
			InitialValue = field.InitialValue;
			EnableInitialValueUsage = field.EnableInitialValueUsage;
			RefreshInitialValueOnUpdate = field.RefreshInitialValueOnUpdate;
			RequireExtendedEdition = field.RequireExtendedEdition;
			UserDeletable = field.UserDeletable;
			DisplayInList = field.DisplayInList;
			// These shorter names map from the entity's DisplayInAssociation and
			// ApplyAutoComplete.
			DisplayInAsso = field.DisplayInAssociation;
			ApplyAutocomplete = field.ApplyAutoComplete;
			ReferenceField = field.ReferenceField;

			// A null weighting id is looked up as 0 through GetValueOrDefault, and weightService
			// must not be null; when the service returns null, Weight keeps its null value.
			Weight weight = weightService.GetById(field.WeightingId.GetValueOrDefault());

			if (weight != null)
			{
				Weight = new ApiFieldWeightModel()
				{
					Id = weight.Id,
					InternalName = weight.InternalName,
					Label = weight.GetLabel()
				};
			}
		}
	}
}
