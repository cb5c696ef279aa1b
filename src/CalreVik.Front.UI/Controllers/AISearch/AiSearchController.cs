/*
 * Runs an AI-backed metadata search and serves its results as grouped tabs with filters.
 * MetadataSearchByContent renders only the page shell. MetadataSearchResults then runs the search,
 * maps each hit to a card, stores the full unfiltered card list in session and builds the filters
 * and group headers. GetFilteredSearchResult and LoadContentForTabEndLessScrolling read that
 * session list back instead of querying again, so they depend on MetadataSearchResults having run
 * first. Tab contents are cached in session per tab header, and both a new search and a new filter
 * clear that cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Entities.AISearch;
using CalreVik.BLL.Core.Collections.AISearch;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.InstanceSearch.AISearch;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.BLL.Services.MetadataFilter;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Front.BLL.Enums;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.BLL.Session;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using CalreVik.Front.UI.Controllers.Abstraction;
using CalreVik.Front.UI.Models.Result;
using CalreVik.Front.UI.Models.Shared.Abstraction;
using Microsoft.AspNetCore.Mvc;
using NLog;

namespace CalreVik.Front.UI.Controllers.AISearch;
using Framework.Extensions;

[LicenceRequirement(LicenceModuleCode.AISEARCH)]
[RequireAuthentication]
public class AiSearchController : FilterableResultsMetadataController
{
    /// <summary>
    /// One logger shared by all instances. Each action logs caught exceptions as warnings before
    /// choosing the timeout or error view.
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    private readonly IMetadataInstanceAiSearchService _metadataInstanceAiSearchService;
    private readonly IApplicationSettingHelperService _applicationSettingHelperService;
    /// <summary>
    /// The same filter service is also passed to the base class. This controller keeps its own
    /// reference to build filter parameters from posted tag, domain and type ids.
    /// </summary>
    private readonly IMetadataFilterService _metadataFilterService;

    public AiSearchController(
        IMetadataTypeService metadataTypeService,
        IDomainService domainService,
        ITagAssignmentService tagAssignmentService,
        ITagService tagService,
        IMetadataCategoryService metadataCategoryService,
        IUrlHelper urlHelper,
        IMetadataInstanceAiSearchService metadataInstanceAiSearchService,
        IApplicationSettingHelperService applicationSettingHelperService,
        IFieldService fieldService, IMetadataInstanceService metadataInstanceService,
        IMetadataTypePictureService metadataTypePictureService,
        IMetadataFilterService metadataFilterService)
        : base(metadataTypeService, metadataCategoryService, tagService, tagAssignmentService, domainService,
            fieldService, metadataInstanceService, metadataTypePictureService, urlHelper, metadataFilterService)
    {
        _metadataInstanceAiSearchService = metadataInstanceAiSearchService;
        _applicationSettingHelperService = applicationSettingHelperService;
        _metadataFilterService = metadataFilterService;
    }

    /// <summary>
    /// Call AI search from a content with the AI search service
    /// </summary>
    /// <param name="content"></param>
    /// <returns></returns>
    public IActionResult MetadataSearchByContent(string content, string redirectUrl = null)
    {
        // No search runs here. The rights are fetched only so DefineActiveMenu can mark the active
        // menu on the page model.
        var rights = ActiveUserRightsProvider.GetNavigationRights(false);
        // The model is flagged as a new search and carries both the raw and the protected search
        // text. The view also receives the action and controller names of the results action and
        // the session key used for the close-search redirect.
        var model = new ElementResultViewModel
        {
            MetadataSearchText = content,
            MetadataSearchTextProtected = ProtectedMetadataFullTextSearch(content, true),
            AreaLabel = string.Empty,
            ActionLabel = "MetadataSearchResults",
            ControllerLabel = "AiSearch",
            IsNewSearch = true,
            DisplayingHelp = true,
            RedirectUrl = DefineRedirectUrlForCloseSearch(redirectUrl, "AiSearch",
                SessionKeys.RedirectAiSearchUrl),
            ActiveActionTracking = true,
            ActionTrackingContext = "AiSearch",
            SearchContentActionTracking = content,
            ResultView = ResultViewEnum.AiSearch,
            DisplayingRightMenu = true,
            RightMenuContext = RightMenuContextMenu.ResultView
        };
        DefineActiveMenu(ref model, rights);
        return View("~/Views/Search/AISearch/MetadataAISearchResult.cshtml", model);
    }

    /// <summary>
    /// Get the results for the AIsearch
    /// </summary>
    /// <param name="content"></param>
    /// <returns></returns>
    public IActionResult MetadataSearchResults(string content)
    {
        try
        {
            var rights = ActiveUserRightsProvider.GetNavigationRights(false);
            var model = new ElementResultViewModel
            {
                IsNewSearch = false,
                ReloadFilters = true,
                ResultView = ResultViewEnum.AiSearch
            };
            DefineActiveMenu(ref model, rights);
            // Null, empty or one-character content returns the empty tab view before any search.
            // The session is left untouched, so cards from an earlier search remain stored.
            if (string.IsNullOrEmpty(content) || content.Length < 2)
            {
                return PartialView("~/Views/Result/_TabElementResultView.cshtml", model);
            }

            // A missing active language throws here, and the catch block below turns that into the
            // error view.
            var languageId = NavigationContextManager.ActiveLanguageId.GetValueOrThrow("Unable to resolve active language");
            var resultsOfRequest = SearchFromContent(content, languageId);
            // Each card's score is the highest score among its field-value matches; for example,
            // field scores 0.4 and 0.9 give a card score of 0.9. Cards follow the enumeration
            // order of the Results dictionary.
            var results = resultsOfRequest.Results.Values.Select(r =>
                new MetadataCardViewModel
                {
                    MetadataId = r.MetadataId,
                    DomainId = r.DomainId,
                    Label = r.MainLabel,
                    MetadataCategoryId = r.MetadataCategoryId,
                    MetadataTypeId = r.MetadataTypeId,
                    Score = r.FieldValuesResult.Select(fvr => fvr.Score).Max()
                }).ToList();

            // The full unfiltered list is stored so that filtering and tab loading can work from
            // it without another AI search.
            ContextAccessor.SetElementInSession(SessionKeys.AiMetadataSearchResult, results);

            LoadModelFormResult(results, ref model);
            // Cached tab contents from a previous search would otherwise be served for headers
            // that happen to have the same name.
            ClearTabsContentSession(SessionKeys.AiMetadataSearchResultForTab);
            return PartialView("~/Views/Result/_TabElementResultView.cshtml", model);
        }
        catch (Exception e)
        {
            // The message is matched case-insensitively, so "Timeout" or "TIMEOUT" both select the
            // timeout view. Every other failure gets the generic error view, and both views
            // receive false as their model.
            Logger.Warn("Error AI search : " + e.Message);
            if (e.Message.ToLower().Contains("timeout"))
            {
                return PartialView("~/Views/Search/FullText/_FullTextTimeOut.cshtml", false);
            }

            return PartialView("~/Views/Search/FullText/_FullTextError.cshtml", false);
        }
    }

    /// <summary>
    /// *Set the part to display according to the number of results*
    /// Must be call after the MetadataSearchResults
    /// </summary>
    /// <param name="results">AI search result</param>
    /// <param name="model">Result model</param>
    private void LoadModelFormResult(List<MetadataCardViewModel> results, ref ElementResultViewModel model)
    {
        // The total is set first so the threshold helper below can use it. The same value is
        // written again at the end of the method.
        model.TotalResultCount = results.Count;
        var thresholdNumber = _applicationSettingHelperService.GetDefaultThresholdSearchResult();
        // The base helper runs only when the results exceed the configured threshold. For example,
        // with a threshold of 50, 120 results trigger it and 30 do not.
        if (results.Count > thresholdNumber)
        {
            DefineResultsToDisplayForThreshold(model, results, thresholdNumber);
        }

        // Filter options are built only from the types, tags and domains present in the results,
        // so no filter leads to an empty result.
        var typeIds = results.Select(r => r.MetadataTypeId).Distinct().ToList();
        List<MetadataType> metadataTypes = MetadataTypeService.GetByIds(typeIds);
        model.MetadataTypesFilter = BuildMetadataTypeFilter(metadataTypes, model.MetadataTypeIds);
        // Every card must carry a MetadataId and a DomainId here, because calling .Value on a null
        // nullable throws InvalidOperationException.
        model.TagsFilter = BuildTagsFilter(results.Select(r => r.MetadataId.Value).Distinct().ToList());
        model.DomainFilter = BuildDomainsFilter(results.Select(r => r.DomainId.Value).Distinct().ToList());

        // A new search always starts with alphabetic grouping. Each key returned by PrepareSort
        // becomes one tab header.
        var groupType = MetadataGroupingTypesEnum.Alphabetic;
        model.GroupByFilterOptions = BuildGroupByFilterOptions();
        model.GroupByFilterEnumId = (int)groupType;
        var groupByLabels = PrepareSort(results, groupType);
        model.GroupsOfMetadatas = groupByLabels.Select(glm => glm.Key).ToList();
        // The "all results" tab is put first only when the threshold is at least the number of
        // instances on the model. For example, a threshold of 50 with 40 instances adds it.
        if (thresholdNumber >= model.MetadataInstances.Count)
        {
            string allResultsLabel = UITranslationProvider.GetLabel("MetadataSearch", "searchAllResults", null);
            model.GroupsOfMetadatas.Insert(0, allResultsLabel);
        }

        // Both counts end up as the full result count, overwriting any value set above.
        model.TotalResultDisplayedCount = results.Count;
        model.TotalResultCount = results.Count;
    }

    ///<summary>
    /// Ai search from content 
    /// <param name="content">content to search</param>
    /// </summary>
    private AiSearchMetadataInstancesList SearchFromContent(string content, long languageId)
    {
        // Rights are fetched again here, so the AI service filters hits with the user's current
        // navigation rights.
        var rights = ActiveUserRightsProvider.GetNavigationRights(false);
        Logger.Debug("Start Searching by content from the metadata AI search service");
        AiSearchMetadataInstancesList results =
            _metadataInstanceAiSearchService.GetByContent(content, languageId, rights, NavigationContextManager, false);
        Logger.Debug("End Searching by content from the metadata AI search service");
        return results;
    }

    /// <summary>
    /// Load the filter part of the results
    /// </summary>
    /// <param name="postedData">Result model</param>
    /// <returns></returns>
    [HttpPost]
    public IActionResult GetRightsFilters([FromBody] ElementResultViewModel postedData)
    {
        // Group-by options and the result view are set on the server, replacing whatever the
        // posted model carried.
        postedData.GroupByFilterOptions = BuildGroupByFilterOptions();
        postedData.ResultView = ResultViewEnum.AiSearch;
        return PartialView("~/Views/Result/_FilterResultView.cshtml", postedData);
    }

    /// <summary>
    /// Load elements of results of a tab for end Less scrolling
    /// </summary>
    /// <param name="request">Data for grouping with kendo</param>
    /// <param name="postedData">Content searched</param>
    /// <returns></returns>
    public IActionResult LoadContentForTabEndLessScrolling([DataSourceRequest] DataSourceRequest request,
        ElementResultTabItemViewModel postedData)
    {
        try
        {
            // The key combines the tab prefix and the tab header, so each tab is cached
            // separately. The whole list is computed once, and later scroll requests page through
            // the cached copy.
            var sessionKey = SessionKeys.AiMetadataSearchResultForTab + postedData.Header;
            List<RelatedMetadataFullTextViewModel> metadataFulltextContent =
                new List<RelatedMetadataFullTextViewModel>();
            // On a cache hit the filters and group in the request are not re-applied. The cache is
            // cleared only by a new search or a new filter.
            if (ContextAccessor.KeyExistsInSession(sessionKey))
            {
                metadataFulltextContent = ContextAccessor.GetElementInSession<List<RelatedMetadataFullTextViewModel>>(sessionKey);
            }
            else
            {
                var rights = ActiveUserRightsProvider.GetNavigationRights(false);
                // The evaluator is set to portal mode with the user's rights before
                // BuildBlockMetadataForTab uses it to evaluate field values.
                var fieldValueEvaluator = GetService<IFieldValueEvaluator>();
                fieldValueEvaluator.SetContext(MetadataConsultationModes.Portal, new UserRights(rights),
                    NavigationContextManager.User);
                MetadataFilterParameter metadataFilterParameter = _metadataFilterService.GenerateMetadataFilterParameter(postedData.TagIds, postedData.DomainIds,
                    postedData.MetadataTypeIds);
                // This is the list MetadataSearchResults stored. The posted tag, domain and type
                // filters narrow it before grouping.
                var metadataResults = ContextAccessor.GetElementInSession<List<MetadataCardViewModel>>(SessionKeys.AiMetadataSearchResult);
                var resultResults = ApplyFilterOnMetadataCardViewResults(metadataResults, metadataFilterParameter);
                List<MetadataCardViewModel> cards = new List<MetadataCardViewModel>();
                // The all-results tab takes every filtered card sorted by label. Any other tab
                // takes only the group whose key equals the posted header.
                if (postedData.IsForAll)
                {
                    cards = resultResults.OrderBy(c => c.Label).ToList();
                }
                else
                {
                    // The header must match a group key produced with the posted grouping type.
                    // Otherwise group is null, ToList throws, and the handler below returns the
                    // error view.
                    var group =
                        PrepareSort(resultResults, (MetadataGroupingTypesEnum)postedData.GroupByFilterEnumId.Value)
                            .FirstOrDefault(g => g.Key == postedData.Header);
                    cards = group.ToList();
                }

                BuildBlockMetadataForTab(ref postedData, cards, fieldValueEvaluator);
                // When no block is built, nothing is cached and an empty list is returned, so the
                // next request rebuilds it.
                if (postedData.MetadataBlock != null)
                {
                    // The tab lists the highest-scoring cards first, and this order is what gets
                    // cached.
                    metadataFulltextContent = postedData.MetadataBlock.MetadataList
                        .OrderByDescending(m => m.Score)
                        .ToList();
                    ContextAccessor.SetElementInSession(sessionKey, metadataFulltextContent);
                }
            }

            // Kendo applies the paging, sorting and grouping from the request to the list, so each
            // scroll request returns only its page.
            return Json(metadataFulltextContent.ToDataSourceResult(request));
        }
        catch (Exception e)
        {
            Logger.Warn("Error AI text search : " + e.Message);
            if (e.Message.ToLower().Contains("timeout"))
            {
                return PartialView("~/Views/Search/FullText/_FullTextTimeOut.cshtml", false);
            }

            return PartialView("~/Views/Search/FullText/_FullTextError.cshtml", false);
        }
    }

    /// <summary>
    /// Load elements of results of a tab
    /// </summary>
    /// <param name="postedData">Content searched</param>
    /// <returns></returns>
    [HttpPost]
    public IActionResult LoadContentForTab([FromBody] ElementResultTabItemViewModel postedData)
    {
        try
        {
            // The posted tab data is rendered as it is, with no lookup in session. The handler can
            // only catch failures from creating the view result.
            return PartialView("~/Views/Result/_ListViewElementResultView.cshtml", postedData);
        }
        catch (Exception e)
        {
            Logger.Warn("Error AIs text search : " + e.Message);
            if (e.Message.ToLower().Contains("timeout"))
            {
                return PartialView("~/Views/Search/FullText/_FullTextTimeOut.cshtml", false);
            }

            return PartialView("~/Views/Search/FullText/_FullTextError.cshtml", false);
        }
    }

    /// <summary>
    /// *WHEN YOU SEARCH FROM THE FILTER* 
    /// Apply filter trouhg the MetadataTypeTree and Set the part to display according to the number of results
    /// Called with the filter, must be call after the MetadataSearchResults
    /// </summary>
    [HttpPost]
    public IActionResult GetFilteredSearchResult([FromBody] FilterResultViewModel postedData)
    {
        try
        {
            // The text is protected twice: the unprotected form for display and for the regex
            // pattern below, and the protected form for later requests.
            ElementResultViewModel model = new ElementResultViewModel
            {
                MetadataSearchText = ProtectedMetadataFullTextSearch(postedData.Text, false),
                MetadataSearchTextProtected = ProtectedMetadataFullTextSearch(postedData.Text, true),
                GroupByFilterEnumId = postedData.GroupByFilterEnumId.GetValueOrThrow("Impossible to read the MetadataGroupingTypesEnum into parameters"),
                AreaLabel = string.Empty,
                ActionLabel = "MetadataSearchResults",
                ControllerLabel = "FullTextSearch",
                IsNewSearch = false,
                IsSearchMoreAction = postedData.IsSearchMoreAction,
                DisplayingHelp = true,
                MenuKey = postedData.MenuKey,
                RedirectUrl = postedData.RedirectUrl,
                ResultView = ResultViewEnum.AiSearch
            };
            // Filters are rebuilt from the posted selections and applied to the session list from
            // MetadataSearchResults. The model is updated by reference with the results to
            // display.
            var metadataFilterParameter = _metadataFilterService.GenerateMetadataFilterParameter(postedData.TagsFilter.ToList(),
                postedData.DomainsFilter.ToList(), postedData.MetadataTypesFilter.ToList());
            List<MetadataCardViewModel> results =
                ApplyFilterOnResults(SessionKeys.AiMetadataSearchResult, metadataFilterParameter, ref model);
            // Grouping uses the posted type, so tabs can be grouped differently from the
            // alphabetic default of a new search.
            var groupByLabels = PrepareSort(results,
                (MetadataGroupingTypesEnum)postedData.GroupByFilterEnumId.Value);
            model.GroupByFilterEnumId = postedData.GroupByFilterEnumId.GetValueOrThrow("Impossible to read the MetadataGroupingTypesEnum into parameters");
            model.GroupsOfMetadatas = groupByLabels.Select(glm => glm.Key).ToList();
            var thresholdNumber = _applicationSettingHelperService.GetDefaultThresholdSearchResult();
            // Unlike a new search, this check uses the displayed count. For example, with a
            // threshold of 50 and 50 displayed results, the all-results tab is still added first.
            if (thresholdNumber >= model.TotalResultDisplayedCount)
            {
                string allResultsLabel = UITranslationProvider.GetLabel("MetadataSearch", "searchAllResults", null);
                model.GroupsOfMetadatas.Insert(0, allResultsLabel);
            }

             // Regex.Escape makes metacharacters in the search text literal; for example, "a+b"
             // becomes "a\+b", so only the exact text is matched.
             model.PatternExactMatch = Regex.Escape(model.MetadataSearchText);
            // The cache is cleared because tab contents under the new filter differ from the
            // cached ones, even when a tab header is unchanged.
            ClearTabsContentSession(SessionKeys.AiMetadataSearchResultForTab);

            return PartialView("~/Views/Result/_TabElementResultView.cshtml", model);
        }
        catch (Exception e)
        {
            Logger.Warn("Error AI search : " + e.Message);
            if (e.Message.ToLower().Contains("timeout"))
            {
                return PartialView("~/Views/Search/FullText/_FullTextTimeOut.cshtml", false);
            }

            return PartialView("~/Views/Search/FullText/_FullTextError.cshtml", false);
        }
    }
}
