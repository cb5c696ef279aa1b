/*
 * Runs an advanced search over metadata instances, where each posted filter targets one field of
 * one metadata type. The filters are sent one at a time to the full text search service: a non-OR
 * filter narrows the current result set, and an OR filter starts a new set. The sets are merged
 * per metadata id, loaded into the result model and split into blocks. The model's instances are
 * then stored in session under ResultSessionKey, so GetFilteredSearchResult can re-filter them by
 * tags, domains and metadata types without searching again. Other actions render the search page,
 * a blank filter row and the list of searchable fields the user may read.
 */
using CalreVik.BLL.Services.Common.SearchResults;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Contracts.Constants.Translations;
using CalreVik.Framework.FullTextSearch;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.Maths;
using CalreVik.Front.BLL;
using CalreVik.Front.BLL.Enums;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Session;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using CalreVik.Front.UI.Models.AdvancedSearch;
using CalreVik.Front.UI.Models.Result;
using CalreVik.Front.UI.Models.Search.FullText;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.NavigationContext;
using Microsoft.AspNetCore.Mvc;
using CalreVik.BLL.Services.MetadataFilter;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.UIComponentModel;
using CalreVik.BLL.Core.Entities.FullTextSearch;
using CalreVik.BLL.Core.Entities.Meta;
using NLog;

namespace CalreVik.Front.UI.Controllers.Search
{
    /// <summary>
    /// Supplies the session keys, result view and tracking context that the FullTextSearchBase
    /// helpers use, so this search keeps its results apart from other full text searches.
    /// </summary>
    public class AdvancedSearchController : FullTextSearchBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override string ControllerLabel => "AdvancedSearch";

        protected override ResultViewEnum ResultView => ResultViewEnum.CardsGrid;

        /// <summary>
        /// This label is passed as the context of every tracking action recorded by Search.
        /// </summary>
        protected override string Context => "Advanced Search";

        /// <summary>
        /// Holds the merged result instances written by MetadataSearchResults and read back by
        /// GetFilteredSearchResult.
        /// </summary>
        protected override string ResultSessionKey { get; } = SessionKeys.FullTextMetadataSearchResult;

        protected override string ResultForTabSessionKey { get; } = SessionKeys.FullTextMetadataSearchResultForTab;

        protected override string ResultForSuggestionSessionKey { get; } = SessionKeys.FullTextMetadataSearchSuggestionResult;

        public AdvancedSearchController(IFieldValueEvaluator fieldValueEvaluator) : base(fieldValueEvaluator)
        { }

        #region Methods

        [HttpPost]
        public IActionResult MetadataSearchResults([FromBody] AdvancedSearchFieldsFilter advancedSearchFilter)
        {
            try
            {
                // Values are trimmed in place before validation and before the summary text is
                // built, so surrounding spaces count toward neither the length limits nor the
                // search pattern.
                List<FieldFilterModel> filters = GetAndFormatFilters(advancedSearchFilter.Filters);

                ElementResultViewModel model = new ElementResultViewModel(ContextAccessor)
                {
                    IsAdvancedSearch = true,
                    MetadataSearchText = string.Join(" + ", filters.Where(f => !string.IsNullOrEmpty(f.Value)).Select(f => f.Value)),
                    IsNewSearch = true,
                    AreaLabel = string.Empty,
                    ActionLabel = "Index",
                    ControllerLabel = ControllerLabel,
                    DisplayingHelp = true,
                    PatternExactMatch = string.Empty,
                    ReloadFilters = true,
                    ResultView = ResultView,
                };

                // Validation runs after the model is built but before any rights lookup or search,
                // so an invalid filter never reaches the search service.
                if (!HasAllFiltersValid(filters))
                {
                    return PartialView("~/Views/AdvancedSearch/_NoValidFilter.cshtml");
                }

                // A missing language throws here, and the catch below turns it into the generic
                // error view.
                long languageId = NavigationContextManager.ActiveLanguageId.GetValueOrThrow("Unable to resolve active language");
                var rights = ActiveUserRightsProvider.GetNavigationRights();
                List<DomainRoleMetadataRights> domainRoleMetadataRights = GetRightsForUser(rights);
                // Rights rows exist per metadata type, so one role and domain pair can repeat;
                // DistinctBy keeps one entry per pair. For example, three rows for role 1 in
                // domain 2 become a single RoleAndDomain.
                List<RoleAndDomain> rightsUserAll =
                    domainRoleMetadataRights.DistinctBy(rd => new { rd.DomainId, rd.RoleId })
                        .Select(drmr => new RoleAndDomain(RoleService, DomainService)
                        {
                            RoleId = drmr.RoleId,
                            DomainId = drmr.DomainId
                        }).ToList();

                model.MenuKey = GetActiveMenu(rights);

                // A user with no role and domain pair at all gets the no-rights view instead of an
                // empty result.
                if (!rightsUserAll.Any())
                {
                    return PartialView("~/Views/AdvancedSearch/_NoRights.cshtml");
                }

                Logger.Debug("Start Advanced Searching by content from the metadata full text search service");
                List<SearchMetadataInstancesList> results = AdvancedFullTextSearch(filters, languageId, rightsUserAll);
                Logger.Debug("End Advanced Searching by content from the metadata full text search service");

                // The evaluator context is set before the results are merged and loaded, so the
                // model is built in view mode with this user's rights.
                FieldValueEvaluator.SetContext(MetadataConsultationModes.View, new UserRights(rights), NavigationContextManager.User);
                List<FilterableMetadataResult> mergedResults = MergeMetadataResults(results);
                LoadModelFormResult(mergedResults, ref model);
                BuildBlockMetadata(ref model);

                // The combined "all results" block is built only when the model's threshold flag,
                // as filled by the calls above, is not set.
                if (!model.ThresholdExceeded)
                {
                    BuildBlockMetadataForAll(ref model);
                }

                // Later calls to GetFilteredSearchResult filter this stored list, so it must hold
                // the full unfiltered result.
                ContextAccessor.SetElementInSession(ResultSessionKey, model.MetadataInstances);

                return PartialView("~/Views/Result/_ElementResultView.cshtml", model);
            }
            catch (Exception e)
            {
                Logger.Warn("Error advanced full text search : " + e.Message);

                // A timeout is recognised only from the exception message, ignoring case, and gets
                // its own view.
                if (e.Message.ToLower().Contains("timeout"))
                {
                    return PartialView("~/Views/Search/FullText/_FullTextTimeOut.cshtml", true);
                }

                return PartialView("~/Views/Search/FullText/_FullTextError.cshtml", true);
            }
        }

        /// <summary>
        /// Collapses the result sets, one per OR branch, into one result per metadata id. Header
        /// values come from the first item in each group, and fields are combined with one entry
        /// per FieldId, keeping the first one seen. For example, metadata 7 found in two branches
        /// with fields {3} and {3, 5} becomes one result with fields 3 and 5.
        /// </summary>
        private List<FilterableMetadataResult> MergeMetadataResults(List<SearchMetadataInstancesList> results)
        {
            List<FilterableMetadataResult> finalResult = new List<FilterableMetadataResult>();

            List<FilterableMetadataResult> allResults = results.UnionMany(r => r.Results).ToList();
            IEnumerable<IGrouping<long, FilterableMetadataResult>> groupedResults = allResults.GroupBy(r => r.MetadataId);

            foreach (var searchMetadataInstancesList in groupedResults)
            {
                FilterableMetadataResult? baseResult = searchMetadataInstancesList.FirstOrDefault();

                if (baseResult != null)
                {
                    FilterableMetadataResult newResult = new FilterableMetadataResult
                    {
                        DomainId = baseResult.DomainId,
                        MainLabel = baseResult.MainLabel,
                        MetadataId = baseResult.MetadataId,
                        MetadataTypeId = baseResult.MetadataTypeId,
                        MetadataCategoryId = baseResult.MetadataCategoryId
                    };

                    newResult.FieldsResult = searchMetadataInstancesList
                        .SelectMany(r => r.FieldsResult)
                        .DistinctBy(f => f.FieldId).ToList();

                    finalResult.Add(newResult);
                }
            }

            return finalResult;
        }

        private List<FieldFilterModel> GetAndFormatFilters(List<FieldFilterModel> filters)
        {
            TrimFilterValue(filters);

            return filters;
        }

        /// <summary>
        /// An empty list is invalid. Otherwise every filter needs a trimmed value of 2 to 125
        /// characters and a non-null, non-zero metadata type id and field id. For example, " a "
        /// trims to "a", which is too short and rejects the whole search.
        /// </summary>
        private bool HasAllFiltersValid(List<FieldFilterModel> filters)
        {
            if (filters.Count > 0)
            {
                return filters.All(f => !string.IsNullOrEmpty(f.Value)
                                        && f.Value.Length >= 2
                                        && f.Value.Length <= 125
                                        && f.MetadataTypeId != null
                                        && f.MetadataTypeId != 0
                                        && f.FieldId != null
                                        && f.FieldId != 0);
            }

            return false;
        }

        /// <summary>
        /// Changes the posted filter objects themselves rather than copies, so the caller's list
        /// holds the trimmed values.
        /// </summary>
        private void TrimFilterValue(List<FieldFilterModel> filters)
        {
            filters.ForEach(f =>
            {
                if (!string.IsNullOrEmpty(f.Value))
                {
                    f.Value = f.Value.Trim();
                }
            });
        }

        /// <summary>
        /// Delegates to the base class to build the rights-based filters for the posted result
        /// model.
        /// </summary>
        [HttpPost]
        public IActionResult GetRightsFilters([FromBody] ElementResultViewModel postedData)
        {
            return GetRightsFiltersBaseForSearch(postedData);
        }

        /// <summary>
        /// Method that allow user to search a metadata value in the full text search service only by content.
        /// </summary>
        private List<SearchMetadataInstancesList> AdvancedFullTextSearch(List<FieldFilterModel> filters, long languageId, List<RoleAndDomain> rightsUserAll, Dictionary<long, List<long>>? workflowStates = null)
        {
            // Each OR branch adds one list here, and the branch still open after the loop is added
            // at the end.
            List<SearchMetadataInstancesList> searchResults = new List<SearchMetadataInstancesList>();

            // The first filter is always searched without restriction, and its Operator is never
            // read.
            var firstFilter = filters.FirstOrDefault();
            SearchMetadataInstancesList? searchMetadataInstancesList = Search(firstFilter, languageId, rightsUserAll, null, workflowStates);

            // Filters are applied left to right with no precedence. For A, B(AND), C(OR), D(AND),
            // the sets are A, then B within A, then a new set for C, then D within C, giving two
            // lists: [A and B] and [C and D].
            for (int filterIndex = 1; filterIndex < filters.Count; filterIndex++)
            {
                FieldFilterModel filter = filters[filterIndex];

                // Filters whose value is shorter than two characters are skipped here rather than
                // rejected.
                if (!string.IsNullOrEmpty(filter.Value) && filter.Value.Length >= 2)
                {
                    // Any operator other than OR is treated as AND.
                    if (filter.Operator != LogicOperatorEnum.OR)
                    {
                        // The ids already matched are passed as exclusiveMetadataIds, which limits
                        // the next search to those instances.
                        List<long> metadataIds = searchMetadataInstancesList.Results.Select(m => m.MetadataId).ToList();
                        var searchResultsFilters = Search(filter, languageId, rightsUserAll, metadataIds, workflowStates);
                        searchMetadataInstancesList = MergeMatchingFieldsForAndOperator(searchMetadataInstancesList, searchResultsFilters);
                    }
                    else
                    {
                        searchResults.Add(searchMetadataInstancesList);
                        searchMetadataInstancesList = Search(filter, languageId, rightsUserAll, null, workflowStates);
                    }
                }
            }

            searchResults.Add(searchMetadataInstancesList);

            return searchResults;
        }

        /// <summary>
        /// Returns currentResult itself, changed in place. For each instance also present in the
        /// previous set, the previous matched fields are appended and duplicates are removed by
        /// FieldValueId, so the highlights from earlier AND filters are kept.
        /// </summary>
        private static SearchMetadataInstancesList MergeMatchingFieldsForAndOperator(SearchMetadataInstancesList previousResults, SearchMetadataInstancesList currentResult)
        {
            List<FilterableMetadataResult> currentResults = currentResult.Results;

            foreach (var result in currentResults)
            {
                var previous = previousResults.Results.FirstOrDefault(r => r.MetadataId == result.MetadataId);

                if (previous != null)
                {
                    List<FullTextSearchMetadataInstanceFieldResult> fieldsResult = previous.FieldsResult;

                    // Previous fields go after the current ones, so on a duplicate FieldValueId
                    // the current entry wins.
                    result.FieldsResult.AddRange(fieldsResult);

                    result.FieldsResult = result.FieldsResult.DistinctBy(fr => fr.FieldValueId).ToList();
                }
            }

            return currentResult;
        }

        /// <summary>
        /// Runs one filter as a full text query on a single field, then records a tracking action
        /// for it. An AND chain of n filters therefore records n actions.
        /// </summary>
        private SearchMetadataInstancesList Search(FieldFilterModel filter, long languageId, List<RoleAndDomain> rightsUserAll, List<long>? exclusiveMetadataIds = null, Dictionary<long, List<long>>? workflowStates = null)
        {
            // Only the workflow states allowed for the current user are passed to the service.
            var allowedWorkflowState = WorkflowEngine.GetAllowedState(NavigationContextManager.User);
            List<long>? allowedWorkflowStates = allowedWorkflowState.ToList();

            Logger.Debug("Start Searching by content from the metadata full text search service");

            // The search context maps the filter's metadata type to a one-field list. The .Value
            // calls assume the ids were already checked by HasAllFiltersValid.
            Dictionary<long, List<long>> contextToSearch = new()
            {
                {
                    filter.MetadataTypeId.Value,
                    new List<long>
                    {
                        filter.FieldId.Value
                    }
                }
            };

            // The pattern sent to the service has forbidden characters stripped, while the model's
            // display text keeps the original value.
            string patternText = StringTools.RemoveForbiddenCharacter(filter.Value);

            SearchMetadataInstancesList? searchMetadataInstancesList =
                MetadataInstanceFullTextSearchService.GetByContent(
                    patternText,
                    languageId,
                    rightsUserAll,
                    string.Empty,
                    allowedWorkflowStates,
                    searchMode: filter.SearchMode,
                    exactPhraseMode: ExactPhraseModeEnum.None,
                    inclusiveSearchMode: InclusiveSearchModeEnum.None,
                    search: contextToSearch,
                    workflowStates: workflowStates,
                    filter.CaseSensitive,
                    exclusiveMetadataIds,
                    false, null);

            Logger.Debug("End Searching by content from the metadata full text search service");

            long userId = NavigationContextManager.CurrentSessionUserId.GetValueOrThrow("Unable to resolve current session id of user");
            var context = Context;
            // The referring page is recorded as the tracking URL, or an empty string when there is
            // no Referer header.
            string url = Request.Headers.Referer.FirstOrDefault() ?? string.Empty;
            var searchContent = searchMetadataInstancesList.SearchContentParameters;
            AddTrackingAction(userId, context, url, null, searchContent);

            return searchMetadataInstancesList;
        }

        [HttpPost]
        public IActionResult GetFilteredSearchResult([FromBody] FilterResultViewModel postedData)
        {
            try
            {
                ElementResultViewModel model = new ElementResultViewModel(ContextAccessor)
                {
                    GroupByFilterEnumId = postedData.GroupByFilterEnumId.GetValueOrThrow("Impossible to read the MetadataGroupingTypesEnum into parameters"),
                    IsAdvancedSearch = true,
                    AreaLabel = string.Empty,
                    ActionLabel = "Index",
                    ControllerLabel = ControllerLabel,
                    DisplayingHelp = true,
                    IsNewSearch = false,
                    PatternExactMatch = string.Empty,
                    ResultView = ResultView,
                    MenuKey = postedData.MenuKey
                };

                INavigationRightsCache rights = ActiveUserRightsProvider.GetNavigationRights();

                FieldValueEvaluator.SetContext(MetadataConsultationModes.View, new UserRights(rights), NavigationContextManager.User);

                MetadataFilterParameter filterParameter = MetadataFilterService.GenerateMetadataFilterParameter(
                    postedData.TagsFilter.ToList(),
                    postedData.DomainsFilter.ToList(),
                    postedData.MetadataTypesFilter.ToList());

                model.MetadataInstances = ApplyFilterOnResultsAndUpdateModel(ResultSessionKey, filterParameter, ref model);

                // Grouping uses the posted enum id directly; a missing id would already have
                // thrown in the model initialiser above.
                model.GroupedMetadata = PrepareSort(model.MetadataInstances, (MetadataGroupingTypesEnum)postedData.GroupByFilterEnumId.Value);
                model.GroupByFilterEnumId = postedData.GroupByFilterEnumId.GetValueOrThrow("Impossible to read the MetadataGroupingTypesEnum into parameters");

                BuildBlockMetadata(ref model);

                int thresholdResult = ApplicationSettingHelperService.GetDefaultThresholdSearchResult();

                // The threshold is recomputed for the filtered set. With a threshold of 500, 501
                // displayed results set the flag and suppress the "all results" block.
                model.ThresholdExceeded = thresholdResult < model.TotalResultDisplayedCount;

                if (!model.ThresholdExceeded)
                {
                    BuildBlockMetadataForAll(ref model);
                }

                return PartialView("~/Views/Result/_ElementResultView.cshtml", model);
            }
            catch (Exception e)
            {
                Logger.Warn("Error full text search : " + e.Message);
                return PartialView("~/Views/Search/FullText/_FullTextError.cshtml", true);
            }
        }

        /// <summary>
        /// Makes one block per group key and drops any block whose metadata list comes back empty.
        /// </summary>
        private void BuildBlockMetadata(ref ElementResultViewModel model)
        {
            foreach (var groupedMetadata in model.GroupedMetadata)
            {
                List<FilterableMetadataResult> tabMetadataList = groupedMetadata.ToList();

                MetadataBlockFilterableResultViewModel block = BuildBlockMetadataForTab(tabMetadataList, groupedMetadata.Key);

                if (block.MetadataList.Any())
                {
                    model.MetadataBlocks.Add(block);
                }
            }
        }

        /// <summary>
        /// Flattens the existing blocks into one list and inserts it at index 0, so the "all
        /// results" block comes before the per-group blocks. It must run after BuildBlockMetadata
        /// has filled MetadataBlocks.
        /// </summary>
        private void BuildBlockMetadataForAll(ref ElementResultViewModel model)
        {
            var metadataList = model.MetadataBlocks.SelectMany(mb => mb.MetadataList.Select(m => m)).ToList();

            MetadataBlockFilterableResultViewModel block = new MetadataBlockFilterableResultViewModel(MetadataInstanceService);
            block.MetadataList = metadataList;
            block.Header = UITranslationProvider.GetLabel("MetadataSearch", "searchAllResults");

            model.MetadataBlocks.Insert(0, block);
        }

        [RequireAuthentication]
        public IActionResult Index()
        {
            var rights = ActiveUserRightsProvider.GetNavigationRights();

            MetadataFullTextSearchResultViewModel model = new MetadataFullTextSearchResultViewModel(ContextAccessor)
            {
                AreaLabel = string.Empty,
                ActionLabel = "Index",
                ControllerLabel = ControllerLabel,
                DisplayingHelp = true,
                IsAdvancedSearch = true,
                DisplayingRightMenu = true,
                RightMenuContext = RightMenuContextMenu.Portal,
            };

            model.ActiveMenuPath = GetActiveMenu(rights);

            return View(model);
        }

        /// <summary>
        /// Returns "Advanced module" when the user has the advanced module feature and "Portal"
        /// otherwise. The value is used as the model's menu key or active menu path.
        /// </summary>
        private string GetActiveMenu(INavigationRightsCache? navigationRightsCache = null)
        {
            bool portalAccess = UserHasAccessToApplicationFeature
            (
                "FunctionalityAccess_AdvancedModule",
                navigationRightsCache: navigationRightsCache
            );

            if (!portalAccess) return "Portal";

            return "Advanced module";
        }

        [HttpPost]
        public IActionResult GetFieldFilter(long filterId)
        {
            return PartialView("~/Views/AdvancedSearch/_AdvancedSearchFieldFilter.cshtml", filterId);
        }

        /// <summary>
        /// Lists the fields of a metadata type that the user can read through any selected role,
        /// limited to string, predefined list, numeric and file attachment data types. The list is
        /// optionally narrowed by a label substring.
        /// </summary>
        public List<FieldSelectListItem> GetFields(long metadataTypeId, string text)
        {
            List<FieldSelectListItem> items = new List<FieldSelectListItem>();

            var navigationRightsCache = ActiveUserRightsProvider.GetNavigationRights();
            var selectedRoles = NavigationContextManager.SelectedRoleIds;

            IEnumerable<DomainRoleMetadataRights> drmrInfos =
                navigationRightsCache.AllUserDomainRoleMetadataRights
                    .Where(drmr => drmr.MetadataTypeId == metadataTypeId && selectedRoles.Contains(drmr.RoleId!.Value) && drmr.AllowRead);

            // A field is offered only if its FieldCategoryId matches the category of one of these
            // rows, null included.
            List<long?> fieldCategoryIds = drmrInfos.Select(drmr => drmr.FieldCategoryId).ToList();

            MetadataType? metadataType = MetadataTypeService.GetById(metadataTypeId, allowNonExisting: true);

            // An unknown metadata type id gives an empty list rather than an error.
            if(metadataType == null)
            {
                return items;
            }

            var fields = FieldService.GetAllForMetadataType(metadataType)
                .Where(f => f.DataType.IsClearString()
                            || f.DataType.InternalName == "PredefinedList"
                            || f.DataType.IsNumeric()
                            || f.DataType.InternalName == "FileAttachment");

            foreach (Field field in fields)
            {
                if (fieldCategoryIds.Contains(field.FieldCategoryId))
                {
                    FieldSelectListItem item = CreateFieldItem(field, metadataType);

                    items.Add(item);
                }
            }

            CompareInfo compare = CultureInfo.InvariantCulture.CompareInfo;

            // Matching is an ordinal, case-insensitive substring test, so "dat" matches "Date".
            // Null or empty text keeps every item.
            if (!string.IsNullOrEmpty(text))
            {
                items = items
                    .Where(r => compare.IndexOf(r.FieldLabel, text, CompareOptions.OrdinalIgnoreCase) >= 0)
                    .ToList();
            }

            return items;
        }

        private FieldSelectListItem CreateFieldItem(Field field, MetadataType metadataType)
        {
            FieldSelectListItem item = new FieldSelectListItem();

            item.FieldDisplayOrder = field.DisplayOrder == null ? null : (long)field.DisplayOrder.Value;
            // The id combines both keys as "typeId-fieldId", for example "12-45", so one value
            // identifies the field within its metadata type.
            item.FieldId = $"{metadataType.Id}-{field.Id}";
            item.FieldLabel = field.GetLabel();

            return item;
        }

        #endregion
    }
}
