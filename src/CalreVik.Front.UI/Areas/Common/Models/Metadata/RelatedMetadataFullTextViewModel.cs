/*
 * Builds one full-text search result row for a metadata instance: its main label, its description
 * with tags removed, the type picture, data-classification icons, and the matching field fragments
 * made safe for HTML. Every public Load variant first runs LoadGenericProperties, and then
 * optionally adds matching field values. Load can share a per-type cache of field labels across
 * rows through the dictionary passed by reference, so each metadata type's fields are fetched once
 * per search. LoadPicturesForFieldValues works out the Bootstrap-style column split (out of 12)
 * between the label and the icons.
 */
using CalreVik.BLL.Core.Entities.FullTextSearch;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.UI.Models.Search;
using CalreVik.Framework.Helpers;
using System.Net;

namespace CalreVik.Front.UI.Areas.Common.Models.Metadata
{
    public class RelatedMetadataFullTextViewModel
    {
        private readonly IFieldService _fieldService;
        private readonly IMetadataTypePictureService _metadataTypePictureService;
        private readonly IFieldValueEvaluator _fieldValueEvaluator;

        public string MainLabel { get; set; }

        public string Description { get; set; }

        public string MetadataTypePicture { get; set; }


        public bool IsExactMatch { get; set; }

        public bool IsFirsExactMatch { get; set; }

        public bool IsFirstNotExactMatch { get; set; }

        /// <summary>
        /// Starts at 0 rather than null. Nothing in this class sets it afterwards.
        /// </summary>
        public double? Score { get; set; } = 0;


        public MetadataInstance MetadataInstance { get; set; }

        public List<SearchedFieldValueViewModel> MatchingFieldValues { get; set; }

        public bool IsReferenceData { get; set; }

        public bool IsPersonalData { get; set; }

        public bool IsKpiData { get; set; }

        /// <summary>
        /// Number of classification icons shown. LoadPicturesForFieldValues adds to it rather than
        /// assigning it, starting from 0 on a new instance.
        /// </summary>
        public int NumberOfPicture { get; set; } 

        public int ColSizeForMetadataLabel { get; set; }

        public int ColSizeForPictures { get; set; }


        public RelatedMetadataFullTextViewModel(IFieldService fieldService, IMetadataTypePictureService metadataTypePictureService, IFieldValueEvaluator fieldValueEvaluator)
        {
            MatchingFieldValues = new List<SearchedFieldValueViewModel>();

            _fieldService = fieldService;
            _metadataTypePictureService = metadataTypePictureService;
            _fieldValueEvaluator = fieldValueEvaluator;
        }


        /// <summary>
        /// Adds every field result without looking up its label, so FieldLabel stays unset and
        /// IsPartOfMainLabel stays false.
        /// </summary>
        public void LoadForAdvancedSearch(MetadataInstance metadataInstance, FullTextSearchMetadataInstanceResult metadataFullText)
        {
            LoadGenericProperties(metadataInstance);

            foreach (var fieldResult in metadataFullText.FieldsResult)
            {
                var fieldValue = ProtectedFieldValue(fieldResult.FullTextComputedValue);

                var protectedFieldValue = new SearchedFieldValueViewModel
                {
                    FieldValue = fieldValue,
                };

                MatchingFieldValues.Add(protectedFieldValue);
            }

        }

        public void LoadForAnalysisReport(MetadataInstance metadataInstance)
        {
            LoadGenericProperties(metadataInstance);
        }

        /// <summary>
        /// dictFieldsByMetadataType caches field id to label per metadata type id across rows. On a
        /// miss, the labels are fetched and stored for the next row. If the dictionary is null,
        /// labels are fetched on every call and never stored.
        /// </summary>
        public void Load(MetadataInstance metadataInstance, FullTextSearchMetadataInstanceResult metadataFullText, Dictionary<long, List<long>> metadataTypeMainLabelFields, bool searchMore,
            ref Dictionary<long, Dictionary<long, string>> dictFieldsByMetadataType )
        {
            LoadGenericProperties(metadataInstance);

            Dictionary<long, string> allFields = new Dictionary<long, string>();

            var metadataTypeId = metadataInstance.MetadataTypeId.Value;
            if (dictFieldsByMetadataType != null && dictFieldsByMetadataType.ContainsKey(metadataTypeId))
            {
                allFields = dictFieldsByMetadataType[metadataTypeId];
            }
            else
            {
                var metadataTypeAllFields = _fieldService.GetAllForMetadataType(metadataInstance.MetadataType);
                foreach (Field field in metadataTypeAllFields)
                {
                    allFields.Add(field.Id.Value, field.GetLabel());
                }

                dictFieldsByMetadataType?.Add(metadataTypeId, allFields);
            }

            List<long> fieldIdsForMainLabel = new List<long>();
            if (metadataTypeMainLabelFields != null)
            {
                if (metadataTypeMainLabelFields.ContainsKey(metadataInstance.MetadataTypeId.Value))
                {
                    fieldIdsForMainLabel = metadataTypeMainLabelFields[metadataInstance.MetadataTypeId.Value];
                }
            }

            // A suggestion result, meaning the search matched a suggested term, counts as not
            // exact.
            IsExactMatch = !metadataFullText.IsSuggestionResult;

            foreach (var fieldResult in metadataFullText.FieldsResult)
            {
                var fieldValue = ProtectedFieldValue(fieldResult.FullTextComputedValue);

                // Without searchMore, every matching field counts as part of the main label. With
                // it, only the fields listed for this type do. For example, with searchMore true
                // and main-label ids [5], field 5 is true and field 7 is false.
                bool isPartOfMainLabel = !searchMore || fieldIdsForMainLabel.Contains(fieldResult.FieldId);

                // Field results whose id is not among the type's fields are dropped, because there
                // is no label to show for them.
                if(allFields.ContainsKey(fieldResult.FieldId))
                {
                    var protectedFieldValue = new SearchedFieldValueViewModel
                    {
                        FieldLabel = allFields[fieldResult.FieldId],
                        FieldValue = fieldValue,
                        IsPartOfMainLabel = isPartOfMainLabel
                    };
                    
                    MatchingFieldValues.Add(protectedFieldValue);
                }
            }
        }

        private void LoadGenericProperties(MetadataInstance metadataInstance)
        {
            MainLabel = metadataInstance.GetMainLabel();

            MetadataInstance = metadataInstance;

            MetadataTypePicture = _metadataTypePictureService.GetPictureFor(metadataInstance.MetadataType);

            // The description goes through the evaluator in RemoveTag mode, so embedded tags are
            // removed for plain-text display.
            Description = _fieldValueEvaluator.GetFieldValueForString(
                metadataInstance.GetDescription(),
                CalreVik.BLL.Services.Abstractions.TagTransformationManager.DataUsageEnum.RemoveTag);

            LoadPicturesForFieldValues(metadataInstance);
        }

        private void LoadPicturesForFieldValues(MetadataInstance metadataInstance)
        {
            // With a null instance, no icons are counted, and the layout falls back to the label
            // taking all 12 columns.
            if(metadataInstance != null)
            {
                IsKpiData = metadataInstance.FieldValues.GetKpiDataFieldValue();
                NumberOfPicture += IsKpiData == true ? 1 : 0;

                IsPersonalData = metadataInstance.FieldValues.GetPersonalDataFieldValue();
                NumberOfPicture += IsPersonalData == true ? 1 : 0;

                // The reference-data icon is considered only when the metadata type itself
                // supports reference data.
                if (metadataInstance.MetadataType.IsReferenceData)
                {
                    IsReferenceData = metadataInstance.FieldValues.GetReferenceDataFieldValue();
                    NumberOfPicture += IsReferenceData == true ? 1 : 0;
                }
            }
            
            // The icons take one column each plus one extra column, and the label takes the rest
            // of the 12. For example, KPI and personal data with no reference data gives 2 icons,
            // so 3 columns for pictures and 9 for the label.
            ColSizeForPictures = NumberOfPicture > 0 ? NumberOfPicture + 1 : 0;
            ColSizeForMetadataLabel = 12 - ColSizeForPictures;
        }

        /// <summary>
        /// Strips HTML tags first and then HTML-encodes what remains, so any leftover markup
        /// characters are shown as text instead of being rendered.
        /// </summary>
        private string ProtectedFieldValue(string fieldValue)
        {
            var cleanHtmlFieldValue = StringHtmlTools.CleanHTMLTags(fieldValue, false);
            return WebUtility.HtmlEncode(cleanHtmlFieldValue);
        }


    }
}
