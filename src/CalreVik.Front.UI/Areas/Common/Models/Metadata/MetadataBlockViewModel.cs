/*
 * Builds the related-metadata block shown under one header, either from associated metadata or
 * from guided-search hits. Each input instance becomes a RelatedMetadataViewModel loaded with the
 * current user's navigation rights, and only those that end up with a details link are kept in
 * MetadataList. Load also sets the association link and the reference-data flags, loads internal
 * field values through a rights-filtered structure, and sorts by label. LoadForGuidedSearch
 * instead collects the fields whose values match a search pattern and wraps each match in
 * underline and bold tags. Both methods append to the same list, so repeated calls on one instance
 * add up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Associations.Security;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.Front.UI.Models.Search;
using Microsoft.AspNetCore.Http;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;

namespace CalreVik.Front.UI.Areas.Common.Models.Metadata
{
    public class MetadataBlockViewModel
    {
        private readonly IFieldValueEvaluator _fieldValueEvaluator;
        private readonly IMetadataUrlProvider _metadataUrlProvider;
        private readonly IActiveUserRightsProvider _activeUserRightsProvider;
        private readonly ITagTransformationManager _tagTransformationManager;
        private readonly IFieldService _fieldService;
        private readonly IMetadataStructureWithRightsService _metadataStructureWithRightsService;

        public MetadataBlockViewModel(
            IFieldValueEvaluator fieldValueEvaluator,
            IMetadataUrlProvider metadataUrlProvider,
            IActiveUserRightsProvider activeUserRightsProvider,
            ITagTransformationManager tagTransformationManager,
            IFieldService fieldService,
            IMetadataStructureWithRightsService metadataStructureWithRightsService)
        {
            _fieldValueEvaluator = fieldValueEvaluator;
            _metadataUrlProvider = metadataUrlProvider;
            _activeUserRightsProvider = activeUserRightsProvider;
            _tagTransformationManager = tagTransformationManager;
            _fieldService = fieldService;
            _metadataStructureWithRightsService = metadataStructureWithRightsService;
            // The list is created here so both load methods can append to it straight away.
            MetadataList = new List<RelatedMetadataViewModel>();
        }

        public string Header { get; set; }

        public List<RelatedMetadataViewModel> MetadataList { get; set; }

        public void Load(
            string relatedMetadataKey,
            List<AssociatedMetadata> associatedMetadataList,
            long initialMetadataId,
            IAssociationUrlProvider associationUrlProvider,
            IHttpContextAccessor httpContextAccessor,
            IValueListChoiceService valueListChoiceService)
        {
            Header = relatedMetadataKey;
            // Rights are read once per call and reused for every item. Their ActiveRolesId also
            // selects the field structure further down.
            var rights = _activeUserRightsProvider.GetNavigationRights();
            foreach (var associatedMetadata in associatedMetadataList)
            {
                var metadata = associatedMetadata.MetadataInstance;
                var relatedMetadata = new RelatedMetadataViewModel(_fieldValueEvaluator, httpContextAccessor);
                relatedMetadata.Load(metadata, rights, _metadataUrlProvider, initialMetadataId);
                relatedMetadata.AssociationDetailsLink = associationUrlProvider.GetUrl(associatedMetadata.Association, metadata);
                // IsReferenceDataAvailableAssociation records that the association definition is
                // reference data. IsReferenceDataAssociation holds the value read from the
                // association's own field values.
                if (associatedMetadata.Association.AssociationDefinition.IsReferenceData)
                {
                    relatedMetadata.IsReferenceDataAvailableAssociation = true;
                    relatedMetadata.IsReferenceDataAssociation = associatedMetadata.Association.FieldValues.GetReferenceDataFieldValue();
                }

                // An item without a details link is left out of MetadataList, but the steps below
                // still run for it.
                if (!string.IsNullOrEmpty(relatedMetadata.MetadataDetailsLink))
                {
                    MetadataList.Add(relatedMetadata);
                }

                // The structure is requested for each item from its metadata type and the active
                // role ids, so which internal fields get loaded depends on the user's roles.
                var metadataStructure = _metadataStructureWithRightsService.GetMetadataStructureForRights(new MetadataStructureParameters(metadata.MetadataType), rights.ActiveRolesId);
                relatedMetadata.FieldValuesInfos.LoadOnlyInternalFields(metadata, metadataStructure, _fieldValueEvaluator, valueListChoiceService);
            }

            // Labels are lower-cased before the ordinal comparison, which makes the order
            // case-insensitive. For example, "apple" sorts before "Banana", while a plain ordinal
            // comparison would put "Banana" first because 'B' (66) is less than 'a' (97).
            if (MetadataList.Any())
            {
                MetadataList.Sort((x, y) => String.CompareOrdinal(x.MainLabel.ToLower(), y.MainLabel.ToLower()));
            }
        }

        /// <summary>
        /// Unlike Load, this method sets no association link, reference-data flags or internal
        /// fields, and it does not sort, so items keep the order of metadataList.
        /// </summary>
        public void LoadForGuidedSearch(string relatedMetadataKey, List<MetadataInstance> metadataList, List<long> authorizedFields, Regex pattern, long? languageId, long? defaultLanguage, IHttpContextAccessor httpContextAccessor)
        {
            Header = relatedMetadataKey;
            var rights = _activeUserRightsProvider.GetNavigationRights();
            foreach (var metadata in metadataList)
            {
                var relatedMetadata = new RelatedMetadataViewModel(_fieldValueEvaluator, httpContextAccessor);
                relatedMetadata.Load(metadata, rights, _metadataUrlProvider);
                LoadMatchingField(relatedMetadata, metadata, authorizedFields, pattern, languageId, defaultLanguage);
                if (!string.IsNullOrEmpty(relatedMetadata.MetadataDetailsLink))
                {
                    MetadataList.Add(relatedMetadata);
                }
            }
        }

        /// <summary>
        /// Narrows the metadata type's fields to those whose id is in searchFieldIds. It then reads
        /// each field's active value, with defaultLanguageId as the language fallback, and adds one
        /// highlighted entry for every field whose text the pattern matches.
        /// </summary>
        private void LoadMatchingField(RelatedMetadataViewModel metadataViewModel, MetadataInstance metadataInstance, List<long> searchFieldIds, Regex pattern, long? languageId, long? defaultLanguageId)
        {
            var linkedFields = _fieldService.GetAllForMetadataType(metadataInstance.MetadataType).Where(f => searchFieldIds.Contains(f.Id.Value)).ToList();

            // Passed to pattern.Replace so that every match is rewritten by CustomMatch.
            MatchEvaluator addBold = new MatchEvaluator(CustomMatch);

            foreach (var searchField in linkedFields)
            {
                var fieldValue = metadataInstance.FieldValues.GetActiveFieldValueWithFallbackLanguage(searchField, languageId, defaultLanguageId);
                // A missing or empty value has nothing to match, so the field is skipped.
                if (fieldValue == null || String.IsNullOrEmpty(fieldValue.Value))
                {
                    continue;
                }

                string displayedFieldValue = string.Empty;
                MatchCollection matches = null; 

                // Only clear-string and predefined-list fields are searched. Any other type leaves
                // matches null, so the check below skips the field.
                if (fieldValue?.Field?.DataType?.IsClearString() ?? false)
                {
                    matches = pattern.Matches(fieldValue.Value);
                    displayedFieldValue = fieldValue.Value;
                }
                else if (fieldValue?.Field?.DataType?.IsPredefinedList() ?? false)
                {
                    // For a predefined list, the stored server value is turned into its choice
                    // labels. The pattern then runs on those labels joined by spaces, so labels
                    // "Red" and "Blue" are searched and shown as "Red Blue".
                    var listChoiceLabels = _fieldValueEvaluator.GetListChoiceLabelsForServerValue(fieldValue.Field, fieldValue.Value);
                    if(listChoiceLabels == null || !listChoiceLabels.Any())
                    {
                        continue;
                    }
                    var listChoices = String.Join(" ", listChoiceLabels);
                    matches = pattern.Matches(listChoices);
                    displayedFieldValue = listChoices;
                }

                // A field is shown only when the pattern matched at least once. A null collection counts as
                // no match.
                if (matches?.Count > 0)
                {
                    // The highlight tags are added after the client transformation for block
                    // display, which neutralises the value's own tags.
                    metadataViewModel.MatchingFieldValues.Add(new SearchedFieldValueViewModel()
                    {
                        FieldLabel = fieldValue.Field.GetLabel(),
                        FieldValue = pattern.Replace(_tagTransformationManager.ToClientValue(displayedFieldValue, DataUsageEnum.ForRendering), addBold)
                    });
                }
            }

        }
        /// <summary>
        /// Match converts to its captured text, so a match on "abc" returns
        /// "&lt;u&gt;&lt;b&gt;abc&lt;/b&gt;&lt;/u&gt;".
        /// </summary>
        private string CustomMatch(Match match)
        {
            return "<u><b>" + match + "</b></u>";
        }
    }
}
