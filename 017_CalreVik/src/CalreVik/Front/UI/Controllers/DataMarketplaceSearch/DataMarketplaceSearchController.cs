using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;

using Kendo.Mvc;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;

using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Entities.Meta;

using CalreVik.BLL.Services.Search;
using CalreVik.BLL.Services.Common.SearchResults;
using CalreVik.BLL.Services.NavigationContext;

using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.BLL.Services.Security.UserSecurity;

using CalreVik.Front.BLL.Enums;
using CalreVik.Front.BLL.Session;
using CalreVik.Front.BLL.MVC.RightManagement;

using CalreVik.Front.UI.Models.Result;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.Front.UI.Controllers.Search;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Controllers.DataMarketplaceSearch
{
    /// <summary>
    /// Marketplace variant of the full-text search. The session keys below are where this
    /// controller stores its results, its tab results and its suggestions.
    /// </summary>
    public class DataMarketplaceSearchController : FullTextSearchBase
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        protected override string ControllerLabel => "DataMarketplaceSearch";
        protected override ResultViewEnum ResultView => ResultViewEnum.DataMarketplaceSearchResult;
        protected override string Context => "Data Marketplace Search";
        protected override string ResultSessionKey { get; } = SessionKeys.DataMarketplaceMetadataSearchResult;
        protected override string ResultForTabSessionKey { get; } = SessionKeys.DataMarketplaceMetadataSearchResultForTab;
        protected override string ResultForSuggestionSessionKey { get; } = SessionKeys.DataMarketplaceMetadataSearchSuggestionResult;

        public DataMarketplaceSearchController(IFieldValueEvaluator fieldValueEvaluator) : base(fieldValueEvaluator) { }

        [RequireAuthentication]
        public IActionResult MetadataSearchByContent(string content, bool isSearchMoreAction = false)
        {
            return MetadataSearchByContentBase(content, isSearchMoreAction);
        }

        public IActionResult MetadataSearchResults(string content, bool isSearchMoreAction)
        {
            try
            {
                return MetadataSearchResultsBase(content, isSearchMoreAction);
            }
            catch (Exception ex)
            {
                return ReturnFullTextSearchPageError(ex);
            }
        }

        #region BusinessLogic

        protected override MetadataGroupingTypesEnum GetDefaultSearchGrouping()
        {
            // The default grouping follows the AI search module, matching the options
            // AllowedGroupByFilterOptions offers.
            var defaultGroupingId = AiSearchModuleIsActivate() ? MetadataGroupingTypesEnum.StrategicDomainParentStudyType : MetadataGroupingTypesEnum.Ranking;
            return defaultGroupingId;
        }

        protected override void BuildAdditionalFilters(List<FilterableMetadataResult> fullTextResults,
                                                       ElementResultViewModel model,
                                                       List<long?> preSelectedRankingIds)
        {
            // Distinct keeps one entry per ranking or technology present in the results. Only the
            // ranking filter receives pre-selected ids; the technology filter starts with none
            // selected.
            model.RankingFilter = BuildValueListChoiceFilter(fullTextResults.Select(r => r.RankingId).Distinct().ToList(), preSelectedRankingIds);
            model.TechnologyFilter = BuildValueListChoiceFilter(fullTextResults.Select(r => r.TechnologyId).Distinct().ToList(), new List<long?>());
        }

        protected override List<DomainRoleMetadataRights> GetRightsForUser(INavigationRightsCache rights)
        {
            List<long> selectedRoleIds = NavigationContextManager.SelectedRoleIds.ToList();
            List<long> marketplaceDomainIds = NavigationContextManager.ActiveDomainsForMarketplace.ToList();

            // Keeps a right only if its role is selected and its domain is active for the
            // marketplace. RoleId and DomainId must be set, because .Value throws on a null.
            var domainRoleRightsForUser = rights.AllUserDomainRoleMetadataRights.Where(drmr => selectedRoleIds.Contains(drmr.RoleId.Value) &&
                                                                                               marketplaceDomainIds.Contains(drmr.DomainId.Value)).ToList();
            return domainRoleRightsForUser;
        }

        #endregion

        #region Load detail for tab

        [HttpPost]
        public IActionResult LoadContentForTab([FromBody] ElementResultTabItemViewModel postedData)
        {
            return LoadContentForTabBase(postedData);
        }

        /// <summary>
        /// Kendo endless-scrolling call: the DataSourceRequest pages the tab content, which is
        /// returned as JSON instead of a view.
        /// </summary>
        public IActionResult LoadContentForTabEndLessScrolling([DataSourceRequest] DataSourceRequest request, ElementResultTabItemViewModel postedData)
        {
            try
            {
                var model = LoadingModelsForListViewPage(request, postedData);
                return Json(model);
            }
            catch (Exception ex)
            {
                return ReturnFullTextSearchPageError(ex);
            }
        }

        #endregion

        #region Filter
        #region Left filter

        [HttpPost]
        public IActionResult GetRightsFilters([FromBody] ElementResultViewModel postedData)
        {
            return GetRightsFiltersBaseForSearch(postedData);
        }

        protected override bool AllowedGroupByFilterOptions(MetadataGroupingTypesEnum group)
        {
            // Domain grouping is never offered here. StrategicDomainParentStudyType is offered
            // only while the AI search module is active.
            return group != MetadataGroupingTypesEnum.Domain
                   && (group != MetadataGroupingTypesEnum.StrategicDomainParentStudyType || AiSearchModuleIsActivate());
        }

        #endregion

        #region Filter right side

        #region Apply filter

        [HttpPost]
        public IActionResult GetFilteredSearchResult([FromBody] FilterResultViewModel postedData)
        {
            try
            {
                return GetFilteredSearchResultBase(postedData);
            }
            catch (Exception ex)
            {
                return ReturnFullTextSearchPageError(ex);
            }
        }

        #endregion
        #endregion
        #endregion

        #region Suggestion
        [HttpPost]
        public IActionResult MetadataSearchSuggestionResults(string content, bool isSearchMoreAction)
        {
            try
            {
                // Suggestion failures are logged as warnings and answered with Success = false
                // instead of the error page, so the caller only receives a flag.
                return MetadataSearchSuggestionResultsBase(content, isSearchMoreAction);
            }
            catch (Exception ex)
            {
                Logger.Warn("Error full text search for suggestion : " + ex.Message);
                return new JsonResult(new { Success = false });
            }
        }

        public IActionResult DisplayMetadataSearchSuggestionResults()
        {
            try
            {
                return DisplayMetadataSearchSuggestionResultsBase(ResultViewEnum.DataMarketplaceSearchResult);
            }
            catch (Exception ex)
            {
                Logger.Warn("Error full text search to display suggestion : " + ex.Message);
                return new JsonResult(new { Success = false });
            }
        }

        #endregion

        #region Filter action on element

        [RequireAuthentication]
        public IActionResult GetFilteredDataMarketplace(long? id, FilterMenuElementEnum filterMenuElement)
        {
            var model = new ElementResultViewModel
            {
                AreaLabel = "",
                ControllerLabel = nameof(DataMarketplaceSearchController).Replace("Controller", ""),
                ActionLabel = nameof(GetFilteredDataMarketplace),

                DisplayingHelp = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Data Marketplace",

                DisplayingRightMenu = true,
                RightMenuContext = RightMenuContextMenu.ResultActionsMenu,
                MenuKey = "DataMarketplace",
                ResultView = ResultView,

                IsMarketplaceSearchBar = true,
                DisplayingAdvancedSearchButton = false
            };

            if (id == 0)
            {
                GetMarketplaceFilteredLabel(id, filterMenuElement, model);
            }

            model.FilterId = id;
            model.FilterType = filterMenuElement;

            // This entry point always starts grouped by metadata type, whatever
            // GetDefaultSearchGrouping returns.
            MetadataGroupingTypesEnum currentGrouping = MetadataGroupingTypesEnum.MetadataType;
            model.GroupByFilterOptions = BuildGroupByFilterOptions();
            model.GroupByFilterEnumId = (int)currentGrouping;

            return View("~/Views/Search/FullText/MetadataFullTextGuidedSearchResult.cshtml", model);
        }

        private void GetMarketplaceFilteredLabel(long? id, FilterMenuElementEnum filterMenuElement, ElementResultViewModel model)
        {
            // Produces "<enum description> : <element label>". Other filter types keep only the
            // prefix. For the three handled types, id must not be null.
            model.FilterLabel = EnumTools.GetDescription(filterMenuElement) + " : ";
            if (filterMenuElement == FilterMenuElementEnum.MetadataType)
            {
                model.FilterLabel += ((ParameterElementBase)MetadataTypeService.GetById(id.Value)).GetLabel();
            }
            else if (filterMenuElement == FilterMenuElementEnum.Technology || filterMenuElement == FilterMenuElementEnum.Ranking)
            {
                model.FilterLabel += ValueListChoiceService.GetById(id.Value).GetLabel();
            }
        }

        #endregion

        #region Filter action on element from list

        public IActionResult GetMetadataForFilter(long id,
                                                  FilterMenuElementEnum filterMenuElement,
                                                  string menuKey,
                                                  string redirectUrl)
        {
            ElementResultViewModel model = new ElementResultViewModel(ContextAccessor)
            {
                IsNewSearch = false,
                ReloadFilters = true,
                ResultView = ResultView,

                IsMarketplaceSearchBar = true,
                DisplayingAdvancedSearchButton = false,
                MenuKey = menuKey
            };

            GetMarketplaceFilteredLabel(id, filterMenuElement, model);
            model.FilterId = id;
            model.FilterType = filterMenuElement;

            // Only the list matching the filter type receives the id, so the reloaded filters show
            // that single selection.
            if (filterMenuElement == FilterMenuElementEnum.MetadataType) model.MetadataTypeIds.Add(id);
            if (filterMenuElement == FilterMenuElementEnum.Ranking) model.RankingIds.Add(id);
            if (filterMenuElement == FilterMenuElementEnum.Technology) model.TechnologyIds.Add(id);

            var searchKey = GenerateSearchKey();
            SearchMetadataInstancesList resultsFromFilter = MarketplaceSearchManagementService.GetMetadataForFilter(id, filterMenuElement, searchKey,
                                                                                                                    NavigationContextManager.ActiveLanguageId.Value,
                                                                                                                    NavigationContextManager.User,
                                                                                                                    ActiveUserRightsProvider.GetNavigationRights(false),
                                                                                                                    NavigationContextManager);
            // Results are flagged as listing results before they are stored, so the session copy
            // carries the flag.
            resultsFromFilter.Results.ForEach(r => r.IsListingResult = true);

            // Order matters: the results go to session first, the model is then filled from them,
            // and the cached tab content is cleared last so that tabs reload from the new results.
            ContextAccessor.SetElementInSession(ResultSessionKey, resultsFromFilter.Results);
            LoadModelFormResult(resultsFromFilter.Results, ref model);
            ClearTabsContentSession(ResultForTabSessionKey);
            return PartialView("~/Views/Result/_TabElementResultView.cshtml", model);
        }

        /// <summary>
        /// For a metadata-type filter, whole ranking groups are taken in display order, and a group
        /// is added only if it still fits under the threshold. A group that does not fit is
        /// skipped, but later and smaller groups can still be added. Example: with threshold 10 and
        /// groups of 4, 8 and 5, the groups of 4 and 5 give 9 results. Results whose ranking is not
        /// in Ranking_Internal are never selected.
        /// </summary>
        protected override void DefineResultsToDisplayForThreshold(ElementResultViewModel model, List<FilterableMetadataResult> allResults, int threshold)
        {
            List<FilterableMetadataResult> metadataInstancesResultToDisplay = new List<FilterableMetadataResult>();
            if (model.FilterType == FilterMenuElementEnum.MetadataType)
            {
                var valueList = ValueListService.GetByName("Ranking_Internal");
                var rankings = ValueListChoiceService.GetAllByValueListId(valueList.Id.Value).OrderBy(vlc => vlc.DisplayOrder);
                foreach (var rank in rankings)
                {
                    var metadataInstances = allResults.Where(r => r.RankingId == rank.Id.Value).ToList();
                    if (threshold >= metadataInstancesResultToDisplay.Count + metadataInstances.Count)
                    {
                        metadataInstancesResultToDisplay.AddRange(metadataInstances);
                    }
                }

                DefineModelAfterApplyingFilterForThreshold(model, allResults, metadataInstancesResultToDisplay);
                return;
            }
            base.DefineResultsToDisplayForThreshold(model, allResults, threshold);
        }

        private void DefineModelAfterApplyingFilterForThreshold(ElementResultViewModel model,
                                                                List<FilterableMetadataResult> allResults,
                                                                List<FilterableMetadataResult> metadataInstancesResultToDisplay)
        {
            // If no group fits, every result is shown and no threshold alert is raised. Example:
            // with threshold 3 and one group of 5, all 5 are displayed.
            var appliedThreshold = metadataInstancesResultToDisplay.Any();
            model.TotalResultDisplayedCount = appliedThreshold ? metadataInstancesResultToDisplay.Count : allResults.Count;
            model.MetadataInstances = appliedThreshold ? metadataInstancesResultToDisplay : allResults;
            model.DisplayThresholdAlert = appliedThreshold;

            // Taken from the displayed results only, with one entry per result and no
            // de-duplication. The list is empty when no group fits.
            model.RankingIds = metadataInstancesResultToDisplay.Select(m => (long?)m.RankingId).ToList();
        }

        #endregion
    }
}
