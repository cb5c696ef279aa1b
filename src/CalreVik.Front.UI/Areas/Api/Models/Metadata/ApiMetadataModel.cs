/*
 * Builds the API view of one metadata instance: id, main label, domain, workflow state and tags.
 * Through LoadComplete it adds the reference-data flag, tracking fields, readable field values and
 * parent reference values. LoadComplete runs Load first, then derives a culture from the
 * language's ISO name and passes it to the tracking and field value models. Field values and
 * parent fields are filtered by the read rights the caller supplies for this metadata type and
 * domain. The serialize mode stored by Load drives the ShouldSerialize methods that
 * Newtonsoft.Json uses.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.Tags;
using CalreVik.Front.BLL.Api;
using CalreVik.Front.UI.Areas.Api.Models.Domain;
using CalreVik.Front.UI.Areas.Api.Models.Field;
using CalreVik.Front.UI.Areas.Api.Models.Tag;
using CalreVik.Front.UI.Areas.Api.Models.Workflow;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Api.Models.Metadata
{
	public class ApiMetadataModel
	{
		/// <summary>
		/// Excluded from the JSON; it only steers the ShouldSerialize methods below.
		/// </summary>
		[JsonIgnore]
		public ApiSerializePropertyModeEnum SerializePropertyModeEnum { get; set; }
		public long Id { get; set; }
		public string Label { get; set; }
		public bool IsReferenceData { get; set; }
		public ApiDomainModel Domain { get; set; }
		public ApiWorkflowStateModel WorkflowState { get; set; }
		public List<ApiTagModel> Tags { get; set; }

		public ApiTrackingFieldsModel TrackingFields { get; set; }

		public List<ApiFieldValueModel> FieldValues { get; set; }
		public List<ApiReferenceFieldModel> ParentFields { get; set; }

		// Methods
		public bool ShouldSerializeIsReferenceData() => SerializePropertyModeEnum == ApiSerializePropertyModeEnum.Complete;

		public bool ShouldSerializeTrackingFields() => SerializePropertyModeEnum == ApiSerializePropertyModeEnum.Complete;

		public bool ShouldSerializeFieldValues() => SerializePropertyModeEnum == ApiSerializePropertyModeEnum.Complete;

		public ApiMetadataModel() : base()
		{
			// The lists start empty so that Load and LoadComplete can Add to them, and an instance
			// with no tags or values still serializes empty arrays.
			Tags = new List<ApiTagModel>();
			FieldValues = new List<ApiFieldValueModel>();
			ParentFields = new List<ApiReferenceFieldModel>();
		}

		// Methods
		public void Load(MetadataInstance metadataInstance, IDomain domain, ILanguage language, ApiSerializePropertyModeEnum serializePropertyMode, ITagAssignmentManagementService tagAssignmentManagementService)
		{
			SerializePropertyModeEnum = serializePropertyMode;

			List<CalreVik.BLL.Core.Entities.Tags.Tag> tags;

			// Id.Value requires a saved instance; a null id throws InvalidOperationException
			// before the remaining members are filled.
			Id = metadataInstance.Id.Value;
			Label = metadataInstance.GetMainLabel(language.Id);

			Domain = new ApiDomainModel();
			// The domain is always loaded in IdAndInternalName mode, whatever mode this model
			// uses.
			Domain.Load(domain, language, ApiSerializePropertyModeEnum.IdAndInternalName);

			// Without a state id, WorkflowState stays null; otherwise it is built from the State
			// object.
			if (metadataInstance.StateId != null)
			{
				WorkflowState = new ApiWorkflowStateModel();
				WorkflowState.Load(metadataInstance.State, language);
			}

			// Each assigned tag becomes an id and label pair; every tag id must have a value
			// because of .Value.
			tags = tagAssignmentManagementService.GetTagsForMetadataId(metadataInstance.Id.Value);
			foreach (CalreVik.BLL.Core.Entities.Tags.Tag tag in tags)
			{
				ApiTagModel apiTagModel = new ApiTagModel()
				{
					Id = tag.Id.Value,
					Label = tag.GetLabel(language)
				};
				Tags.Add(apiTagModel);
			}
		}

		/// <summary>
		/// Parents and referenceFields feed the parent fields, and domainRoleMetadataRights decides
		/// which field categories are readable. Load runs first so that the mode and the base
		/// members are set before the Complete-only members.
		/// </summary>
		public void LoadComplete(MetadataInstance metadataInstance, long userId, IDomain domain, ILanguage language, ILanguage fallBackLanguage, ApiSerializePropertyModeEnum serializePropertyMode, ITagAssignmentManagementService tagAssignmentManagementService, IUserService userService, IUserSettingService userSettingService, ISettingDefinition settingDefinitionTimeZone, IFieldValueEvaluator fieldValueEvaluator, IDataTypeConversionManager dataTypeConversionManager, Dictionary<int, List<MetadataInstance>> parents, List<CalreVik.BLL.Core.Entities.Meta.Field> referenceFields, List<DomainRoleMetadataRights> domainRoleMetadataRights)
		{
			IEnumerable<FieldValue> fieldValues;
			IEnumerable<long?> allowReadFieldCategories;

			Load(metadataInstance, domain, language, serializePropertyMode, tagAssignmentManagementService);

			// Picks the neutral culture whose two-letter ISO code matches the language's ISO name,
			// ignoring case; for example, ISOName "FR" matches the neutral "fr" culture. With no
			// match, cultureInfo is null and that null is passed on to the tracking and field
			// value models.
			System.Globalization.CultureInfo cultureInfo = System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.NeutralCultures).Where(c => c.TwoLetterISOLanguageName.ToLower() == language.ISOName.ToLower()).FirstOrDefault();

			// Is reference data

			IsReferenceData = metadataInstance.FieldValues.GetReferenceDataFieldValue();

			// TrackingFields

			TrackingFields = new ApiTrackingFieldsModel();
			TrackingFields.Load(metadataInstance, userService, userSettingService, settingDefinitionTimeZone, cultureInfo);

			// FieldValues

			fieldValues = metadataInstance.FieldValues.GetListForLanguage(language.Id.Value, fallBackLanguage.Id.Value);

			// Collects the distinct category ids that have read rights for this instance's
			// metadata type in this domain. The query is deferred, so it runs again over
			// domainRoleMetadataRights on each Contains call below.
			allowReadFieldCategories = domainRoleMetadataRights
				.Where(drmr => drmr.AllowRead && drmr.MetadataTypeId == metadataInstance.MetadataTypeId && drmr.DomainId == domain.Id)
				.Select(drmr => drmr.FieldCategoryId)
				.Distinct();

			// Keeps a value only when its field's category is readable. With rights for categories
			// 3 and 5, a value in category 7 is dropped; a field with a null category passes only
			// when some right row has a null FieldCategoryId.
			fieldValues = fieldValues
				.Where(fv => allowReadFieldCategories.Contains(fv.Field.FieldCategoryId));

			foreach (FieldValue fieldValue in fieldValues)
			{
				ApiFieldValueModel apiFielValueModel = new ApiFieldValueModel();
				apiFielValueModel.Load(fieldValue, language, userId, fieldValueEvaluator, dataTypeConversionManager, userSettingService, settingDefinitionTimeZone, cultureInfo);
				FieldValues.Add(apiFielValueModel);
			}

			// ParentFields

			long? metadataInstanceIdReferenced = null;

			// Parent fields are built only when both parents and referenceFields are non-empty; a
			// null for either makes Any throw.
			if (parents.Any() && referenceFields.Any())
			{
				// Reference fields are narrowed by the same readable categories as the field
				// values.
				referenceFields = referenceFields.Where(rf => allowReadFieldCategories.Contains(rf.FieldCategoryId)).ToList();

				foreach (CalreVik.BLL.Core.Entities.Meta.Field referenceField in referenceFields)
				{
					// Only data types marked as parent reference fields produce an entry, each
					// loaded in IdOnly mode.
					if (referenceField.DataType.IsParentReferenceField() && metadataInstance != null)
					{
						ApiReferenceFieldModel apiReferenceFieldModel = new ApiReferenceFieldModel();
						apiReferenceFieldModel.Load(referenceField, language, ApiSerializePropertyModeEnum.IdOnly);
						// metadataInstanceIdReferenced is declared once outside the loop and
						// passed by ref, so each call starts from the value left by the previous
						// field; the result is copied to the model right after.
						apiReferenceFieldModel.Value = fieldValueEvaluator.GetReferenceFieldValueForApi(referenceField, parents, language, ref metadataInstanceIdReferenced);
						apiReferenceFieldModel.MetadataInstanceIdReferenced = metadataInstanceIdReferenced;
						ParentFields.Add(apiReferenceFieldModel);
					}
				}
			}
		}
	}
}
