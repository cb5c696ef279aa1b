using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.Tags;
using CalreVik.Front.BLL.Api;
using CalreVik.Front.UI.Areas.Api.Models.Domain;
using CalreVik.Front.UI.Areas.Api.Models.Field;
using CalreVik.Front.UI.Areas.Api.Models.Tag;
using CalreVik.Front.UI.Areas.Api.Models.Workflow;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using Newtonsoft.Json;

namespace CalreVik.Front.UI.Areas.Api.Models.Metadata
{
    public class ApiMetadataModel
    {
        /// <summary>
        /// Decides which optional properties go into JSON; ForAPI includes reference-data flag,
        /// tracking fields and field values.
        /// </summary>
        [JsonIgnore]
        public ApiSerializePropertyModeEnum SerializePropertyModeEnum { get; set; }
        public long Id { get; set; }
        public string Label { get; set; }
        public bool IsReferenceData { get; set; }
        /// <summary>
        /// Tags linked to the metadata instance
        /// </summary>
        public List<ApiTagModel> Tags { get; set; }

        public ApiDomainModel Domain { get; set; }
        /// <summary>
        /// Represent tracking fields of a metadata instance
        /// </summary>
        public ApiTrackingFieldsModel TrackingFields { get; set; }
        /// <summary>
        /// Current workflow state of the metadata instance
        /// </summary>
        public ApiWorkflowStateModel WorkflowState { get; set; }
        public List<ApiFieldValueModel> FieldValues { get; set; }
        public List<ApiReferenceFieldModel> ParentFields { get; set; }
        /// <summary>
        /// Newtonsoft calls ShouldSerialize methods by naming convention; renaming a property
        /// without its method silently changes output.
        /// </summary>
        public bool ShouldSerializeIsReferenceData()
        {
            return SerializePropertyModeEnum == ApiSerializePropertyModeEnum.COMPLETE;
        }
        public bool ShouldSerializeTrackingFields()
        {
            return SerializePropertyModeEnum == ApiSerializePropertyModeEnum.COMPLETE;
        }
        public bool ShouldSerializeFieldValues()
        {
            return SerializePropertyModeEnum == ApiSerializePropertyModeEnum.COMPLETE;
        }
        /// <summary>
        /// Collections start empty so Load methods can append and empty results serialize as
        /// arrays.
        /// </summary>
        public ApiMetadataModel()
        {
            this.Tags = new List<ApiTagModel>();
            this.FieldValues = new List<ApiFieldValueModel>();
            this.ParentFields = new List<ApiReferenceFieldModel>();
        }

        /// <summary>
        /// Load a model with a limited number of properties
        /// </summary>
        /// <param name="metadataInstance">Metadata Instance</param>
        /// <param name="domain">Domain of the metadata</param>
        /// <param name="language">Language of the user</param>
        /// <param name="serializePropertyMode">Serializer mode</param>
        /// <param name="tagAssignmentManagementService">Tag assignment service</param>
        public void Load(MetadataInstance metadataInstance, IDomain domain, ILanguage language, ApiSerializePropertyModeEnum serializePropertyMode, ITagAssignmentManagementService tagAssignmentManagementService)
        {
            // Set first so later serialization follows the caller's mode; the nested domain always
            // uses ForMobile regardless.
            SerializePropertyModeEnum = serializePropertyMode;
            this.Id = metadataInstance.Id.Value;
            this.Label = metadataInstance.GetMainLabel(language.Id);

            this.Domain = new ApiDomainModel();
            this.Domain.Load(domain, language, ApiSerializePropertyModeEnum.SIMPLE);

            // No workflow state object is built for instances outside a workflow, so WorkflowState
            // stays null.
            if (metadataInstance.StateId.HasValue)
            {
                this.WorkflowState = new ApiWorkflowStateModel();
                this.WorkflowState.Load(metadataInstance.State, language);
            }

            // Tags are loaded per instance, one service call per metadata.
            var tags = tagAssignmentManagementService.GetTagsForMetadataId(metadataInstance.Id.Value);

            foreach (var tag in tags)
            {
                var apiTagModel = new Front.UI.Areas.Api.Models.Tag.ApiTagModel()
                {
                    Id = tag.Id.Value,
                    Label = tag.GetLabel(language)
                };
                this.Tags.Add(apiTagModel);
            }
        }


        /// <summary>
        /// Load the model with all its properties and field values for a specific language
        /// </summary>
        /// <param name="metadataInstance">Metadata instance</param>
        /// <param name="userId">User Id</param>
        /// <param name="domain">Domain of the metadata instance</param>
        /// <param name="language">Language of the mobile device</param>
        /// <param name="fallBackLanguage">Language to use for the Fall back</param>
        /// <param name="serializePropertyMode">To specify when the serialization is for Api or for internal transaction of information</param>
        /// <param name="tagAssignmentManagementService">Tag assignment service to get metadata instance tags</param>
        /// <param name="userService">User Service</param>
        /// <param name="userSettingService">User Setting Service</param>
        /// <param name="settingDefinitionTimeZone">Setting definition for Time Zone</param>
        /// <param name="fieldValueEvaluator">Field Value Evaluator</param>
        /// <param name="dataTypeConversionManager">Data type conversion manager</param>
        /// <param name="parents">Parents of the metadata</param>
        /// <param name="referenceFields">Reference fields</param>
        /// <param name="domainRoleMetadataRights">User Metadata right</param>
        public void LoadComplete(MetadataInstance metadataInstance, long userId, IDomain domain, ILanguage language, ILanguage fallBackLanguage, ApiSerializePropertyModeEnum serializePropertyMode, ITagAssignmentManagementService tagAssignmentManagementService, IUserService userService, IUserSettingService userSettingService,
            ISettingDefinition settingDefinitionTimeZone, IFieldValueEvaluator fieldValueEvaluator, IDataTypeConversionManager dataTypeConversionManager, Dictionary<int, List<MetadataInstance>> parents, List<CalreVik.BLL.Core.Entities.Meta.Field> referenceFields, List<DomainRoleMetadataRights> domainRoleMetadataRights)
        {
            // Builds the limited model first, then adds the read-restricted parts.
            this.Load(metadataInstance, domain, language, serializePropertyMode, tagAssignmentManagementService);

            // Picks the neutral culture whose two-letter code matches the language ISO name,
            // case-insensitively; null if none matches, passed on as is.
            var cultureInfo = CultureInfo.GetCultures(CultureTypes.NeutralCultures).Where(c => c.TwoLetterISOLanguageName.ToLower() == language.ISOName.ToLower()).FirstOrDefault();

            this.IsReferenceData = metadataInstance.FieldValues.GetReferenceDataFieldValue();

            this.TrackingFields = new ApiTrackingFieldsModel();
            this.TrackingFields.Load(metadataInstance, userService, userSettingService, settingDefinitionTimeZone, cultureInfo);

            // Values in the user's language, with the fallback language covering fields lacking a
            // translation.
            var fieldValues = metadataInstance.FieldValues.GetListForLanguage(language.Id.Value, fallBackLanguage.Id.Value);

            // Field categories readable by the user for this instance's metadata type and domain.
            // Lazy, so it is re-evaluated on each Contains check below.
            var allowReadFieldCategories = domainRoleMetadataRights.Where(drmr => drmr.AllowRead && drmr.MetadataTypeId == metadataInstance.MetadataTypeId && drmr.DomainId == domain.Id).Select(drmr => drmr.FieldCategoryId).Distinct();

            // Field values in categories without a read right are dropped, not just hidden.
            fieldValues = fieldValues.Where(fv => allowReadFieldCategories.Contains(fv.Field.FieldCategoryId));

            foreach (FieldValue fv in fieldValues)
            {
                var apiFieldValueModel = new ApiFieldValueModel();
                apiFieldValueModel.Load(fv, language, userId, fieldValueEvaluator, dataTypeConversionManager, userSettingService, settingDefinitionTimeZone, cultureInfo);

                this.FieldValues.Add(apiFieldValueModel);
            }

            // Parent fields are only built when parents and reference fields are both supplied;
            // otherwise ParentFields stays empty.
            if (parents.Any() && referenceFields.Any())
            {
                // The same read rights as field values apply to reference fields.
                referenceFields = referenceFields.Where(rf => allowReadFieldCategories.Contains(rf.FieldCategoryId)).ToList();

                foreach (CalreVik.BLL.Core.Entities.Meta.Field rf in referenceFields)
                {
                    // Only parent-reference fields are exposed here; other reference data types
                    // are skipped.
                    if (rf.DataType.IsParentReferenceField() && metadataInstance is not null)
                    {
                        var apiReferenceFieldModel = new ApiReferenceFieldModel();
                        apiReferenceFieldModel.Load(rf, language, ApiSerializePropertyModeEnum.SPECIFIC);
                        // The referenced instance id comes back through the out parameter and goes
                        // alongside the value.
                        apiReferenceFieldModel.Value = fieldValueEvaluator.GetReferenceFieldValueForApi(rf, parents, language, out long? referencedItemId);
                        apiReferenceFieldModel.MetadataInstanceIdReferenced = referencedItemId;

                        this.ParentFields.Add(apiReferenceFieldModel);
                    }
                }
            }
        }
    }
}
