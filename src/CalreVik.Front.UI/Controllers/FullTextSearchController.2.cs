/*
 * Serves the full-text metadata search screens: an entry page, the main result list, a second
 * "suggestion" pass, merging those suggestions in, filtering, and paged tab contents.
 * MetadataSearchResults runs the search through SearchFromContent and stores the full hit list in
 * session under ResultSessionKey. The suggestion, tab and filter actions read that list back, so
 * it must be called first. Extra suggestion hits are kept under ResultForSuggestionSessionKey
 * until DisplayMetadataSearchSuggestionResults merges them into the stored list. Each tab's built
 * content is cached under ResultForTabSessionKey plus the tab header, and every action that
 * changes the result set clears those caches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using CalreVik.BLL.Core.Collections.FullText;
using CalreVik.BLL.Core.Entities.FullTextSearch;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta;
using CalreVik.BLL.Services.Meta.InstanceSearch.FullText;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.BLL.Services.MetadataFilter;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FullTextSearch;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.BLL.Session;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using CalreVik.Front.UI.Models.Result;
using Microsoft.AspNetCore.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using System.Data;


namespace CalreVik.Front.UI.Controllers
{
    /// <summary>
    /// Builds on FullTextSearchBase, using its session access, grouping (PrepareSort), filter
    /// builders and menu helpers together with the services captured in this class.
    /// </summary>
    public class FullTextSearchController : Search.FullTextSearchBase
    {
        /// <summary>
        /// One static NLog logger for all instances; every caught failure below is logged at Warn
        /// level with only the exception message.
        /// </summary>
        private static readonly NLog.ILogger Logger =
            NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Held for this class's own calls; the metadata type and metadata filter services are also
        /// handed to the base constructor, so both layers share the same instances.
        /// </summary>
        private readonly IMetadataInstanceFullTextSearchService _metadataInstanceFullTextSearchService;
        private readonly IApplicationSettingHelperService       _applicationSettingHelperService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IMetadataFilterService _metadataFilterService;

        private readonly IWorkflowEngine _workflowEngine;

        public FullTextSearchController(IMetadataInstanceFullTextSearchService metadataInstanceFullTextSearchService,
                                        IFieldService fieldService, IMetadataInstanceService metadataInstanceService,
                                        IMetadataTypeService metadataTypeService, IRoleService roleService,
                                        IDomainService domainService, IMetadataTypePictureService metadataTypePictureService,
                                        IApplicationSettingHelperService applicationSettingHelperService, ITagAssignmentService tagAssignmentService,
                                        ITagService tagService, IMetadataCategoryService metadataCategoryService, IUrlHelper urlHelper,
                                        IMetadataFilterService metadataFilterService,
                                        IWorkflowEngine workflowEngine) : base(metadataTypeService, fieldService, metadataInstanceService,
                                                                               domainService, roleService,
                                                                               metadataTypePictureService, tagAssignmentService, tagService, metadataCategoryService, urlHelper, metadataFilterService)
        {
            _metadataInstanceFullTextSearchService = metadataInstanceFullTextSearchService;
            _metadataTypeService                   = metadataTypeService;
            _applicationSettingHelperService       = applicationSettingHelperService;
            _metadataFilterService                 = metadataFilterService;
            _workflowEngine                        = workflowEngine;
        }

        /// <summary>
        /// Search metadata by content
        /// </summary>
        [RequireAuthentication]
        public IActionResult MetadataSearchByContent(string content, bool isSearchMoreAction = false, string redirectUrl = null)
        {
            // Runs no search: it only prepares the guided-search page model. ActionLabel and
            // ControllerLabel name the result action that performs the search. IsNewSearch and
            // ReloadFilters mark this as a fresh search.
            var nrs                 = ActiveUserRightsProvider.GetNavigationRights();
            var searchInstanceModel = new ElementResultViewModel
                                      {
                                          MetadataSearchText       = content,
                                          MetadataSearchTextProtected = ProtectedMetadataFullTextSearch(content, true),
                                          AreaLabel                      = string.Empty,
                                          ActionLabel                  = "MetadataSearchResults",
                                          ControllerLabel = ControllerLabel,
                                          IsNewSearch =  true,
                                          ReloadFilters  = true,
                                          DisplayingHelp = true,
                                          RedirectUrl = DefineRedirectUrlForCloseSearch(redirectUrl,ControllerLabel,SessionKeys.RedirectGuidedSearchUrl),
                                          ResultView     = ResultView,
                                          IsMarketplaceSearchBar = IsMarketplace,
                                          DisplayingAdvancedSearchButton = !IsMarketplace,
                                          IsSearchMoreAction = isSearchMoreAction,
                                          DisplayingRightMenu = true,
                                          RightMenuContext = Front.BLL.Enums.RightMenuContextMenu.ResultView
                                      };

            // Action tracking is switched on only for a first search; a search-more request leaves
            // the tracking fields at their defaults.
            if (!isSearchMoreAction)
            {
                searchInstanceModel.ActiveActionTracking = true;
                searchInstanceModel.ActionTrackingContext = Context;
                searchInstanceModel.SearchContentActionTracking = content;
            }

            // Passed by ref so the base helper can set menu state on the model, or replace it,
            // using the user's navigation rights.
            DefineActiveMenu(ref searchInstanceModel,nrs);

            return View($"~/Views/Search/FullText/MetadataFullTextGuidedSearchResult.cshtml", searchInstanceModel);
        }
        
        /// <param name="content">content to search</param>
        public IActionResult MetadataSearchResults(string content,bool isSearchMoreAction)
        {
            // Any exception becomes an error partial rather than a failed request; timeouts are
            // told apart only by the exception message.
            try
            {
                var nrs                 = ActiveUserRightsProvider.GetNavigationRights();
                var searchInstanceModel = new ElementResultViewModel
                                          {
                                              IsNewSearch = false,
                        
                                              ReloadFilters = true,

                                              ResultView = ResultView
                                          };

                DefineActiveMenu(ref searchInstanceModel, nrs);

                // Text shorter than two characters returns the empty tab view without searching,
                // and the session result list is left as it was.
                if (string.IsNullOrEmpty(content) || content.Length < 2)
                {
                    return PartialView($"~/Views/Result/_TabElementResultView.cshtml", searchInstanceModel);
                }

                // Throws when no active language is set; the catch below turns that into the error
                // partial.
                var languageId       = NavigationContextManager.ActiveLanguageId.GetValueOrThrow("Unable to resolve active language");
                // Only rights for the roles the user has currently selected are used (GetRightsForUser).
                var rightsUserAll               = GetRightsForUser(nrs);
                // Several rights rows can share one domain-role pair (for example one row per
                // metadata type), so DistinctBy collapses them. For example, rows (D1,R1,T1),
                // (D1,R1,T2) and (D2,R1,T1) give two pairs: (D1,R1) and (D2,R1).
                var userDomainsRoles = rightsUserAll.DistinctBy(rd => new {rd.DomainId,rd.RoleId}).Select(drmr => new CalreVik.BLL.Services.Security.UserSecurity.RoleAndDomain(RoleService,DomainService) {RoleId = drmr.RoleId, DomainId = drmr.DomainId}).ToList();

                // On a first search the service gets a map built from the readable metadata types;
                // on a search-more request it gets null, so the query is not narrowed by that map.
                var metadataTypeMainLabelFields =
                    isSearchMoreAction ? null : DefineFieldContextForFirstSearch(rightsUserAll);

                // A fresh key is generated for each new search and passed to the service. The
                // suggestion action later compares it with the key the service echoes back.
                var searchKey                  = GenerateSearchKey();
                var fullTextSearchResult = SearchFromContent(content,
                                                             searchKey,
                                                             languageId,
                                                             userDomainsRoles,
                                                             metadataTypeMainLabelFields,
                                                             false);

                // The complete hit list is stored before LoadModelFormResult may trim the
                // displayed set to the threshold, so later tab, filter and suggestion requests
                // work on every hit.
                ContextAccessor.SetElementInSession(ResultSessionKey,
                                                    fullTextSearchResult.Results);

                LoadModelFormResult(fullTextSearchResult.Results, ref searchInstanceModel);

                searchInstanceModel.IsSearchMoreAction = isSearchMoreAction;
                // The service's too-small flag is passed to the view even when results were
                // returned.
                searchInstanceModel.ContentTooSmall   = fullTextSearchResult.ContentTooSmall;
                // Tab caches were built from the previous result set and would otherwise be served
                // again by the endless-scrolling action.
                ClearTabsContentSession(ResultForTabSessionKey);
                return PartialView($"~/Views/Result/_TabElementResultView.cshtml", searchInstanceModel);
            }
            catch (Exception e)
            {
                Logger.Warn("Error full text search : " + e.Message);
                // Case-insensitive substring test: any message containing "timeout" shows the
                // timeout partial, and everything else shows the generic error partial.
                if (e.Message.ToLower().Contains("timeout"))
                {
                    return PartialView($"~/Views/Search/FullText/_FullTextTimeOut.cshtml", false);
                }
                return PartialView($"~/Views/Search/FullText/_FullTextError.cshtml", false);
            }
        }

        /// <summary>
        /// Fills counts, filters and group headers from a hit list. TotalResultCount is always the
        /// full count, while the displayed instances can be cut down by the threshold. Filters are
        /// built from all hits, not only the displayed ones.
        /// </summary>
        protected void LoadModelFormResult(List<FullTextSearchMetadataInstanceResult> fullTextResults,
                                         ref       ElementResultViewModel model)
        {
            model.TotalResultCount = fullTextResults.Count;
            // The threshold comes from application settings. For example, with a threshold of 100
            // and 250 hits, the base helper chooses what goes into MetadataInstances; with 80 hits
            // the list is used as is.
            var defaultNumberFtsResultDispayed = _applicationSettingHelperService.GetDefaultThresholdSearchResult();
            if (fullTextResults.Count > defaultNumberFtsResultDispayed)
            {
                DefineResultsToDisplayForThreshold(model,
                                                   fullTextResults,
                                                   defaultNumberFtsResultDispayed);
            }
            else
            {
                // The same list object is assigned, not a copy, so later changes through
                // model.MetadataInstances also affect the caller's list.
                model.MetadataInstances = fullTextResults;
            }

            var metadataTypesIds = fullTextResults.Select(r => r.MetadataTypeId).Distinct().ToList();

            var metadataTypes = MetadataTypeService.GetByIds(metadataTypesIds);

            model.MetadataTypesFilter = BuildMetadataTypeFilter(metadataTypes, model.MetadataTypeIds);
            
            model.TagsFilter = BuildTagsFilter(fullTextResults.Select(r => r.MetadataId).Distinct().ToList());

            // DomainId.Value requires every hit to carry a domain; a null domain throws
            // InvalidOperationException, which the calling actions catch.
            model.DomainFilter = BuildDomainsFilter(fullTextResults.Select(r => r.DomainId.Value).Distinct().ToList());

            model.InitDefaultSearchParameters();

            // The first display always groups by metadata type. Its numeric value is stored so
            // later requests can send it back as GroupByFilterEnumId.
            var groupKey = MetadataGroupingTypesEnum.MetadataType;

            model.GroupByFilterOptions = BuildGroupByFilterOptions();
            model.GroupByFilterEnumId  = (int) groupKey;
            
            // Only the displayed instances are grouped. The group keys become the tab headers,
            // which LoadContentForTabEndLessScrolling later matches against postedData.Header.
            var sortFullTextResults = PrepareSort(model.MetadataInstances,groupKey);

            model.GroupsOfMetadatas = sortFullTextResults.Select(glm => glm.Key).ToList();

            // The "all results" tab is added first only when the displayed count fits within the
            // threshold. With a threshold of 100, 80 displayed gets the tab and 120 does not.
            if (defaultNumberFtsResultDispayed >= model.MetadataInstances.Count)
            {
                var allResultLabel = UITranslationProvider.GetLabel("MetadataSearch", "searchAllResults");
                model.GroupsOfMetadatas.Insert(0, allResultLabel);
            }

            model.TotalResultDisplayedCount = model.MetadataInstances.Count;
        }

        /// <summary>
        /// Runs a second search in suggestion mode, where remaining words may match as prefixes. It
        /// keeps only hits missing from the stored main results and reports how many there are. The
        /// main result list in session is not changed here.
        /// </summary>
        [HttpPost]
        public IActionResult MetadataSearchSuggestionResults(string content, bool isSearchMoreAction)
        {
            try
            {
                // Uses the same two-character minimum as the main search, but answers with JSON
                // Success=false instead of a view.
                if (string.IsNullOrEmpty(content) || content.Length < 2)
                {
                    return new JsonResult(new
                                          {
                                              Success = false
                                          });
                }

                var nrs = ActiveUserRightsProvider.GetNavigationRights();

                var languageId = NavigationContextManager.ActiveLanguageId.GetValueOrThrow("Unable to resolve active language");
                var rightsUserAll = GetRightsForUser(nrs);
                var userDomainsRoles = rightsUserAll.DistinctBy(rd => new { rd.DomainId, rd.RoleId }).Select(drmr => new CalreVik.BLL.Services.Security.UserSecurity.RoleAndDomain(RoleService, DomainService) { RoleId = drmr.RoleId, DomainId = drmr.DomainId }).ToList();

                var metadataTypeMainLabelFields =
                    isSearchMoreAction ? null : DefineFieldContextForFirstSearch(rightsUserAll);

                // Reuses the session's search key instead of generating a new one, so the
                // suggestion pass is tied to the current search.
                var searchKey =
                    ContextAccessor.GetElementInSession<string>(SessionKeys.FullTextSearchKey);

                var fullTextSearchSuggestionResult = SearchFromContent(content,
                                                                       searchKey,
                                                                       languageId,
                                                                       userDomainsRoles,
                                                                       metadataTypeMainLabelFields,
                                                                       true);

                var actualResults =
                    ContextAccessor.GetElementInSession<List<FullTextSearchMetadataInstanceResult>>(
                        ResultSessionKey);

                // Example: main hits {1,2,3} and suggestion hits {2,4,5} give common {2}, so only
                // 4 and 5 remain as suggestions.
                var fullTextCommonMetadataIdResult = actualResults.Select(fter => fter.MetadataId)
                                                                  .Intersect(fullTextSearchSuggestionResult
                                                                             .Results.Select(ftsr => ftsr.MetadataId))
                                                                  .ToList();

                var suggestionNotInSearchResult
                    = fullTextSearchSuggestionResult.Results
                                                    .Where(ftsr => !fullTextCommonMetadataIdResult.Contains(ftsr.MetadataId))
                                                    .ToList();

                if (suggestionNotInSearchResult.Any())
                {
                    // Flags are set before storing so the merged list can tell suggestion hits
                    // from main hits.
                    suggestionNotInSearchResult.Each(r => r.IsSuggestionResult = true);

                    var sessionSearchKey =
                        ContextAccessor.GetElementInSession<string>(SessionKeys.FullTextSearchKey);

                    // The key is read from session again and compared with the key the service
                    // returned. Hits are stored only when they still belong to the search in
                    // session, so an older suggestion pass cannot replace a newer search's data.
                    if (sessionSearchKey == fullTextSearchSuggestionResult.SearchKey)
                    {
                        ContextAccessor.SetElementInSession(ResultForSuggestionSessionKey,
                                                            suggestionNotInSearchResult);
                    }
                }

                ClearTabsContentSession(ResultForTabSessionKey);
                // TotalSuggestions counts the new hits even when the key check above skipped
                // storing them.
                return new JsonResult(new
                                      {Success = true, TotalSuggestions = suggestionNotInSearchResult.Count});
            }
            catch (Exception e)
            {
                Logger.Warn("Error full text search for suggestion : " + e.Message);
                return new JsonResult(new
                                      {Success = false});
            }
        }

        /// <summary>
        /// Appends the stored suggestion hits to the main list and re-renders the result tabs. It
        /// deduplicates by MetadataId again, so a second call adds nothing because every suggestion
        /// is then already present.
        /// </summary>
        public IActionResult DisplayMetadataSearchSuggestionResults()
        {
            try
            {
                if (ContextAccessor.KeyExistsInSession(ResultForSuggestionSessionKey))
                {
                    var suggestionsResults =
                        ContextAccessor
                           .GetElementInSession<List<FullTextSearchMetadataInstanceResult>>(
                                                                                            ResultForSuggestionSessionKey);

                    // The current list is read from SessionKeys.FullTextMetadataSearchResult, and
                    // the merged list is written under ResultSessionKey.
                    var actualResults =
                        ContextAccessor
                           .GetElementInSession<List<FullTextSearchMetadataInstanceResult>>(SessionKeys
                                                                                               .FullTextMetadataSearchResult);

                    var fullTextCommonMetadataIdResult = actualResults
                                                        .Select(fter => fter.MetadataId)
                                                        .Intersect(suggestionsResults
                                                                  .Select(ftsr => ftsr.MetadataId))
                                                        .ToList();

                    var suggestionNotInSearchResult
                        = suggestionsResults
                         .Where(ftsr => !fullTextCommonMetadataIdResult.Contains(ftsr.MetadataId))
                         .ToList();

                    // Suggestions go after the existing hits. AddRange changes the list object
                    // that was read from session before it is stored again.
                    actualResults.AddRange(suggestionNotInSearchResult);

                    ContextAccessor.SetElementInSession(ResultSessionKey, actualResults);

                    var searchResult = new ElementResultViewModel
                                          {IsNewSearch = false, ReloadFilters = true, ResultView = ResultView};
                    var nrs  = ActiveUserRightsProvider.GetNavigationRights();
                    DefineActiveMenu(ref searchResult, nrs);
                    LoadModelFormResult(actualResults, ref searchResult);
                    ClearTabsContentSession(ResultForTabSessionKey);
                    return PartialView($"~/Views/Result/_TabElementResultView.cshtml", searchResult);
                }

                // With no stored suggestions the action returns JSON failure instead of a partial
                // view.
                Logger.Warn("FullTextMetadataSearchSuggestionResult does not exists in ContextAccessor");
                return new JsonResult(new {Success = false});
            }
            catch (Exception ex)
            {
                Logger.Warn("Error full text search to display suggestion : " + ex.Message);
                return new JsonResult(new {Success = false});
            }
        }

        /// <summary>
        /// Removes diacritics and splits the text on whitespace. Only the longest word goes to the
        /// search service; the other words are checked locally by CheckAllWordsForResult. Example:
        /// "data quality report" sends "quality", then requires "report" and "data" in one field of
        /// each hit.
        /// </summary>
        private FullTextSearchMetadataInstancesList SearchFromContent(string                                        content,
                                                                      string                                        searchKey,
                                                                      long                                          languageId,
                                                                      List<CalreVik.BLL.Services.Security.UserSecurity.RoleAndDomain>                userDomainsRoles,
                                                                      Dictionary<long, List<long>> metadataTypeMainLabelFields,
                                                                      bool forSuggestion
                                                                      )
        {
            var normalizedContent = content.RemoveDiacritics();

            // Split() with no arguments splits on any whitespace; runs of spaces give empty
            // entries, which have length zero and sort last. OrderByDescending is stable, so words
            // of equal length keep their typed order.
            var wordsToSearch = normalizedContent.Split().OrderByDescending(w => w.Length).ToList();

            var stringToSearch = wordsToSearch[0];

            var wordsToCheck = wordsToSearch.Skip(1).ToList();

            // The workflow states allowed for the current user are passed to the service to limit
            // which instances can be returned.
            var allowedState = _workflowEngine.GetAllowedState(NavigationContextManager.User).ToList();

            Logger.Debug("Start Searching by content from the metadata full text search service");
            var fullTextSearchResult = _metadataInstanceFullTextSearchService.GetByContent(stringToSearch,
                                                                                         languageId,
                                                                                         userDomainsRoles,
                                                                                         searchKey,
                                                                                         allowedState,
                                                                                         forSuggestion ? SearchModeEnum.Suggestion : SearchModeEnum.SearchResult,
                                                                                         metadataTypes:metadataTypeMainLabelFields, forDataMarketplace: IsMarketplace).ToFullTextSearchMetadataInstancesList(_metadataTypeService);
            Logger.Debug("End Searching by content from the metadata full text search service");

            // A single-word search, or one the service flagged as too small, returns the service
            // result unchanged.
            if (!fullTextSearchResult.ContentTooSmall && wordsToCheck.Count() > 0)
            {
                // After filtering, DomainIds gets one entry per remaining hit (ids can repeat),
                // and MetadataTypes is narrowed to the types that still have hits.
                fullTextSearchResult.Results = CheckAllWordsForResult(wordsToCheck, fullTextSearchResult, forSuggestion).ToList()!;
                var domainFound = fullTextSearchResult.Results.Select(r => r.DomainId.Value).ToList();
                var allMetadataTypesFound = fullTextSearchResult.Results.Select(r => r.MetadataTypeId).ToList();
                fullTextSearchResult.DomainIds = domainFound;
                fullTextSearchResult.MetadataTypes = fullTextSearchResult.MetadataTypes.Where(mt => allMetadataTypesFound.Contains(mt.Id.Value)).ToList();
            }
            return fullTextSearchResult;
        }

        /// <summary>
        /// Lazily yields each hit that has at least one field containing every remaining word. All
        /// the words must appear in the same field. The inner break stops a hit from being yielded
        /// twice.
        /// </summary>
        private IEnumerable<FullTextSearchMetadataInstanceResult> CheckAllWordsForResult(List<string>   wordsToCheck,
                                                                                         FullTextSearchMetadataInstancesList fullTextSearchResult,
                                                                                         bool forSuggestion
                                                                                         )
        {
            // The word must start at a word boundary, after whitespace, or at the start of the
            // text. Search mode also requires a boundary, whitespace or end after it, which forces
            // whole words. Suggestion mode drops that suffix, so "qual" matches "quality" only as
            // a suggestion.
            var patternFormat = "(\\b|\\s|^){0}" + (forSuggestion ? "" : "(\\b|\\s|$)");

            foreach (var result in fullTextSearchResult.Results)
            {
                foreach (var fieldResult in result.FieldsResult)
                {
                    var fullCheckResult = true;

                    foreach (var word in wordsToCheck)
                    {
                        // The field text loses its diacritics just like the search words, and
                        // matching ignores case. Regex.Escape makes characters such as '.' or '+'
                        // in a word literal.
                        if (!Regex.IsMatch(fieldResult.FullTextComputedValue.RemoveDiacritics(),
                                           string.Format(patternFormat, Regex.Escape(word)),
                                           RegexOptions.IgnoreCase))
                        {
                            fullCheckResult = false;
                            break;
                        }
                    }

                    if (fullCheckResult)
                    {
                        yield return result;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Renders the posted tab model straight into the list partial, without session access or
        /// searching.
        /// </summary>
        [HttpPost]
        public IActionResult LoadContentForTab([FromBody] ElementResultTabItemViewModel postedData)
        {
            try
            {
                return PartialView($"~/Views/Result/_ListViewElementResultView.cshtml", postedData);
            }
            catch (Exception e)
            {
                Logger.Warn("Error full text search : " + e.Message);
                if (e.Message.ToLower().Contains("timeout"))
                {
                    return PartialView($"~/Views/Search/FullText/_FullTextTimeOut.cshtml", false);
                }

                return PartialView($"~/Views/Search/FullText/_FullTextError.cshtml", false);
            }
        }

        /// <summary>
        /// Serves one tab's rows to a Kendo grid page by page. The first request for a header
        /// builds and caches the list under ResultForTabSessionKey plus that header. Later pages
        /// come from that cache until an action clears the tab caches.
        /// </summary>
        public IActionResult LoadContentForTabEndLessScrolling([DataSourceRequest] DataSourceRequest request, ElementResultTabItemViewModel postedData)
        {
            try
            {
                var keySession = ResultForTabSessionKey + postedData.Header;

                List<RelatedMetadataFullTextViewModel> relatedMetadataFullTextResult = new ();

                if (ContextAccessor.KeyExistsInSession(keySession))
                {
                    relatedMetadataFullTextResult =
                        ContextAccessor.GetElementInSession<List<RelatedMetadataFullTextViewModel>>(keySession);

                }
                else
                {
                    // Posted tag, domain and type selections are applied to a lightweight
                    // projection of the stored hits. The surviving ids then pick the full hit
                    // objects back out.
                    var metadataFilterParameter = _metadataFilterService.GenerateMetadataFilterParameter(postedData.TagIds, postedData.DomainIds, postedData.MetadataTypeIds);

                    var allMetadataResults = ContextAccessor.GetElementInSession<List<FullTextSearchMetadataInstanceResult>>(ResultSessionKey);

                    var metadatasFiltrable = allMetadataResults.Select(ftsr =>
                                                                   new MetadataFiltrable()
                                                                   {
                                                                       MetadataId     = ftsr.MetadataId,
                                                                       DomainId       = ftsr.DomainId,
                                                                       MetadataTypeId = ftsr.MetadataTypeId
                                                                   }).ToList();

                    var contentForSearchFilteredIds =
                        ApplyFilterForMetadataFiltrable(metadatasFiltrable, metadataFilterParameter).Select(mf => mf.MetadataId).ToList();

                    var contentForSearchFiltered =
                        allMetadataResults.Where(ftsr => contentForSearchFilteredIds.Contains(ftsr.MetadataId)).ToList();

                    var nrs = ActiveUserRightsProvider.GetNavigationRights();

                    // The evaluator is set to portal consultation mode with the user's rights
                    // before BuildBlockMetadataForTab uses it to render field values.
                    var fieldValueEvaluator = GetService<IFieldValueEvaluator>();
                    fieldValueEvaluator.SetContext(CalreVik.BLL.Services.NavigationUrl.MetadataConsultationModes.Portal, new
                                                       CalreVik.BLL.Services.Security.UserRights(nrs), NavigationContextManager.User);

                    List<FullTextSearchMetadataInstanceResult> results = new List<FullTextSearchMetadataInstanceResult>();

                    // The "all" tab takes every filtered hit ordered by MainLabel. Other tabs
                    // regroup by the posted grouping and take the group whose key equals the
                    // header. If no group matches, FirstOrDefault yields null, ToList throws, and
                    // the catch returns the error partial.
                    if (postedData.IsForAll)
                    {
                        results = contentForSearchFiltered.OrderBy(c => c.MainLabel).ToList();
                    }
                    else
                    {
                        var sortFullTextResults =
                            PrepareSort(contentForSearchFiltered,
                                        (MetadataGroupingTypesEnum) postedData.GroupByFilterEnumId.Value);

                        results = sortFullTextResults.FirstOrDefault(g => g.Key == postedData.Header).ToList();
                    }

                    BuildBlockMetadataForTab(ref postedData, results, false, fieldValueEvaluator);

                    // Only a built block is cached. Exact matches come first because true sorts
                    // before false in descending order, and ties keep their order.
                    if (postedData.MetadataBlock != null)
                    {
                        relatedMetadataFullTextResult = postedData.MetadataBlock.MetadataList
                                                                  .OrderByDescending(m => m.IsExactMatch).ToList();

                        ContextAccessor.SetElementInSession(keySession,
                                                            relatedMetadataFullTextResult);
                    }
                }

                // Kendo applies the request's paging and sorting to the whole cached list, so
                // scrolling does not search again.
                return Json(relatedMetadataFullTextResult.ToDataSourceResult(request));
                
            }
            catch (Exception e)
            {
                Logger.Warn("Error full text search : " + e.Message);
                if (e.Message.ToLower().Contains("timeout"))
                {
                    return PartialView($"~/Views/Search/FullText/_FullTextTimeOut.cshtml", false);
                }

                return PartialView($"~/Views/Search/FullText/_FullTextError.cshtml", false);
            }
        }

        /// <summary>
        /// Collects the distinct metadata type ids the user may read and loads those types. It
        /// returns the service's long-keyed map, built with the false flag and the marketplace
        /// flag. MetadataTypeId.Value must be set on every readable rights row.
        /// </summary>
        private Dictionary<long, List<long>>
            DefineFieldContextForFirstSearch(List<CalreVik.BLL.Services.Security.UserSecurity.DomainRoleMetadataRights> rightsUserAll)
        {
            var metadataTypeIdsForFilter = rightsUserAll.Where(ru => ru.AllowRead)
                                                        .Select(ru => ru.MetadataTypeId.Value).Distinct()
                                                        .ToList();

            var metadataTypesAssigned = _metadataTypeService.GetByIds(metadataTypeIdsForFilter);

            return _metadataInstanceFullTextSearchService
                  .DefineMetadataFilterContentForField(metadataTypesAssigned, false, IsMarketplace);
        }

        /// <summary>
        /// Re-renders tabs for new filter choices without searching again;
        /// ApplyFilterOnSearchResult picks the instances and may set more fields on the model
        /// through ref.
        /// </summary>
        [HttpPost]
        public IActionResult GetFilteredSearchResult([FromBody] FilterResultViewModel postedData)
        {
            try
            {
                var resultPostedData = new ElementResultViewModel
                                       {
                                           // NormalizeSearch for data returned, protected for the rest..
                                           MetadataSearchText = ProtectedMetadataFullTextSearch(postedData.Text, false),
                                           MetadataSearchTextProtected = ProtectedMetadataFullTextSearch(postedData.Text,true),
                                           GroupByFilterEnumId = postedData.GroupByFilterEnumId.GetValueOrThrow("Impossible to read the MetadataGroupingTypesEnum into parameters"),
                                           AreaLabel = string.Empty,
                                           ActionLabel = "MetadataSearchResults",
                                           ControllerLabel = ControllerLabel,
                                           IsNewSearch = false,
                                           IsSearchMoreAction = postedData.IsSearchMoreAction,
                                           DisplayingHelp = true,
                                           MenuKey = postedData.MenuKey,
                                           RedirectUrl = postedData.RedirectUrl,
                                           ResultView = ResultView
                                       };


                var metadataFilterParameter = _metadataFilterService.GenerateMetadataFilterParameter(postedData.TagsFilter.ToList(),
                                                                                                     postedData.DomainsFilter.ToList(),
                                                                                                     postedData.MetadataTypesFilter.ToList());

                resultPostedData.MetadataInstances = ApplyFilterOnSearchResult(metadataFilterParameter, ref resultPostedData);

                var nrs = ActiveUserRightsProvider.GetNavigationRights();

                // Unlike the search actions, which use GetRightsForUser, this map is built from
                // all of the user's domain-role rights.
                var dict = DefineFieldContextForFirstSearch(nrs.AllUserDomainRoleMetadataRights);

                var sortFullTextResults =
                    PrepareSort(resultPostedData.MetadataInstances,
                                (MetadataGroupingTypesEnum) postedData.GroupByFilterEnumId);

                resultPostedData.GroupByFilterEnumId =
                    postedData.GroupByFilterEnumId.GetValueOrThrow("Impossible to read the MetadataGroupingTypesEnum into parameters");
                resultPostedData.GroupsOfMetadatas = sortFullTextResults.Select(glm => glm.Key).ToList();  

                var defaultNumberFtsResultDispayed = _applicationSettingHelperService.GetDefaultThresholdSearchResult();
                // TotalResultDisplayedCount is not assigned in this method, so this test uses
                // whatever value the model holds after ApplyFilterOnSearchResult.
                if (defaultNumberFtsResultDispayed >= resultPostedData.TotalResultDisplayedCount)
                {
                    var allResultLabel = UITranslationProvider.GetLabel("MetadataSearch", "searchAllResults");
                    resultPostedData.GroupsOfMetadatas.Insert(0, allResultLabel);
                }

                resultPostedData.MetadataTypeMainLabelFields = dict;

                // The escaped normalized text lets the view use the search text as a literal
                // pattern to spot exact matches.
                resultPostedData.PatternExactMatch = Regex.Escape(resultPostedData.MetadataSearchText);

                ClearTabsContentSession(ResultForTabSessionKey);

                return PartialView($"~/Views/Result/_TabElementResultView.cshtml", resultPostedData);
            }
            catch (Exception e)
            {
                Logger.Warn("Error full text search : " + e.Message);
                if (e.Message.ToLower().Contains("timeout"))
                {
                    return PartialView($"~/Views/Search/FullText/_FullTextTimeOut.cshtml", false);
                }

                return PartialView($"~/Views/Search/FullText/_FullTextError.cshtml", false);
            }
        }

        /// <summary>
        /// Returns the posted model to the filter partial after adding the grouping options and the
        /// result view setting; no search or session data is used.
        /// </summary>
        [HttpPost]
        public IActionResult GetRightsFilters([FromBody] ElementResultViewModel postedData)
        {
            postedData.GroupByFilterOptions = BuildGroupByFilterOptions();
            postedData.ResultView           = ResultView;
            return PartialView($"~/Views/Result/_FilterResultView.cshtml", postedData);
        }

        public IActionResult Index()
        {
            return View();
        }
    }
}
