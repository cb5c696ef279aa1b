/*
 * Serves the marketplace flavour of the full-text search by inheriting the full-text search
 * controller and overriding the labels, result view, context and session keys that the inherited
 * actions read, so those actions keep their results apart from the plain search. Rights are
 * narrowed to those whose role is currently selected and whose domain is active for the
 * marketplace. GetFilteredDataMarketplace only prepares the full result page for a filter, without
 * querying anything. GetMetadataForFilter runs the filtered search, stores the results in session,
 * fills the model from them and returns the tab partial. Both actions build the filter label
 * through GetMarketplaceFilteredLabel.
 */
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
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.BLL.Services.Meta.InstanceSearch.FullText;
using CalreVik.BLL.Services.MetadataFilter;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Front.BLL.Pictures.MetadataPicture;

namespace CalreVik.Front.UI.Controllers.DataMarketplaceSearch
{
    /// <summary>
    /// Marketplace variant of the full-text search: the full-text search's actions (FullTextSearchController) run over
    /// the types used for the marketplace, with the rights of the domains active for it. The session keys below are
    /// where this controller stores its results, its tab results and its suggestions.
    /// </summary>
    public class DataMarketplaceSearchController : FullTextSearchController
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// ControllerLabel equals the name that GetFilteredDataMarketplace derives:
        /// nameof(DataMarketplaceSearchController) with "Controller" removed gives
        /// "DataMarketplaceSearch".
        /// </summary>
        protected override string ControllerLabel => "DataMarketplaceSearch";
        protected override ResultViewEnum ResultView => ResultViewEnum.MarketplaceSearch;
        protected override string Context => "Data Marketplace Search";
        protected override string ResultSessionKey { get; } = SessionKeys.DataMarketplaceMetadataSearchResult;
        protected override string ResultForTabSessionKey { get; } = SessionKeys.DataMarketplaceMetadataSearchResultForTab;
        protected override string ResultForSuggestionSessionKey { get; } = SessionKeys.DataMarketplaceMetadataSearchSuggestionResult;

        /// <summary>
        /// Hands every dependency unchanged to the base controller and adds no state of its own.
        /// </summary>
        public DataMarketplaceSearchController(IMetadataInstanceFullTextSearchService metadataInstanceFullTextSearchService,
                                               IFieldService fieldService, IMetadataInstanceService metadataInstanceService,
                                               IMetadataTypeService metadataTypeService, IRoleService roleService,
                                               IDomainService domainService, IMetadataTypePictureService metadataTypePictureService,
                                               IApplicationSettingHelperService applicationSettingHelperService, ITagAssignmentService tagAssignmentService,
                                               ITagService tagService, IMetadataCategoryService metadataCategoryService, IUrlHelper urlHelper,
                                               IMetadataFilterService metadataFilterService, IWorkflowEngine workflowEngine)
            : base(metadataInstanceFullTextSearchService, fieldService, metadataInstanceService, metadataTypeService, roleService, domainService,
                   metadataTypePictureService, applicationSettingHelperService, tagAssignmentService, tagService, metadataCategoryService, urlHelper,
                   metadataFilterService, workflowEngine) { }

        #region BusinessLogic

        /// <summary>
        /// Example: with selected roles {1, 2} and marketplace domains {10}, a right for role 2 in
        /// domain 10 is kept. A right for role 2 in domain 11 is dropped, and so is one for role 3
        /// in domain 10. If no role is selected or no domain is active, the result is empty.
        /// </summary>
        protected override List<DomainRoleMetadataRights> GetRightsForUser(INavigationRightsCache rights)
        {
            // Both context values are copied into lists once, so the filter below checks in-memory
            // lists for each right instead of reading the context again.
            List<long> selectedRoleIds = NavigationContextManager.SelectedRoleIds.ToList();
            List<long> marketplaceDomainIds = NavigationContextManager.ActiveDomainsForMarketplace.ToList();

            // Keeps a right only if its role is selected and its domain is active for the
            // marketplace. RoleId and DomainId must be set, because .Value throws on a null.
            var domainRoleRightsForUser = rights.AllUserDomainRoleMetadataRights.Where(drmr => selectedRoleIds.Contains(drmr.RoleId.Value) &&
                                                                                               marketplaceDomainIds.Contains(drmr.DomainId.Value)).ToList();
            return domainRoleRightsForUser;
        }

        #endregion

        #region Filter action on element

        /// <summary>
        /// Returns the whole guided-search result page, configured for the marketplace search bar
        /// with the advanced search button hidden. Unlike GetMetadataForFilter, it fetches no
        /// results and only records the filter on the model.
        /// </summary>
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
                RightMenuContext = RightMenuContextMenu.ResultView,
                MenuKey = "DataMarketplace",
                ResultView = ResultView,

                IsMarketplaceSearchBar = true,
                DisplayingAdvancedSearchButton = false
            };

            // A null id or an id of 0 means there is no element to name, so FilterLabel stays
            // unset. FilterId is still copied below, as null or 0.
            if (id.HasValue && id.Value != 0)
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

        /// <summary>
        /// Example: a Technology filter whose value-list choice is labelled "Oracle" gives the enum
        /// description of Technology followed by " : Oracle".
        /// </summary>
        private void GetMarketplaceFilteredLabel(long? id, FilterMenuElementEnum filterMenuElement, ElementResultViewModel model)
        {
            // Produces "<enum description> : <element label>". Other filter types keep only the
            // prefix. For the three handled types, id must not be null.
            model.FilterLabel = EnumTools.GetDescription(filterMenuElement) + " : ";
            if (filterMenuElement == FilterMenuElementEnum.MetadataType)
            {
                // For a type filter, the id is looked up as a metadata type, and its label comes
                // from the ParameterElementBase view of that type.
                model.FilterLabel += ((ParameterElementBase)MetadataTypeService.GetById(id.Value)).GetLabel();
            }
            else if (filterMenuElement == FilterMenuElementEnum.Technology || filterMenuElement == FilterMenuElementEnum.Ranking)
            {
                // Technology and Ranking both resolve through value-list choices, so for these
                // filters the id is a choice id and not a type id.
                model.FilterLabel += ValueListChoiceService.GetById(id.Value).GetLabel();
            }
        }

        #endregion

        #region Filter action on element from list

        /// <summary>
        /// Runs the filtered search and returns only the tab partial, not the full page. Because id
        /// is not nullable here, the filter label is always built, unlike in
        /// GetFilteredDataMarketplace.
        /// </summary>
        public IActionResult GetMetadataForFilter(long id,
                                                  FilterMenuElementEnum filterMenuElement,
                                                  string menuKey,
                                                  string redirectUrl)
        {
            ElementResultViewModel model = new ElementResultViewModel
            {
                IsNewSearch = false,
                ReloadFilters = true,
                ResultView = ResultView,

                IsMarketplaceSearchBar = true,
                DisplayingAdvancedSearchButton = false,
                MenuKey = menuKey
            };

            // The label is built before FilterId and FilterType are set, from the same id and
            // filter type.
            GetMarketplaceFilteredLabel(id, filterMenuElement, model);
            model.FilterId = id;
            model.FilterType = filterMenuElement;

            // A type filter selects its type, so the reloaded filters show that single selection.
            if (filterMenuElement == FilterMenuElementEnum.MetadataType) model.MetadataTypeIds.Add(id);

            // A new search key is generated on every call and passed to the filtered search along
            // with the active language, the user and the navigation rights. ActiveLanguageId must
            // have a value, because .Value throws on a null.
            var searchKey = GenerateSearchKey();
            SearchMetadataInstancesList resultsFromFilter = MarketplaceSearchManagementService.GetMetadataForFilter(id, filterMenuElement, searchKey,
                                                                                                                    NavigationContextManager.ActiveLanguageId.Value,
                                                                                                                    NavigationContextManager.User,
                                                                                                                    ActiveUserRightsProvider.GetNavigationRights(false),
                                                                                                                    NavigationContextManager);
            // The results are read as the full-text search's results, which the tabs list.
            var results = resultsFromFilter.ToFullTextSearchMetadataInstancesList(MetadataTypeService).Results;

            // Order matters: the results go to session first, the model is then filled from them,
            // and the cached tab content is cleared last so that tabs reload from the new results.
            ContextAccessor.SetElementInSession(ResultSessionKey, results);
            // The model is passed by ref, so LoadModelFormResult can fill it from the stored
            // results or replace it outright.
            LoadModelFormResult(results, ref model);
            ClearTabsContentSession(ResultForTabSessionKey);
            // Only the tab content is rendered, and it reflects the results just stored under
            // ResultSessionKey.
            return PartialView("~/Views/Result/_TabElementResultView.cshtml", model);
        }

        #endregion
    }
}
