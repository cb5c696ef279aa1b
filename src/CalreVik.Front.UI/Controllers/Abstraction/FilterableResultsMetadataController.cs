using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Utilities;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.Common.SearchResults;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.Contracts.Constants.UI;
using CalreVik.Front.BLL.Enums;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using CalreVik.Front.UI.Models.Result;
using CalreVik.Front.UI.Models.Search.FullText;
using System.Text.RegularExpressions;
using CalreVik.BLL.Services.MetadataFilter;

namespace CalreVik.Front.UI.Controllers.Abstraction
{
    /// <summary>
    /// This is the base for search-result controllers. It filters session-stored results, builds
    /// the filter lists, groups results, and caps large result sets to one category family.
    /// </summary>
    public class FilterableResultsMetadataController : CalreVikControllerTracking
    {
        #region Attributes
        protected readonly IFieldValueEvaluator FieldValueEvaluator;

        /// <summary>
        /// This is null until AiSearchModuleIsActivate first asks the licence service.
        /// </summary>
        private bool? _aiSearchModuleIsActivate;

        #endregion

        #region Constructor 

        public FilterableResultsMetadataController(IFieldValueEvaluator fieldValueEvaluator)
        {
            FieldValueEvaluator = fieldValueEvaluator;
        }
        #endregion

        #region Protected Methods 

        protected void ClearTabsContentSession(string tabSessionKey)
        {
            // Every session key starting with the prefix is removed. The keys are copied to a list
            // first so the session is not modified while its keys are being enumerated.
            var keyToRemove = ContextAccessor.HttpContext.Session.Keys.Where(k => k.StartsWith(tabSessionKey)).ToList();

            foreach (var key in keyToRemove)
            {
                ContextAccessor.RemoveFromSession(key);
            }
        }  

        /// <summary>
        /// Get different settings for the filter result
        /// </summary>
        /// <param name="postedData">data posted for the filter results</param>
        /// <returns>action view for the filter result</returns>
        protected IActionResult GetRightsFiltersBase(ElementResultViewModel postedData, ResultViewEnum resultView)
        {
            postedData.GroupByFilterOptions = BuildGroupByFilterOptions();
            postedData.ResultView = resultView;
            return PartialView("~/Views/Result/_FilterResultView.cshtml", postedData);
        }

        /// <summary>
        /// Apply the filters and return the new results
        /// </summary>
        /// <param name="sessionKey">key of the stored metadata results in session</param>
        /// <param name="metadataFilterParameter">filters for metadata results</param>
        /// <returns>return new metadata results</returns>
        protected List<FilterableMetadataResult> ApplyFilterOnResultsAndUpdateModel(string sessionKey, MetadataFilterParameter metadataFilterParameter, ref ElementResultViewModel model)
        {
            //Get the metadata information of session
            List<FilterableMetadataResult> filterableMetadataResults = ContextAccessor.GetElementInSession<List<FilterableMetadataResult>>(sessionKey);

            // Filtering runs on a slim projection; the matching ids are then mapped back to the
            // full session results.
            var metadataFiltrables = MapFilterableMetadataResultsToMetadataFiltrable(filterableMetadataResults);

            var metadataFiltered = ApplyFilterForMetadataFiltrableAndUpdateModel(metadataFiltrables, metadataFilterParameter, ref model);

            return ApplyFilterOnResultsGenerique(metadataFiltered, filterableMetadataResults);
        }

        /// <summary>
        /// Apply the filters and return the new results
        /// </summary>
        /// <param name="sessionKey">key of the stored metadata results in session</param>
        /// <param name="metadataFilterParameter">filters for metadata results</param>
        /// <returns>return new metadata results</returns>
        protected List<FilterableMetadataResult> ApplyFilterOnResults(string sessionKey, MetadataFilterParameter metadataFilterParameter)
        {
            //Get the metadata information of session
            List<FilterableMetadataResult> filterableMetadataResults = ContextAccessor.GetElementInSession<List<FilterableMetadataResult>>(sessionKey);

            var metadataFiltrables = MapFilterableMetadataResultsToMetadataFiltrable(filterableMetadataResults);

            var metadataFiltered = ApplyFilterForMetadataFiltrable(metadataFiltrables, metadataFilterParameter);

            return ApplyFilterOnResultsGenerique(metadataFiltered, filterableMetadataResults);
        } 

        private List<FilterableMetadataResult> ApplyFilterOnResultsGenerique(List<MetadataFiltrable> metadataFiltered, List<FilterableMetadataResult> results)
        {
            //Apply in memory filters to the data
            List<long?> metadataFilteredIds = metadataFiltered.Select(mf => (long?)mf.MetadataId).ToList();

            // Return the new filtered result
            return results.Where(ftsr => metadataFilteredIds.Contains(ftsr.MetadataId)).ToList();
        }

        protected List<MetadataFiltrable> MapFilterableMetadataResultsToMetadataFiltrable(List<FilterableMetadataResult> results)
        {
            List<MetadataFiltrable> filterableMetadataResults = results.Select(ftsr => new MetadataFiltrable
            {
                MetadataId = ftsr.MetadataId,
                DomainId = ftsr.DomainId,
                MetadataTypeId = ftsr.MetadataTypeId,
                RankingId = (long?)ftsr.RankingId,
                TechnologyId = (long?)ftsr.TechnologyId,
            }).ToList();

            return filterableMetadataResults;
        }

        protected List<MetadataFiltrable> ApplyFilterForMetadataFiltrableAndUpdateModel(List<MetadataFiltrable> metadataFiltrables, MetadataFilterParameter metadataFilterParameter, ref ElementResultViewModel model)
        {
            //Apply in memory filters to the data
            var filteredMetadataFiltrables = ApplyFilterForMetadataFiltrable(metadataFiltrables, metadataFilterParameter);

            // TagIds is overwritten only when the tag filter is non-empty. The other id lists
            // below are always overwritten, even with empty lists.
            if (metadataFilterParameter.TagIdsFilter.Any())
            {
                model.TagIds = metadataFilterParameter.TagIdsFilter;
            }

            // TotalResultCount is the unfiltered count and TotalResultDisplayedCount is the
            // filtered count, so the view can show both.
            model.TotalResultCount = metadataFiltrables.Count();
            model.DomainIds = metadataFilterParameter.DomainIdsFilter;
            model.MetadataTypeIds = metadataFilterParameter.MetadataTypeIdsFilter;
            model.RankingIds = metadataFilterParameter.RankingIdsFilter;
            model.TechnologyIds = metadataFilterParameter.TechnologyIdsFilter;
            model.TotalResultDisplayedCount = filteredMetadataFiltrables.Count;

            return filteredMetadataFiltrables;        
        }

        protected List<MetadataFiltrable> ApplyFilterForMetadataFiltrable(List<MetadataFiltrable> metadataFiltrables, MetadataFilterParameter metadataFilterParameter)
        {
            return MetadataFilterService.ApplyFilter(metadataFiltrables, metadataFilterParameter);
        }

        /// <summary>
        /// Build filter for metadata types
        /// </summary>
        /// <param name="metadataTypes">metadata types in filters</param>
        /// <param name="preSelectedMetadataTypeIds">pre selected ids into metadata types</param>
        /// <returns>metadata types filters</returns>
        protected List<ItemFilterFullTextSearchViewModel> BuildMetadataTypeFilter(List<MetadataType> metadataTypes, List<long> preSelectedMetadataTypeIds)
        {
            List<ItemFilterFullTextSearchViewModel> metadataTypesFilters = new();
            foreach (MetadataType metadataType in metadataTypes)
            {
                ItemFilterFullTextSearchViewModel metadataTypeFilter = new(metadataType.Id.Value, metadataType.GetLabel())
                {
                    Checked = preSelectedMetadataTypeIds.Any() && preSelectedMetadataTypeIds.Contains(metadataType.Id.Value) && metadataTypes.Count != preSelectedMetadataTypeIds.Count
                };
                metadataTypesFilters.Add(metadataTypeFilter);
            }
            //we order after the label
            metadataTypesFilters = metadataTypesFilters.OrderBy(d => d.ItemLabel).ToList();

            return metadataTypesFilters;
        }

        /// <summary>
        /// Private method for leverage tags id in filter view
        /// </summary>
        /// <param name="metadataIds">metadata ids</param>
        /// <returns>tags filter</returns>
        protected List<ItemFilterFullTextSearchViewModel> BuildTagsFilter(List<long> metadataIds)
        {
            List<ItemFilterFullTextSearchViewModel> tagsFilter = new();
            List<TagAssignment> tagAssignments = TagAssignmentService.GetByMetadataIds(metadataIds);
            // Distinct collapses tags assigned to several results into one entry. Every assignment
            // must have a TagId.
            List<long> tagsId = tagAssignments.Select(ta => ta.TagId.Value).Distinct().ToList();
            List<Tag> tags = TagService.GetByIds(tagsId);
            foreach (Tag tag in tags)
            {
                ItemFilterFullTextSearchViewModel tagFilter = new(tag.Id.Value, tag.GetLabel());
                tagsFilter.Add(tagFilter);
            }

            tagsFilter = tagsFilter.OrderBy(d => d.ItemLabel).ToList();

            return tagsFilter;
        }

        /// <summary>
        /// BuildDomainsFilter private
        /// </summary>
        /// <param name="domainIds">all domains Ids</param>
        /// <returns>domains filter</returns>
        protected List<ItemFilterFullTextSearchViewModel> BuildDomainsFilter(List<long> domainIds)
        {
            List<ItemFilterFullTextSearchViewModel> domainsFilter = new List<ItemFilterFullTextSearchViewModel>();
            foreach (long domainId in domainIds)
            {
                // Each domain is loaded with its own service call, so the cost grows with the
                // number of distinct domains.
                var domain = DomainService.GetById(domainId, false, false);
                var domainFilter = new ItemFilterFullTextSearchViewModel(domain.Id.Value, domain.GetLabel());

                domainsFilter.Add(domainFilter);
            }

            domainsFilter = domainsFilter.OrderBy(d => d.ItemLabel).ToList();

            return domainsFilter;
        }
        /// <summary>
        /// Method for filter of value list choice ids
        /// </summary>
        /// <param name="valueListChoiceIds">value list choice ids result</param>
        /// <param name="preSelectedIds">Value List Choice ids selected</param>
        /// <returns>valuelistchoice filter</returns>
        protected List<ItemFilterFullTextSearchViewModel> BuildValueListChoiceFilter(List<long> valueListChoiceIds, List<long?> preSelectedIds)
        {
            List<ItemFilterFullTextSearchViewModel> valueListChoicesFilter = new();
            foreach (long valueListChoiceId in valueListChoiceIds)
            {
                //Case for the metadatas that have not value for Value List Choice
                if (valueListChoiceId == 0)
                {
                    string label = UITranslationProvider.GetLabel("MetadataSearch", "undefinedFilterChoice");
                    // Id 0 stands for results with no choice. int.MaxValue as display order sorts
                    // this entry after every real choice, and it is never pre-ticked.
                    ItemFilterFullTextSearchViewModel valueListChoiceFilter = new(valueListChoiceId, label, int.MaxValue);
                    valueListChoiceFilter.ItemIcon = $"{Path.DirectorySeparatorChar}{CalreVik.Contracts.Constants.UI.UIPathsConsts.UndefinedValueListChoicePicturesPath}";
                    valueListChoicesFilter.Add(valueListChoiceFilter);
                }
                else
                {
                    var valueListChoice = ValueListChoiceService.GetById(valueListChoiceId, false, false);
                    ItemFilterFullTextSearchViewModel valueListChoiceFilter = new(valueListChoice);
                    valueListChoiceFilter.Checked = preSelectedIds.Contains(valueListChoiceId);
                    valueListChoicesFilter.Add(valueListChoiceFilter);
                }
            }

            //we order after the order of display and after the label
            valueListChoicesFilter = valueListChoicesFilter.OrderBy(d => d.DisplayOrder).ThenBy(d => d.ItemLabel).ToList();

            return valueListChoicesFilter;
        }

        /// <summary>
        /// Build the group by options for the results
        /// </summary>
        /// <returns>Option for grouped results</returns>
        protected List<SelectListItem> BuildGroupByFilterOptions()
        {
            // Subclasses widen or narrow the offered groupings by overriding
            // AllowedGroupByFilterOptions.
            IEnumerable<MetadataGroupingTypesEnum> options = EnumTools.GetValues<MetadataGroupingTypesEnum>().Where(e => AllowedGroupByFilterOptions(e));
            // Options are sorted by their description text, not by enum value.
            return options.Select(value => new SelectListItem(EnumTools.GetDescription(value), ((int)value).ToString())).OrderBy(g => g.Text).ToList(); ;
        }

        protected bool AiSearchModuleIsActivate()
        {
            // The licence check runs at most once per controller instance, and ASP.NET Core
            // creates a controller instance per request by default.
            if (!_aiSearchModuleIsActivate.HasValue)
            {
                _aiSearchModuleIsActivate = LicenceManagementService.AiSearchModuleIsActivate();
            }

            return _aiSearchModuleIsActivate.Value;
        }

        protected virtual bool AllowedGroupByFilterOptions(MetadataGroupingTypesEnum group)
        {
            // The base class offers only alphabetical and by-type grouping.
            return group == MetadataGroupingTypesEnum.Alphabetical || group == MetadataGroupingTypesEnum.MetadataType;
        }

        /// <summary>
        /// Build a block metadata for each tab
        /// </summary>
        /// <param name="groupMetadataInstances">Categories for grouping the metadata instances. It identified the type of each metadata instance</param>
        /// <param name="header"> Header of the metadata block</param>
        /// <returns>block metadata for a tab</returns>
        protected MetadataBlockFilterableResultViewModel BuildBlockMetadataForTab(List<FilterableMetadataResult> groupMetadataInstances, string header)
        {
            //Now we have the full results of the tab
            //We build the model to be able to display
            MetadataBlockFilterableResultViewModel metadataTabBlock = new(MetadataInstanceService)
            {
                Header = header
            };

            //Generate all the FilterableMetadataResult for the given results
            LoadAllFilterableMetadataResult(ref groupMetadataInstances);
           
            //Add the load MetadataResult
            metadataTabBlock.MetadataList.AddRange(groupMetadataInstances);

            return metadataTabBlock;
        }

        private void LoadAllFilterableMetadataResult(ref List<FilterableMetadataResult> metadataResults)
        {
            // All instances are loaded in a single query instead of one query per result.
            var results = MetadataInstanceService.GetByIdsFromDataBase(metadataResults.Select(m => m.MetadataId).ToList(), true);

            //Cache
            Dictionary<long, string> metadataTypePictureDictionary = new();

            foreach (FilterableMetadataResult metadataAnalysisReport in metadataResults)
            {
                // Every result id must be returned by the database load, or the instance is null
                // and loading it fails. The linear lookup makes this loop quadratic in the result
                // count.
                var metadataInstance = results.FirstOrDefault(mi => mi.Id == metadataAnalysisReport.MetadataId);

                //We load all the filterableMetadataResul
                metadataAnalysisReport.Load(metadataInstance, metadataAnalysisReport, includeTagInformation: false);

                //Update the metadataAnalysisReport
                UpdateFilterableMetadataResult(metadataAnalysisReport, metadataInstance.MetadataType, ref metadataTypePictureDictionary);
            }
        }
        
        protected void UpdateFilterableMetadataResult(FilterableMetadataResult filterableMetadataResult, MetadataType metadataType, ref Dictionary<long, string> metadataTypePictureDictionary)
        {
            // We've to call this method because we didn't use the "decorator" in order to retrieve this information from the session
            // the session will be broken by the schedulle in order to make the sql queries
            metadataTypePictureDictionary.TryGetValue(filterableMetadataResult.MetadataTypeId, out var metadataTypePicture);
            // Pictures are cached by MetadataTypeId in the caller's dictionary, so each type's
            // picture is fetched once per load.
            if (metadataTypePicture == null)
            {
                metadataTypePicture = MetadataTypePictureService.GetPictureFor(metadataType, true);
                metadataTypePictureDictionary.Add(filterableMetadataResult.MetadataTypeId, metadataTypePicture);
            }
            filterableMetadataResult.MetadataTypeLabel = metadataType.GetLabel();
            filterableMetadataResult.MetadataTypePicture = metadataTypePicture;

            // Finally, we replace the Field Value for the Field name "Description"
            filterableMetadataResult.Description = FieldValueEvaluator.GetFieldValueForString(filterableMetadataResult.Description);
        }

        /// <summary>
        /// Escape or unescape the quotes and backslashes of the content
        /// </summary>
        /// <param name="content">content of the metadata</param>
        protected string ProtectedMetadataFullTextSearch(string content, bool applyProtection)
        {
            // Null and empty both yield an empty string whatever the flag, so callers never
            // receive null.
            if (string.IsNullOrEmpty(content))
            {
                return string.Empty;
            }

            if (applyProtection)
            {
                return Regex.Replace(content.Replace(@"\", @"\\"), "[\"]", "\\\"");
            }
            else
            {
                return Regex.Replace(content, "\\\\\"", "\"").Replace(@"\\", @"\");
            }
        }

        /// <summary>
        /// Choose the menu for the top bar
        /// </summary>
        /// <param name="model"></param>
        protected void DefineActiveMenu(ref ElementResultViewModel model)
        {
            // Only the marketplace view maps to its own menu; every other view falls back to
            // simple search.
            model.MenuKey = model.ResultView == ResultViewEnum.Marketplace ? "DataMarketplace" : "SimpleSearch";
        }

        /// <summary>
        /// Loads the Model of the First Search using FullTextResult
        /// </summary>
        /// <param name="fullTextResults">Results with just basical informations</param>
        /// <param name="model">View Model to Fullfil</param>
        protected void LoadModelFormResult(List<FilterableMetadataResult> fullTextResults, ref ElementResultViewModel model)
        {
            int totalResultCount = fullTextResults.Count;
            model.TotalResultCount = totalResultCount;

            int thresholdMaximumResultsDisplay = ApplicationSettingHelperService.GetDefaultThresholdSearchResult();

            // The comparison is strict, so a result count equal to the threshold is shown
            // uncapped.
            if (fullTextResults.Count > thresholdMaximumResultsDisplay)
            {
                model.ThresholdExceeded = true;
                DefineResultsToDisplayForThreshold(model, fullTextResults, thresholdMaximumResultsDisplay);
            }
            else
            {
                model.MetadataInstances = fullTextResults;
            }

            List<long> metadataTypesIds = fullTextResults.Select(r => r.MetadataTypeId).Distinct().ToList();
            List<MetadataType> metadataTypes = MetadataTypeService.GetByIds(metadataTypesIds);
            model.MetadataTypesFilter = BuildMetadataTypeFilter(metadataTypes, model.MetadataTypeIds);
            model.TagsFilter = BuildTagsFilter(fullTextResults.Select(r => r.MetadataId).Distinct().ToList());

            // Every result must carry a DomainId, because Value is read without a null check.
            model.DomainFilter = BuildDomainsFilter(fullTextResults.Select(r => r.DomainId.Value).Distinct().ToList());

            BuildAdditionalFilters(fullTextResults, model, model.RankingIds);

            model.InitDefaultSearchParameters();

            MetadataGroupingTypesEnum groupEnum = GetDefaultSearchGrouping();
            model.GroupByFilterOptions = BuildGroupByFilterOptions();
            model.GroupByFilterEnumId = ((int)groupEnum);

            // Grouping runs on the capped MetadataInstances, not on the full result list.
            var prepareSort = PrepareSort(model.MetadataInstances, groupEnum);
            // prepareSort is a deferred query. GroupedMetadata regroups the instances each time it
            // is enumerated, while GroupsOfMetadatas is a snapshot taken here.
            model.GroupsOfMetadatas = prepareSort.Select(glm => glm.Key).ToList();
            model.GroupedMetadata = prepareSort;

            // The "all results" entry goes in front of the group keys only when the displayed
            // count fits the threshold. It is added to GroupsOfMetadatas but is not a key of
            // GroupedMetadata.
            if (thresholdMaximumResultsDisplay >= model.MetadataInstances.Count)
            {
                string label = UITranslationProvider.GetLabel("MetadataSearch", "searchAllResults");
                model.GroupsOfMetadatas.Insert(0, label);
            }

            model.TotalResultDisplayedCount = model.MetadataInstances.Count;
        }

        /// <summary>
        /// Used to build additional filters when needed in inherited classes
        /// </summary>
        /// <param name="results">results from which we can extract the additionnal informations</param>
        /// <param name="model">Model For the view</param>
        protected virtual void BuildAdditionalFilters(List<FilterableMetadataResult> results, ElementResultViewModel model, List<long?> preSelectedRankingIds)
        {
           
        }

        protected virtual MetadataGroupingTypesEnum GetDefaultSearchGrouping()
        {
            // Subclasses override this to change the grouping used for the first display.
            MetadataGroupingTypesEnum defaultSearchGrouping = MetadataGroupingTypesEnum.Alphabetical;
            return defaultSearchGrouping;
        }

        /// <summary>
        /// Fills MetadataInstances with the subset shown when results exceed the threshold. Results
        /// are taken type by type in category and DisplayOrder order.
        /// </summary>
        protected virtual void DefineResultsToDisplayForThreshold(ElementResultViewModel model, List<FilterableMetadataResult> results, int threshold)
        {
            //On recupere les families de metadonnees au quel appartienenent les metadonnees trouves par le FTS
            List<FilterableMetadataResult> resultsToDisplay = new List<FilterableMetadataResult>();

            List<long> metadataTypeCategoryIds = results.Select(x => x.MetadataCategoryId).ToList();

            // Only the family with the lowest DisplayOrder among the categories hit is kept.
            // Results whose category belongs to any other family are never displayed in capped
            // mode.
            var metadataTypesFamily = MetadataCategoryService.GetAllOrdered().Where(mc => metadataTypeCategoryIds.Contains(mc.Id.Value)).GroupBy(mc => mc.MetadataFamily)
                                                                            .OrderBy(k => k.Key.DisplayOrder).FirstOrDefault();

            List<long?> categoriesToFilterIds = metadataTypesFamily.ToList().Select(c => c.Id).ToList();

            //On construit un dictionnaire avec les clés etant les type de metadonnees et les liste des resultats trouves par le FTS et appartenenant a ce type 
            Dictionary<long, List<FilterableMetadataResult>> allResultsByMetadataType = results.Where(r => categoriesToFilterIds.Contains(r.MetadataCategoryId))
                                                                                                .GroupBy(r => r.MetadataTypeId)
                                                                                                .ToDictionary(g => g.Key, g => g.ToList());
            if (metadataTypesFamily != null)
            {
                var metadataCategory = metadataTypesFamily.FirstOrDefault();
                // This branch is taken when every type in the family has more results than the
                // threshold on its own. Only one type is shown, and its full list is kept even
                // though that list exceeds the threshold.
                if (allResultsByMetadataType.All(r => r.Value.Count > threshold))
                {
                    //On extrait la premiere metadataType car elles ont toutes la meme volumetrie
                    //On recupere les types de metadonnees trouvés par le FTS appartenenant a cette categorie
                    var resultsMetadataTypesIds = allResultsByMetadataType.Keys;

                    // Only the first category of the family is searched here, and the type with
                    // the lowest DisplayOrder among those with results is chosen.
                    var metadataType = MetadataTypeService.GetByMetadataCategory(metadataCategory.Id.Value).Where(mt => resultsMetadataTypesIds.Contains(mt.Id.Value)).OrderBy(mt => mt.DisplayOrder).FirstOrDefault();

                    //On recupere le type de metadonnees et on l'ajoute a la volunetrie a affiché
                    var firstResultsByMetadataType = allResultsByMetadataType[metadataType.Id.Value];
                    resultsToDisplay.AddRange(firstResultsByMetadataType);
                }
                else
                {
                    // Categories are visited in the order GetAllOrdered returns them, so earlier
                    // categories claim the threshold budget first.
                    foreach (var category in metadataTypesFamily.ToList())
                    {
                        //On extrait les types de metadonnees de la categorie
                        var metadataTypes = MetadataTypeService.GetByMetadataCategory(category.Id.Value).Where(mt => allResultsByMetadataType.Keys.Contains(mt.Id.Value)).OrderBy(mt => mt.DisplayOrder).ToList();
                        DefineResultsToDisplayForMetadataTypes(metadataTypes, allResultsByMetadataType, resultsToDisplay, threshold);
                    }
                }
            }

            model.TotalResultDisplayedCount = resultsToDisplay.Count;
            model.MetadataInstances = resultsToDisplay;

            // Get the id of the metadata types displayed
            model.MetadataTypeIds = resultsToDisplay.Select(m => m.MetadataTypeId).Distinct().ToList();
            // The alert is raised only when capping dropped at least one result.
            model.DisplayThresholdAlert = results.Count > model.MetadataInstances.Count;
        }

        protected IOrderedEnumerable<IGrouping<string, FilterableMetadataResult>> PrepareSort(List<FilterableMetadataResult> fullTextSearchResult, MetadataGroupingTypesEnum groupEnum)
        {
            //Default
            Dictionary<long, string> metadataTypeLabels = new();
            if (groupEnum == MetadataGroupingTypesEnum.MetadataType)
            {
                List<long> metadataTypesIds = fullTextSearchResult.Select(r => r.MetadataTypeId).Distinct().ToList();
                List<MetadataType> allMetadataTypes = MetadataTypeService.GetByIds(metadataTypesIds);
                metadataTypeLabels = allMetadataTypes.ToDictionary(mt => mt.Id.Value, mt => mt.GetLabel());
            }

            var sortedFullTextSearchResult = PrepareSortByGroupEnum(fullTextSearchResult, groupEnum, metadataTypeLabels);

            if (groupEnum == MetadataGroupingTypesEnum.MetadataType)
            {
                // Groups are keyed by label, not by type id, so two types with the same label fall
                // into one group. GroupBy keeps source order inside each group, so the MainLabel
                // order survives. Every MetadataTypeId in the results must be returned by
                // GetByIds, or the dictionary lookup throws.
                return sortedFullTextSearchResult.GroupBy(r => metadataTypeLabels[r.MetadataTypeId]).OrderBy(ml => ml.Key);
            }

            // Add a safeguard if the mainlabel is empty
            return sortedFullTextSearchResult.GroupBy(r => FieldValueStringHelper.SafeGetFirstLetter(r.MainLabel, "#").ToUpper()).OrderBy(ml => ml.Key);
        }
        private List<FilterableMetadataResult> PrepareSortByGroupEnum(List<FilterableMetadataResult> fullTextSearchResult, MetadataGroupingTypesEnum groupEnum, Dictionary<long, string> metadataTypeLabels)
        {
            if (groupEnum == MetadataGroupingTypesEnum.MetadataType)
            {
                // LINQ's OrderBy is a stable sort, so the second OrderBy becomes the primary key.
                // Results end up sorted by type label, and MainLabel order is kept only among
                // results that share a type label.
                return fullTextSearchResult.OrderBy(r => r.MainLabel).OrderBy(r => metadataTypeLabels[r.MetadataTypeId]).ToList();
            }

            // Alphabetical default
            return fullTextSearchResult.OrderBy(r => r.MainLabel).ToList();
        }

        private void DefineResultsToDisplayForMetadataTypes(List<MetadataType> metadataTypes, Dictionary<long, List<FilterableMetadataResult>> allResultsByMetadataType, List<FilterableMetadataResult> resultsToDisplay, int thresholdResult)
        {
            foreach (MetadataType metadataType in metadataTypes)
            {
                // Every type passed in has results, because the caller keeps only types present in
                // the dictionary.
                var currentMetadataTypeResults = allResultsByMetadataType[metadataType.Id.Value];

                //Pour chaque category de volumetrie on essait d'ajouter tous les resultats. Si on dépasse max on ne va pas au niveau inférieur
                if (thresholdResult >= resultsToDisplay.Count + currentMetadataTypeResults.Count)
                {
                    resultsToDisplay.AddRange(currentMetadataTypeResults);
                }
            }
        }
        #endregion
    }
}
