/*
 * Builds the view model for one block of related metadata items shown under a header. Load turns
 * each associated item into a RelatedMetadataViewModel and sets its association link,
 * reference-data flags and internal field values; it lists only items that have a details link,
 * then sorts them by main label. LoadForGuidedSearch takes plain instances instead, and
 * LoadMatchingField records which authorized field values match a search pattern, with each match
 * wrapped in underline and bold tags. Both methods overwrite Header and append to MetadataList, so
 * repeated calls on one instance add up. Each call fetches navigation rights once and uses them
 * for every item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.Associations.Security;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.Front.UI.Models.Search;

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

        public MetadataBlockViewModel(IFieldValueEvaluator fieldValueEvaluator,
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
            // The list is created here so that both Load methods can add to it without a null
            // check.
            MetadataList = new List<RelatedMetadataViewModel>();
        }

        public string Header { get; set; }
        public List<RelatedMetadataViewModel> MetadataList { get; set; }

        public void Load(string relatedMetadataKey
                        , List<AssociatedMetadata> associatedMetadataList
                        , long initialMetadataId
                        , IAssociationUrlProvider associationUrlProvider)
        {
            // Header holds the key exactly as passed in.
            Header = relatedMetadataKey;
            var navigationRights = _activeUserRightsProvider.GetNavigationRights();
            foreach (var associatedMetadata in associatedMetadataList)
            {
                var metadataInstance = associatedMetadata.MetadataInstance;
                // Each item gets its own view model, but all of them share the injected evaluator.
                var relatedMetadataViewModel = new RelatedMetadataViewModel(_fieldValueEvaluator);
                relatedMetadataViewModel.Load(metadataInstance
                                        , navigationRights
                                        , _metadataUrlProvider
                                        , initialMetadataId
                                        );
                // The association link is computed for every item, including ones dropped by the
                // details-link check below.
                relatedMetadataViewModel.AssociationDetailsLink = associationUrlProvider.GetUrl(associatedMetadata.Association, metadataInstance);
                // For reference-data associations, the available flag is always set, while the
                // actual flag comes from the association's own field values.
                if (associatedMetadata.Association.AssociationDefinition.IsReferenceData)
                {
                    relatedMetadataViewModel.IsReferenceDataAvailableAssociation = true;
                    relatedMetadataViewModel.IsReferenceDataAssociation = associatedMetadata.Association.FieldValues.GetReferenceDataFieldValue();
                }

                // Items whose Load produced no details link are left out of the list. The field
                // loading below still runs for them.
                if (!string.IsNullOrEmpty(relatedMetadataViewModel.MetadataDetailsLink))
                {
                    MetadataList.Add(relatedMetadataViewModel);
                }

                // The structure covers the instance's type with internal fields and public
                // categories, filtered by the user's active roles. The item was already added by
                // reference, so fields loaded after the Add still appear in the listed entry.
                var metadataStructure = _metadataStructureWithRightsService.GetMetadataStructureForRights(new MetadataStructureParameters(metadataInstance.MetadataType,
                    true,
                    FieldVisibilityFilter.Internal,
                    CategoryVisibilityFilter.Public), navigationRights.ActiveRolesId, true);
                relatedMetadataViewModel.FieldValuesInfos.LoadOnlyInternalFields(metadataInstance, metadataStructure);
            }

            if (MetadataList.Any())
            {
                // Both labels are lowercased before the ordinal compare. For example, "alpha"
                // sorts before "Beta"; a plain ordinal compare would put "Beta" first, because 'B'
                // (66) is less than 'a' (97).
                MetadataList.Sort((x, y) => (String.CompareOrdinal(x.MainLabel.ToLower(), y.MainLabel.ToLower())));
            }
        }


        public void LoadForGuidedSearch(string relatedMetadataKey,
                                        List<MetadataInstance> metadataList,
                                        List<long> authorizedFields,
                                        Regex pattern, 
                                        long? languageId,
                                        long? defaultLanguage)
        {
            Header = relatedMetadataKey;
            var navigationRights = _activeUserRightsProvider.GetNavigationRights();
            foreach (var metadataInstance in metadataList)
            {
                var relatedMetadataViewModel = new RelatedMetadataViewModel(_fieldValueEvaluator);
                // Unlike Load, no initial metadata id is passed here.
                relatedMetadataViewModel.Load(metadataInstance
                                        , navigationRights
                                        , _metadataUrlProvider
                    );
                // Matching runs before the details-link check, so it also runs for items that end
                // up dropped.
                LoadMatchingField(relatedMetadataViewModel, metadataInstance, authorizedFields, pattern, languageId, defaultLanguage);
             
                // This list is not sorted, so items keep the input order.
                if (!string.IsNullOrEmpty(relatedMetadataViewModel.MetadataDetailsLink))
                {
                    MetadataList.Add(relatedMetadataViewModel);
                }
            }
        }

        private void LoadMatchingField(RelatedMetadataViewModel metadataViewModel, MetadataInstance metadataInstance,
                                        List<long> searchFieldIds, Regex pattern, long? languageId, long? defaultLanguageId)
        {
            // Only fields of the instance's type whose ids are in the authorized list are
            // searched. Authorized ids that belong to other types are ignored.
            var fields = _fieldService.GetAllForMetadataType(metadataInstance.MetadataType)
                                     .Where(f => searchFieldIds.Contains(f.Id.Value))
                                     .ToList(); ;
            foreach (var field in fields)
            {
                // Takes the value in the requested language, falling back to the default language.
                var fieldValue = metadataInstance.FieldValues.GetActiveFieldValueWithFallbackLangage(field, languageId, defaultLanguageId);
                if (fieldValue != null && !string.IsNullOrEmpty(fieldValue.Value))
                {
                    MatchEvaluator evaluator = CustomMatch;
                    string newValue = string.Empty;
                    MatchCollection matches = null; 
                    // Only clear-string and predefined-list values are searched. For any other
                    // type, matches stays null and nothing is added.
                    if (fieldValue?.Field?.DataType?.IsClearString() == true)
                    {
                        matches = pattern.Matches(fieldValue.Value);
                        newValue = pattern.Replace(fieldValue.Value, evaluator);
                    }
                    else if (fieldValue?.Field?.DataType?.IsPredefinedList() == true)
                    {
                        // The stored server value is mapped to its choice labels, and the pattern
                        // runs on the labels joined with spaces. For example, labels "Red" and
                        // "Green" become "Red Green".
                        var choiceLabels = _fieldValueEvaluator.GetListChoiceLabelsForServerValue(fieldValue.Field, fieldValue.Value);
                        if (choiceLabels == null || !choiceLabels.Any())
                            continue;

                        var choicesValue = string.Join(" ", choiceLabels);
                        matches = pattern.Matches(choicesValue);
                        newValue = pattern.Replace(choicesValue, evaluator);
                    }

                    // A null match collection makes this comparison false, so only real matches
                    // produce an entry.
                    if (matches?.Count > 0)
                    {
                        // The highlighted text passes through the tag transformation in Raw mode
                        // before it reaches the client.
                        metadataViewModel.MatchingFieldValues.Add(new SearchedFieldValueViewModel()
                        {
                            FieldLabel = fieldValue.Field.GetLabel(),
                            FieldValue = _tagTransformationManager.ToClientValue(newValue, TagTransformationManager.DataUsageEnum.Raw)
                        });
                    }
                }
            }

        }

        private string CustomMatch(Match match)
        {
            // The match converts to its matched text. For example, the pattern "cat" on "catalog"
            // gives "<u><b>cat</b></u>alog".
            return "<u><b>" + match + "</b></u>";
        }
    }
}
