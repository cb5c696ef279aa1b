/*
 * Serves the advanced search page, where a user posts a list of field filters and gets back
 * rendered partial views of matching metadata instances. MetadataSearchResults trims and checks
 * the filters and keeps only the user's rights for the currently selected roles. It then runs one
 * full-text search per filter, where an And filter narrows the running group and an Or filter
 * starts a new group. The groups are merged per metadata instance and turned into domain, tag and
 * grouping filters plus result blocks, and the merged list is stored in the session.
 * GetFilteredSearchResult rebuilds the result view for a posted grouping option and posted tag,
 * domain and type filters. GetFields lists the searchable fields of a metadata type that the user
 * may read, and every individual search writes an action-tracking record.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CalreVik.BLL.Core.Collections.FullText;
using CalreVik.BLL.Core.Entities.FullTextSearch;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.InstanceSearch.FullText;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.BLL.Services.MetadataFilter;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.Statistic;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Contracts.Constants;
using CalreVik.Front.BLL.Enums;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.BLL.Session;
using CalreVik.Front.UI.Models.AdvancedSearch;
using CalreVik.Front.UI.Models.Result;
using CalreVik.Front.UI.Models.Search.FullText;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FullTextSearch;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.Maths;
using CalreVik.Framework.UIComponentModel;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using NLog;

#endregion

namespace CalreVik.Front.UI.Controllers.Search
{
    /// <summary>
    /// Most injected services are handed to FullTextSearchBase. The ones kept here are used only by
    /// this controller: search, settings, action tracking, session/context, workflow engine and
    /// metadata filter.
    /// </summary>
    public class AdvancedSearchController : FullTextSearchBase
    {
        private readonly IMetadataInstanceFullTextSearchService _metadataInstanceFullTextSearchService;
        private readonly IApplicationSettingHelperService _applicationSettingHelperService;
        private readonly IContextManagementService _contextManagementService;
        private readonly IActionTrackingManagementService _actionTrackingManagementService;
        private readonly IContextService _contextService;
        private readonly ISessionService _sessionService;
        /// <summary>
        /// Queried on every single search for the workflow states the current user may see, so
        /// search results are limited to those states.
        /// </summary>
        private readonly IWorkflowEngine _workFlowService;
        private readonly IMetadataFilterService _metadataFilterService;

        /// <summary>
        /// Initializes a new instance of the <see cref="AdvancedSearchController" /> class.
        /// </summary>
        /// <param name="metadataInstanceFullTextSearchService">The metadata instance full text search service.</param>
        /// <param name="fieldService">The field service.</param>
        /// <param name="metadataInstanceService">The metadata instance service.</param>
        /// <param name="metadataTypeService">The metadata type service.</param>
        /// <param name="domainService">The domain service.</param>
        /// <param name="roleService">The role service.</param>
        /// <param name="metadataTypePictureService">The metadata type picture service.</param>
        /// <param name="applicationSettingHelperService">The application setting helper service.</param>
        /// <param name="tagAssignmentService">The tag assignment service.</param>
        /// <param name="tagService">The tag service.</param>
        /// <param name="contextManagementService">The context management service.</param>
        /// <param name="actionTrackingManagementService">The action tracking management service.</param>
        /// <param name="contextService">The context service.</param>
        /// <param name="sessionService">The session service.</param>
        /// <param name="metadataCategoryService">The metadata category service.</param>
        /// <param name="urlHelper">The URL helper.</param>
        /// <param name="metadataFilterService">The metadata filter service.</param>
        /// <param name="workflowEngine">The workflow engine service.</param>
        public AdvancedSearchController(IMetadataInstanceFullTextSearchService metadataInstanceFullTextSearchService,
            IFieldService fieldService,
            IMetadataInstanceService metadataInstanceService,
            IMetadataTypeService metadataTypeService,
            IDomainService domainService,
            IRoleService roleService,
            IMetadataTypePictureService metadataTypePictureService,
            IApplicationSettingHelperService applicationSettingHelperService,
            ITagAssignmentService tagAssignmentService,
            ITagService tagService,
            IContextManagementService contextManagementService,
            IActionTrackingManagementService actionTrackingManagementService,
            IContextService contextService,
            ISessionService sessionService,
            IMetadataCategoryService metadataCategoryService,
            IUrlHelper urlHelper,
            IMetadataFilterService metadataFilterService,
            IWorkflowEngine workflowEngine) : base(metadataTypeService,
            fieldService,
            metadataInstanceService,
            domainService,
            roleService,
            metadataTypePictureService,
            tagAssignmentService,
            tagService,
            metadataCategoryService,
            urlHelper, metadataFilterService)
        {
            _metadataInstanceFullTextSearchService = metadataInstanceFullTextSearchService;
            _applicationSettingHelperService = applicationSettingHelperService;
            _contextManagementService = contextManagementService;
            _actionTrackingManagementService = actionTrackingManagementService;
            _contextService = contextService;
            _sessionService = sessionService;
            // The metadata filter service also goes to the base constructor; this copy is used
            // directly by GetFilteredSearchResult.
            _metadataFilterService = metadataFilterService;
            _workFlowService = workflowEngine;
        }

        /// <summary>
        /// The new modifier hides the base Logger, so entries written from this class go to a
        /// logger named after this class. The static logger is shared by all controller instances.
        /// </summary>
        private static new ILogger Logger { get; } = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Metadata search available for the search menu
        /// These metadata must have at least one field "available" in search"
        /// </summary>
        /// <param name="advancedSearchFilter">The advanced search filter.</param>
        /// <returns></returns>
        [HttpPost]
        public IActionResult MetadataSearchResults([FromBody] AdvancedSearchFieldsFilter advancedSearchFilter)
        {
            // Any exception thrown below, including one from validation, rights lookup or the
            // search service, is turned into a partial error view by the catch block instead of
            // reaching the caller.
            try
            {
                // The posted list is trimmed in place and the same instance is returned, so
                // advancedSearchFilter.Filters itself holds the trimmed values afterwards.
                var filtersPosted = GetAndFormatFilters(advancedSearchFilter.Filters);

                // Flags for a fresh search; ReloadFilters asks the result view to rebuild its
                // filter panel from the new results.
                var resultViewModel = new ElementResultViewModel()
                {
                    IsAdvancedSearch = true,
                    IsNewSearch = true,
                    AreaLabel = string.Empty,
                    ActionLabel = "Index",
                    ControllerLabel = "AdvancedSearch",
                    DisplayingHelp = true,
                    PatternExactMatch = "",
                    ReloadFilters = true,
                    ResultView = ResultViewEnum.AdvancedSearch,
                };

                // Validation runs after trimming, so a value posted as " a " becomes "a" and fails
                // the two-character minimum, returning the no-valid-filter view before any search
                // runs.
                if (!HasAllFiltersValid(filtersPosted))
                    return PartialView("~/Views/AdvancedSearch/_NoValidFilter.cshtml");

                // Throws when no active language is set; the exception is caught below and the
                // generic error view is returned.
                var languageId = NavigationContextManager.ActiveLanguageId.GetValueOrThrow("Unable to resolve active language");
                var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
                var rightsUserAll = navigationRights.AllUserDomainRoleMetadataRights;
                var rolesIdUser = NavigationContextManager.SelectedRoleIds.ToList();
                // Keeps only rights rows whose role is among the roles selected in the navigation
                // context; a row with a null RoleId makes GetValueOrThrow throw.
                var rightsUserCurrentRoles = rightsUserAll.Where(drmr => rolesIdUser.Contains(drmr.RoleId.GetValueOrThrow(null))).ToList();
                // Collapses rights to one RoleAndDomain per distinct domain/role pair. For
                // example, three rows for role 4 in domain 1, each on a different metadata type,
                // yield a single entry.
                var rightsUserAllCurrentRoles = rightsUserCurrentRoles
                    .DistinctBy(rd => new { rd.DomainId, rd.RoleId })
                    .Select(drmr => new RoleAndDomain(RoleService, DomainService) { RoleId = drmr.RoleId, DomainId = drmr.DomainId }).ToList();

                // The evaluator is configured for portal consultation with the user's rights and
                // identity before BuildBlockMetadata and BuildBlockMetadataForAll receive it.
                var fieldValueEvaluator = GetService<IFieldValueEvaluator>();
                var metadataConsultationModeForPictureAndAvailableRoles = MetadataConsultationModes.Portal;
                var rightsUser = new UserRights(navigationRights);
                var userInfo = NavigationContextManager.User;
                fieldValueEvaluator.SetContext(metadataConsultationModeForPictureAndAvailableRoles, rightsUser, userInfo);

                // Runs before the rights check, so the active menu is set on the model even when
                // the no-rights view is returned instead.
                DefineActiveMenu(ref resultViewModel, navigationRights);

                // With no domain/role pair for the selected roles, no search is issued at all.
                if (!rightsUserAllCurrentRoles.Any())
                    return PartialView("~/Views/AdvancedSearch/_NoRights.cshtml");

                Logger.Debug($"Start Advanced Searching by content from the metadata full text search service");

                // Returns one result list per Or group; each group is the outcome of a chain of
                // And filters.
                var resultFullTextSearch = AdvancedFullTextSearch(filtersPosted, languageId, rightsUserAllCurrentRoles);

                Logger.Debug("End Advanced Searching by content from the metadata full text search service");

                var defaultSearchThreshold = _applicationSettingHelperService.GetDefaultThresholdSearchResult();

                // An instance found in several Or groups appears once here, so the counts below
                // count instances, not raw hits.
                List<FullTextSearchMetadataInstanceResult> mergedResults = MergeMetadataResults(resultFullTextSearch);

                // DomainId.Value throws if any merged result has no domain; that ends in the error
                // view.
                resultViewModel.DomainFilter = BuildDomainsFilter(mergedResults.Select(r => r.DomainId.Value).Distinct().ToList());
                resultViewModel.TagsFilter = BuildTagsFilter(mergedResults.Select(r => r.MetadataId).Distinct().ToList());
                // A new search always starts grouped by metadata type. The
                // filtered-result action regroups with the option the user posts.
                var metadataGroupingTypeEnum = MetadataGroupingTypesEnum.MetadataType;
                // Both counts are set from the same merged list here; on a new search nothing has
                // been filtered out yet.
                resultViewModel.GroupByFilterOptions = BuildGroupByFilterOptions();
                resultViewModel.GroupByFilterEnumId = (int)metadataGroupingTypeEnum;
                resultViewModel.MetadataInstances = mergedResults;
                resultViewModel.TotalResultCount = mergedResults.Count;
                resultViewModel.TotalResultDisplayedCount = resultViewModel.MetadataInstances.Count;

                // PrepareSort orders and groups the merged results by metadata type before the
                // blocks are built.
                var groupedResults = PrepareSort(mergedResults, metadataGroupingTypeEnum);
                BuildBlockMetadata(ref resultViewModel, groupedResults, fieldValueEvaluator);

                // The threshold compares against the displayed count. With a threshold of 50, 30
                // results also get BuildBlockMetadataForAll, while 80 results keep only what
                // BuildBlockMetadata produced.
                if (defaultSearchThreshold >= resultViewModel.TotalResultDisplayedCount)
                {
                    BuildBlockMetadataForAll(ref resultViewModel, fieldValueEvaluator);
                }

                // The merged list is kept in the session under FullTextMetadataSearchResult so it
                // outlives this request.
                ContextAccessor.SetElementInSession(SessionKeys.FullTextMetadataSearchResult, resultViewModel.MetadataInstances);
                return PartialView("~/Views/Result/_ElementResultView.cshtml", resultViewModel);
            }
            catch (Exception ex)
            {
                // Only the exception message is logged. A message containing "timeout" in any
                // letter case selects the timeout view; any other failure selects the generic
                // error view.
                Logger.Warn("Error advanced full text search : " + ex.Message);
                return ex.Message.ToLower().Contains("timeout")
                    ? PartialView("~/Views/Search/FullText/_FullTextTimeOut.cshtml", true)
                    : PartialView("~/Views/Search/FullText/_FullTextError.cshtml", true);
            }
        }

        /// <summary>
        /// Records one tracking entry per search call under the context named "Advanced Search". If
        /// that context is missing, the method logs an error and returns, and a failed Save is only
        /// logged, so the search itself never fails because of tracking. The referer header, or an
        /// empty string, is stored as the action URL.
        /// </summary>
        private void SaveActionTracking(string searchContent)
        {
            var context = _contextManagementService.GetContextByName("Advanced Search");
            if (context == null)
            {
                Logger.Error("Action not tracked cause the context is not defined - InternalName : Advanced Search");
                return;
            }

            var actionTracking = new ActionTracking(MetadataInstanceService, _sessionService, _contextService)
            {
                ContextId = context.Id,
                SessionId = NavigationContextManager.CurrentSessionUserId,
                SearchContent = searchContent,
                UrlAction = Request.Headers.Referer.FirstOrDefault() ?? string.Empty
            };

            var result = _actionTrackingManagementService.Save(actionTracking);
            if (result.IsSuccess)
                Logger.Debug("Advanced search tracked successfully");
            else
                Logger.Error("An error occurred while tracking the Advanced search");
        }

        /// <summary>
        /// Combines the result lists of all Or groups and groups them by MetadataId. The first
        /// occurrence supplies the instance header (domain, label, type, picture, state, workflow).
        /// Field results from every occurrence are pooled, keeping the first per FieldId. Example:
        /// instance 7 with field 3 in group A and fields 3 and 5 in group B becomes one entry with
        /// field 3 from A and field 5 from B.
        /// </summary>
        private List<FullTextSearchMetadataInstanceResult> MergeMetadataResults(List<FullTextSearchMetadataInstancesList> results)
        {
            var combinedResults = new List<FullTextSearchMetadataInstanceResult>();
            var resultsList = results.UnionMany(r => r.Results).ToList();
            var groupedResults = resultsList.GroupBy(r => r.MetadataId);
            foreach (var result in groupedResults)
            {
                var firstResult = result.FirstOrDefault();
                if (firstResult is null)
                    continue;

                var combinedResult = new FullTextSearchMetadataInstanceResult
                {
                    DomainId = firstResult.DomainId,
                    MainLabel = firstResult.MainLabel,
                    MetadataId = firstResult.MetadataId,
                    MetadataTypeId = firstResult.MetadataTypeId,
                    PictureKey = firstResult.PictureKey,
                    StateId = firstResult.StateId,
                    StateName = firstResult.StateName,
                    WorkflowId = firstResult.WorkflowId,
                    WorkflowName = firstResult.WorkflowName
                };

                combinedResult.FieldsResult = result
                    .SelectMany(r => r.FieldsResult)
                    .DistinctBy(f => f.FieldId)
                    .ToList();

                combinedResults.Add(combinedResult);
            }

            return combinedResults;
        }

        /// <summary>
        /// Returns the very list it received, after trimming.
        /// </summary>
        private List<FieldFilterModel> GetAndFormatFilters(List<FieldFilterModel> filters)
        {
            TrimFilterValue(filters);
            return filters;
        }

        /// <summary>
        /// Valid only when the list is non-empty and every filter has a value of 2 to 125
        /// characters and a non-null, non-zero MetadataTypeId and FieldId. One bad filter rejects
        /// the whole request, and an empty list is rejected too.
        /// </summary>
        private bool HasAllFiltersValid(List<FieldFilterModel> filters)
        {
            if (filters.Count > 0 &&
                filters.All(f => !string.IsNullOrEmpty(f.Value) &&
                                 (f.Value.Length >= 2 && f.Value.Length <= 125) &&
                                 f.MetadataTypeId != null &&
                                 f.MetadataTypeId != 0 &&
                                 f.FieldId != null &&
                                 f.FieldId != 0))
                return true;

            return false;
        }

        private void TrimFilterValue(List<FieldFilterModel> filters)
        {
            filters.ForEach(f =>
            {
                // Null or empty values are left alone; a whitespace-only value becomes an empty
                // string and then fails validation.
                if (!string.IsNullOrEmpty(f.Value)) f.Value = f.Value.Trim();
            });
        }

        /// <summary>
        /// Runs no search: it echoes the posted model back with the grouping options rebuilt and
        /// the view type forced to AdvancedSearch, and renders the filter panel.
        /// </summary>
        [HttpPost]
        public IActionResult GetRightsFilters([FromBody] ElementResultViewModel postedData)
        {
            postedData.GroupByFilterOptions = BuildGroupByFilterOptions();
            postedData.ResultView = ResultViewEnum.AdvancedSearch;
            return PartialView("~/Views/Result/_FilterResultView.cshtml", postedData);
        }

        /// <summary>
        /// Filters are read left to right, and the first one is always searched without
        /// restriction, whatever its operator. An Or filter closes the current group and opens a
        /// new one; any other operator narrows the current group. So A And B Or C And D yields two
        /// groups, (A,B) and (C,D), meaning And binds tighter than Or. The list must not be empty,
        /// because Search dereferences the first filter; MetadataSearchResults guarantees this
        /// through validation.
        /// </summary>
        private List<FullTextSearchMetadataInstancesList> AdvancedFullTextSearch(
            List<FieldFilterModel> filters,
            long languageId,
            List<RoleAndDomain> rightsUserAll,
            Dictionary<long, List<long>> workflowStates = null)
        {
            var resultsFullTextSearch = new List<FullTextSearchMetadataInstancesList>();
            var firstFilter = filters.FirstOrDefault();
            var currentResult = Search(firstFilter, languageId, rightsUserAll, null, workflowStates);

            for (var i = 1; i < filters.Count; i++)
            {
                var filter = filters[i];
                // A skipped filter leaves the current group and the grouping unchanged.
                if (string.IsNullOrEmpty(filter.Value) || filter.Value.Length < 2) continue;

                if (filter.Operator == LogicOperatorEnum.Or)
                {
                    resultsFullTextSearch.Add(currentResult);
                    currentResult = Search(filter, languageId, rightsUserAll, null, workflowStates);
                    continue;
                }

                // The metadata ids of the current group are handed to the next search as
                // exclusiveMetadataIds. Its result then replaces the group, so instances it does
                // not return leave the group.
                var exclusiveMetadataIds = currentResult.Results.Select(m => m.MetadataId).ToList();
                var results = Search(filter, languageId, rightsUserAll, exclusiveMetadataIds, workflowStates);
                currentResult = MergeMatchingFieldsForAndOperator(currentResult, results);
            }

            resultsFullTextSearch.Add(currentResult);
            return resultsFullTextSearch;
        }

        /// <summary>
        /// Mutates and returns currentResult. For each instance in the new result, the previous
        /// match's field results are appended and then de-duplicated by FieldValueId, the earliest
        /// entry winning. Example: current fields [11,12] plus previous [10,11] give [11,12,10].
        /// Instances present only in the previous result are not carried over.
        /// </summary>
        private static FullTextSearchMetadataInstancesList MergeMatchingFieldsForAndOperator(
            FullTextSearchMetadataInstancesList previousResults,
            FullTextSearchMetadataInstancesList currentResult)
        {
            var results = currentResult.Results;
            foreach (var result in results)
            {
                // A linear lookup per result, so the cost grows with the product of both result
                // counts.
                var previousResult = previousResults.Results.FirstOrDefault(r => r.MetadataId == result.MetadataId);
                if (previousResult is null)
                    continue;

                var fieldResults = previousResult.FieldsResult;
                result.FieldsResult.AddRange(fieldResults);
                result.FieldsResult = result.FieldsResult.DistinctBy(fr => fr.FieldValueId).ToList();
            }

            return currentResult;
        }

        /// <summary>
        /// Each call fetches the allowed workflow states for the user, then asks the full-text
        /// service to search only the filter's single field of its single metadata type.
        /// Exact-phrase mode is fixed to Exclusive and inclusive mode to Inclusive, while search
        /// mode and case sensitivity come from the filter. The service result is converted with
        /// MetadataTypeService, and a tracking record is saved with the service's
        /// SearchContentParameters.
        /// </summary>
        private FullTextSearchMetadataInstancesList Search(FieldFilterModel filter, long languageId,
            List<RoleAndDomain> rightsUserAll, List<long> exclusiveMetadataIds = null,
            Dictionary<long, List<long>> workflowStates = null)
        {
            var allowedStateIds = _workFlowService.GetAllowedState(NavigationContextManager.User).ToList();
            Logger.Debug("Start Searching by content from the metadata full text search service");
            // The dictionary maps one metadata type id to a one-element field list, for example
            // {12: [40]}. A null MetadataTypeId or FieldId throws here.
            var fields = new Dictionary<long, List<long>> { { filter.MetadataTypeId.Value, new List<long> { filter.FieldId.Value } } };
            var result = _metadataInstanceFullTextSearchService.GetByContent(filter.Value, languageId, rightsUserAll, string.Empty,
                allowedStateIds, filter.SearchMode, ExactPhraseModeEnum.Exclusive, InclusiveSearchModeEnum.Inclusive, fields,
                workflowStates, filter.CaseSensitive, exclusiveMetadataIds).ToFullTextSearchMetadataInstancesList(MetadataTypeService);

            Logger.Debug("End Searching by content from the metadata full text search service");
            SaveActionTracking(result.SearchContentParameters);

            return result;
        }

        /// <summary>
        /// Builds a follow-up result view for a search already run; IsNewSearch is false and the
        /// grouping comes from the posted option. A missing GroupByFilterEnumId, or null tag,
        /// domain or type filter lists, throw and lead to the generic error view. Unlike the first
        /// search, there is no separate timeout view here.
        /// </summary>
        [HttpPost]
        public IActionResult GetFilteredSearchResult([FromBody] FilterResultViewModel postedData)
        {
            try
            {
                var resultViewModel = new ElementResultViewModel();
                {
                    resultViewModel.GroupByFilterEnumId = postedData.GroupByFilterEnumId
                        .GetValueOrThrow("Impossible to read the MetadataGroupingTypesEnum into parameters");
                    resultViewModel.IsAdvancedSearch = true;
                    resultViewModel.AreaLabel = string.Empty;
                    resultViewModel.ActionLabel = "Index";
                    resultViewModel.ControllerLabel = "AdvancedSearch";
                    resultViewModel.DisplayingHelp = true;
                    resultViewModel.IsNewSearch = false;
                    resultViewModel.PatternExactMatch = "";
                    resultViewModel.ResultView = ResultViewEnum.AdvancedSearch;
                    resultViewModel.MenuKey = postedData.MenuKey;
                };

                // The posted tag, domain and metadata type selections are combined into one filter
                // parameter for ApplyFilterOnSearchResult, which also receives the view model by
                // reference.
                var selectedFilters = _metadataFilterService.GenerateMetadataFilterParameter(
                    postedData.TagsFilter.ToList(),
                    postedData.DomainsFilter.ToList(),
                    postedData.MetadataTypesFilter.ToList()
                );

                resultViewModel.MetadataInstances = ApplyFilterOnSearchResult(selectedFilters, ref resultViewModel);

                var fieldValueEvaluator = GetService<IFieldValueEvaluator>();
                var rights = base.ActiveUserRightsProvider.GetNavigationRights();
                fieldValueEvaluator.SetContext(MetadataConsultationModes.Portal, new UserRights(rights), NavigationContextManager.User);

                // The posted integer is cast straight to MetadataGroupingTypesEnum; it is not
                // checked against the defined values here.
                var orderedList = PrepareSort(resultViewModel.MetadataInstances, (MetadataGroupingTypesEnum)postedData.GroupByFilterEnumId.Value);
                resultViewModel.GroupByFilterEnumId = postedData.GroupByFilterEnumId.GetValueOrThrow("Impossible to read the MetadataGroupingTypesEnum into parameters");
                BuildBlockMetadata(ref resultViewModel, orderedList, fieldValueEvaluator);

                var defaultSearchThreshold = _applicationSettingHelperService.GetDefaultThresholdSearchResult();
                // The same display threshold rule as the first search applies to the filtered
                // results.
                if (defaultSearchThreshold >= resultViewModel.TotalResultDisplayedCount)
                {
                    BuildBlockMetadataForAll(ref resultViewModel, fieldValueEvaluator);
                }

                return PartialView("~/Views/Result/_ElementResultView.cshtml", resultViewModel);
            }
            catch (Exception ex)
            {
                Logger.Warn("Error full text search : " + ex.Message);
                return PartialView("~/Views/Search/FullText/_FullTextError.cshtml", true);
            }
        }

        /// <summary>
        /// method for call the view
        /// </summary>
        /// <returns></returns>
        [RequireAuthentication]
        public IActionResult Index()
        {
            // Requires an authenticated user. The page model turns on the right-hand menu in its
            // result-view context and carries the active menu path computed from the user's
            // navigation rights.
            var userRights = ActiveUserRightsProvider.GetNavigationRights();
            var viewModel = new MetadataFullTextSearchResultViewModel(ContextAccessor)
            {
                AreaLabel = string.Empty,
                ActionLabel = "Index",
                ControllerLabel = "AdvancedSearch",
                DisplayingHelp = true,
                IsAdvancedSearch = true,
                DisplayingRightMenu = true,
                RightMenuContext = RightMenuContextMenu.ResultView,
            };

            viewModel.ActiveMenuPath = GetActiveMenu(userRights);

            return View(viewModel);
        }

        /// <summary>
        /// Get a new small advanced search filter (metadata and metadata type
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public IActionResult GetFieldFilter(long filterId)
        {
            // Renders one empty filter row. The caller-supplied id is the partial's model so the
            // client can tell rows apart.
            return PartialView("~/Views/AdvancedSearch/_AdvancedSearchFieldFilter.cshtml", filterId);
        }

        /// <summary>
        /// Returns the searchable fields of one metadata type that the user can read under the
        /// selected roles. Readable rights rows for that type give the allowed field categories.
        /// Only fields whose data type is a clear string, PredefinedList, numeric or FileAttachment
        /// are offered, and only if their category is allowed. An unknown metadata type returns an
        /// empty list.
        /// </summary>
        public List<FieldSelectListItem> GetFields(long metadataTypeId, string text)
        {
            List<FieldSelectListItem> fields = new List<FieldSelectListItem>();

            var rightsUser = ActiveUserRightsProvider.GetNavigationRights();
            // On sélectionne tous les droits au métadonnées actifs
            var listMetadataTypesRoleRights = rightsUser.AllUserDomainRoleMetadataRights;
            var rolesSelected = NavigationContextManager.SelectedRoleIds;
            var listMetadataTypesRoleRightsIdsForSelectedRoles = listMetadataTypesRoleRights
                .Where(drmr => drmr.MetadataTypeId == metadataTypeId && rolesSelected.Contains(drmr.RoleId.Value) && drmr.AllowRead)
                .Select(drmr => drmr.FieldCategoryId)
                .ToList();
            // On sélectionne le métadonnées actif
            var metadataType = MetadataTypeService.GetById(metadataTypeId, allowNonExisting: true);
            if (metadataType is null) return fields;

            var fieldsByMetadataType = FieldService.GetAllForMetadataType(metadataType)
                .Where(f =>
                    (f.DataType.IsClearString() || f.DataType.InternalName == "PredefinedList" ||
                     f.DataType.IsNumeric() || f.DataType.InternalName == "FileAttachment"));

            foreach (var field in fieldsByMetadataType)
            {
                if (listMetadataTypesRoleRightsIdsForSelectedRoles.Contains(field.FieldCategoryId))
                {
                    FieldSelectListItem fieldItem = CreateFieldItem(field, metadataType);
                    fields.Add(fieldItem);
                }
            }

            // Filter to get metadata field at end user
            CompareInfo compare = CultureInfo.InvariantCulture.CompareInfo;
            // With null or empty text every readable field is returned. Otherwise a label must
            // contain the text in an ordinal, case-insensitive comparison, so "ref" matches
            // "Reference".
            if (!String.IsNullOrEmpty(text))
                fields = fields.Where(r => compare.IndexOf(r.FieldLabel, text, CompareOptions.OrdinalIgnoreCase) >= 0)
                    .ToList();
            return fields;
        }

        /// <summary>
        /// Builds one select item whose FieldId is the composite "typeId-fieldId", for example
        /// "12-40" for field 40 of type 12, alongside the field's display order and label.
        /// </summary>
        private FieldSelectListItem CreateFieldItem(CalreVik.BLL.Core.Entities.Meta.Field field, MetadataType metadataType)
        {
            var listItem = new FieldSelectListItem
            {
                FieldDisplayOrder = field.DisplayOrder,
                FieldId = $"{metadataType.Id}-{field.Id}",
                FieldLabel = field.GetLabel()
            };
            return listItem;
        }
    }
}
