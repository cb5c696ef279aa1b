/*
 * Builds the JSON view of one association instance for a given user and language. Load first
 * records the serialize mode and copies ids and flags. It then takes the instance's field values
 * for the language, with fallback, drops those in the internal field category and converts each
 * through ApiFieldValueModel.Load. Next, each supplied metadata instance that is an element of
 * this association becomes a labelled entry, flagged when it sits on the definition's
 * reference-data link termination. The stored mode only hides AssociationDefinitionId, and only in
 * SPECIFIC mode.
 */
using Newtonsoft.Json;

namespace CalreVik.Front.UI.Areas.Api.Models.AssociationInstance
{
    using BLL = CalreVik.BLL;

    public class ApiAssociationInstanceModel
    {
        [JsonIgnore]
        public Front.BLL.Api.ApiSerializePropertyModeEnum SerializePropertyModeEnum { get; set; }
        [JsonProperty(Order = -2)]
        public long? Id { get; set; }
        public long? AssociationDefinitionId { get; set; }
        public bool IsDataQuality { get; set; }
        public bool IsReferenceData { get; set; }
        public List<Field.ApiFieldValueModel> FieldValues { get; set; }
        public List<Metadata.ApiMetadataForAssociationModel> MetadataInstances { get; set; }
        /// <summary>
        /// Json.NET hook: AssociationDefinitionId is written in every mode except SPECIFIC.
        /// </summary>
        public bool ShouldSerializeAssociationDefinitionId()
        {
            return SerializePropertyModeEnum != Front.BLL.Api.ApiSerializePropertyModeEnum.SPECIFIC;
        }


        public ApiAssociationInstanceModel()
        {
            FieldValues = new List<Field.ApiFieldValueModel>();
            MetadataInstances = new List<Metadata.ApiMetadataForAssociationModel>();
        }

        public void Load(BLL.Core.Entities.Associations.AssociationInstance associationInstance, List<BLL.Core.Entities.Meta.MetadataInstance> metadataInstancesAssociated, long userId, BLL.Core.Entities.Globalization.ILanguage language, BLL.Core.Entities.Globalization.ILanguage fallBackLanguage, Front.BLL.Api.ApiSerializePropertyModeEnum serializePropertyMode, BLL.Core.Services.Abstractions.Settings.IUserSettingService userSettingService, BLL.Core.Entities.Settings.Abstractions.ISettingDefinition settingDefinitionTimeZone, BLL.Services.FieldValues.IFieldValueEvaluator fieldValueEvaluator, BLL.Core.Utilities.DataTypes.Abstractions.IDataTypeConversionManager dataTypeConversionManager, long internalFieldCategory)
        {
            SerializePropertyModeEnum = serializePropertyMode;
            // These Value reads require the instance id and definition id to be set; reading Value
            // on an empty nullable throws.
            Id = associationInstance.Id!.Value;
            AssociationDefinitionId = associationInstance.AssociationDefinitionId!.Value;
            IsDataQuality = associationInstance.AssociationDefinition.IsDataQuality;
            IsReferenceData = associationInstance.FieldValues.GetReferenceDataFieldValue();
            // Finds a neutral culture by two-letter name, ignoring case, e.g. ISOName "FR" finds
            // "fr". With no match it stays null and is still passed to every field value.
            System.Globalization.CultureInfo? cultureInfo = System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.NeutralCultures).Where(c => c.TwoLetterISOLanguageName.ToLower() == language.ISOName.ToLower()).FirstOrDefault();
            IEnumerable<BLL.Core.Entities.Meta.FieldValue> fieldValues = associationInstance.FieldValues.GetListForLanguage(language.Id!.Value, fallBackLanguage.Id!.Value);
            // Drops values whose field is in the internal category, then materializes the list so
            // the filter runs once before the loop.
            fieldValues = fieldValues.Where(fv => fv.Field.FieldCategoryId != internalFieldCategory).ToList();
            foreach (var item in fieldValues)
            {
                Field.ApiFieldValueModel apiFieldValueModel = new Field.ApiFieldValueModel();

                apiFieldValueModel.Load(item, language, userId, fieldValueEvaluator, dataTypeConversionManager, userSettingService, settingDefinitionTimeZone, cultureInfo);
                FieldValues.Add(apiFieldValueModel);
            }

            // Read once outside the loop because it is the same for every element.
            long? referenceLinkTerminationId = associationInstance.AssociationDefinition.ReferenceDataLinkTerminationId;

            foreach (BLL.Core.Entities.Meta.MetadataInstance metadataInstance in metadataInstancesAssociated)
            {
                // Metadata instances that are not elements of this association are skipped; when
                // several elements match, only the first is used.
                BLL.Core.Entities.Associations.AssociationInstanceElement? associationInstanceElement = associationInstance.InstanceElements.FirstOrDefault(ie => ie.MetadataId == metadataInstance.Id);
                if (associationInstanceElement is not null)
                {
                    var elementDefinition = associationInstanceElement.ElementDefinition;
                    // e.g. reference termination 7 flags only elements whose link termination id
                    // is 7.
                    bool isReferenceData = elementDefinition.AssociationLinkTerminationId == referenceLinkTerminationId;
                    string? linkTerminationLabel = elementDefinition.AssociationLinkTermination.GetLabel(language);
                    Metadata.ApiMetadataForAssociationModel apiMetadataElementInstanceModel = new Metadata.ApiMetadataForAssociationModel
                    {
                        Id = metadataInstance.Id!.Value,
                        Label = metadataInstance.GetMainLabel(language.Id!.Value),
                        LinkTerminationLabel = linkTerminationLabel,
                        AsReferenceDataForAssociation = isReferenceData
                    };
                    MetadataInstances.Add(apiMetadataElementInstanceModel);
                }
            }
        }

    }
}
