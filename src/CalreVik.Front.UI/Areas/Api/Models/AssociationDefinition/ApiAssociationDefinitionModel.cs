
/*
 * Builds a JSON-ready view of an association definition for one language, and lets Newtonsoft.Json
 * decide for each property whether to write it. Load copies the definition's id, labels and flags,
 * and turns each element definition into a detailed metadata-type entry. Load also stores
 * SerializePropertyModeEnum, which drives the ShouldSerialize methods. COMPLETE writes the four
 * flags and the detailed list. SPECIFIC writes only MetadataTypes. Id, Label and LinkTypeLabel
 * have no such check and are written in every mode.
 */
namespace CalreVik.Front.UI.Areas.Api.Models.AssociationDefinition
{
    using BLL = CalreVik.BLL;

    public class ApiAssociationDefinitionModel
    {

        /// <summary>
        /// Kept out of the JSON; it only steers the ShouldSerialize methods below, so it must be
        /// set before serializing, which Load does.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public Front.BLL.Api.ApiSerializePropertyModeEnum SerializePropertyModeEnum { get; set; }
        /// <summary>
        /// Order -2 places Id and Label ahead of properties without an explicit order in the
        /// output.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(Order = -2)]
        public long? Id { get; set; }
        [Newtonsoft.Json.JsonProperty(Order = -2)]
        public string? Label { get; set; }
        public string? LinkTypeLabel { get; set; }
        public bool IsDataQuality { get; set; }
        public bool UserDeletable { get; set; }
        public bool IsReferenceData { get; set; }
        public bool IsVisible { get; set; }
        public List<MetadataType.ApiMetadataTypeListItemModel> MetadataTypes { get; set; }
        public List<MetadataType.ApiMetadataTypeDetailedForAssociationDefinitionModel> MetadataTypesDetailed { get; set; }

        /// <summary>
        /// Json.NET finds ShouldSerialize{Property} methods by name; if either name changes without
        /// the other, the property is always written.
        /// </summary>
        public bool ShouldSerializeIsDataQuality()
        {
            return SerializePropertyModeEnum == Front.BLL.Api.ApiSerializePropertyModeEnum.COMPLETE;
        }

        public bool ShouldSerializeUserDeletable()
        {
            return SerializePropertyModeEnum == Front.BLL.Api.ApiSerializePropertyModeEnum.COMPLETE;
        }
        public bool ShouldSerializeIsReferenceData()
        {
            return SerializePropertyModeEnum == Front.BLL.Api.ApiSerializePropertyModeEnum.COMPLETE;
        }
        public bool ShouldSerializeIsVisible()
        {
            return SerializePropertyModeEnum == Front.BLL.Api.ApiSerializePropertyModeEnum.COMPLETE;
        }

        /// <summary>
        /// The only member gated on SPECIFIC; Load never fills it, so in that mode it is written as
        /// the empty list from the constructor.
        /// </summary>
        public bool ShouldSerializeMetadataTypes()
        {
            return SerializePropertyModeEnum == Front.BLL.Api.ApiSerializePropertyModeEnum.SPECIFIC;
        }
        public bool ShouldSerializeMetadataTypesDetailed()
        {
            return SerializePropertyModeEnum == Front.BLL.Api.ApiSerializePropertyModeEnum.COMPLETE;
        }



        public ApiAssociationDefinitionModel()
        {
            MetadataTypes = new List<MetadataType.ApiMetadataTypeListItemModel>();
            MetadataTypesDetailed = new List<MetadataType.ApiMetadataTypeDetailedForAssociationDefinitionModel>();
        }

        /// <summary>
        /// AssociationLinkType, and each element's MetadataType and AssociationLinkTermination, are
        /// dereferenced without checks, so they must already be loaded on the entity.
        /// </summary>
        public void Load(BLL.Core.Entities.Associations.AssociationDefinition associationDefinition, BLL.Core.Entities.Globalization.ILanguage language, Front.BLL.Api.ApiSerializePropertyModeEnum apiSerializePropertyModeEnum)
        {
            SerializePropertyModeEnum = apiSerializePropertyModeEnum;
            Id = associationDefinition.Id;
            Label = associationDefinition.GetLabel(language);
            LinkTypeLabel = associationDefinition.AssociationLinkType.GetLabel(language);
            IsDataQuality = associationDefinition.IsDataQuality;
            UserDeletable = associationDefinition.UserDeletable;
            IsReferenceData = associationDefinition.IsReferenceData;
            IsVisible = associationDefinition.IsVisible;

            foreach (var item in associationDefinition.ElementDefinitions)
            {
                // AsReferenceDataForAssociation marks the element whose link termination id equals
                // the definition's ReferenceDataLinkTerminationId; e.g. reference termination 4
                // flags the element on termination 4 and not the others.
                MetadataType.ApiMetadataTypeDetailedForAssociationDefinitionModel apiMetadataTypeDetailedModel = new MetadataType.ApiMetadataTypeDetailedForAssociationDefinitionModel
                {
                    Id = item.MetadataTypeId,
                    Label = item.MetadataType.GetLabel(language),
                    LinkTerminationLabel = item.AssociationLinkTermination.GetLabel(language),
                    AsReferenceDataForAssociation = associationDefinition.ReferenceDataLinkTerminationId == item.AssociationLinkTerminationId

                };

                MetadataTypesDetailed.Add(apiMetadataTypeDetailedModel);
            }
        }

    }
}
