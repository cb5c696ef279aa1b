/*
 * Serves the data marketplace area: the landing page and the partial view of predefined filters.
 * Both actions read the marketplace metadata types, the user's navigation rights and the user's
 * role-domain pairs in domains active for the marketplace. They keep only types where a matching
 * domain-role right allows read. The filter action then builds a metadata type category, plus
 * ranking and technology categories made from value list choices that actually occur in the fields
 * of those types.
 */
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.DataMarketplace.Models;
using Microsoft.AspNetCore.Mvc;
using CalreVik.Front.UI.Areas.Common.Models.Marketplace;
using System.Linq;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using System.Collections.Generic;
using CalreVik.BLL.Services.Search;
using CalreVik.Framework.Helpers;
using System;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Services.Security.UserSecurity;

namespace CalreVik.Front.UI.Areas.DataMarketplace.Controllers
{
    [Area("DataMarketplace")]
    public class DataMarketplaceController : CalreVikControllerBase
    {
        [RequireAuthentication]
        public IActionResult Index()
        {
            var viewModel = new MarketplaceViewModel(ContextAccessor, WelcomeService, UITranslationProvider, NavigationContextManager.User.FirstName);

            viewModel.IsMarketplaceSearchBar = true;
            var allMetadatTypesForMarketplace = MetadataTypeService.GetAllForMarketplace();
            // Two separate flags let the view tell "no marketplace types at all" apart from "types
            // exist but the user may read none".
            viewModel.NoMetadataTypeForMarketplace = !allMetadatTypesForMarketplace.Any();

            var userRights = ActiveUserRightsProvider.GetNavigationRights(false);
            var marketplaceRights = GetActiveDomainRolesForDataMarketplace(userRights);
            // A type is kept when some right of the user names that type, allows read, and shares
            // both domain and role with one of the active marketplace role-domain pairs. A read
            // right held under a role in an inactive domain does not count.
            var metadatTypeWhereUserHaveRights = allMetadatTypesForMarketplace.Where(m => userRights.AllUserDomainRoleMetadataRights.Any(
                    drmr => drmr.MetadataTypeId == m.Id && marketplaceRights.Any(r => r.DomainId == drmr.DomainId && r.RoleId == drmr.RoleId) && drmr.AllowRead));
            viewModel.NoRightsOnMetadataTypeForMarketplace = !metadatTypeWhereUserHaveRights.Any();

            return View(viewModel);
        }

        /// <summary>
        /// Keeps the user's marketplace role-domain pairs whose domain is in the navigation
        /// context's active marketplace domains. The query is deferred, so it is evaluated again on
        /// each use.
        /// </summary>
        private IEnumerable<RoleAndDomain> GetActiveDomainRolesForDataMarketplace(INavigationRightsCache userRights)
        {
            var domainOfMarketplace = userRights.CurrentRoleAndDomainsForMarketplace.Where(dr => NavigationContextManager.ActiveDomainsForMarketplace.Contains(dr.DomainId.Value));
            return domainOfMarketplace;
        }

        [HttpPost]
        public IActionResult GetMostPopularTags()
        {
            var predefinedfilters = new MarketplacePredefinedFiltersViewModel();

            var allMetadatTypesForMarketplace = MetadataTypeService.GetAllForMarketplace();

            var userRights = ActiveUserRightsProvider.GetNavigationRights(false);
            var marketplaceRights = GetActiveDomainRolesForDataMarketplace(userRights);

            var dataMarketplaceActiveDomainIds = NavigationContextManager.ActiveDomainsForMarketplace.ToList();
            // Uses the same read-right test as Index, with an extra check that the right's domain
            // is itself an active marketplace domain. ToList fixes the result because it is
            // counted, looped over and projected.
            var metadatTypeWhereUserHaveRights = allMetadatTypesForMarketplace.Where(mt => userRights.AllUserDomainRoleMetadataRights.Any(
                        drmr => mt.Id == drmr.MetadataTypeId && dataMarketplaceActiveDomainIds.Contains(drmr.DomainId.Value) && marketplaceRights.Any(r => r.DomainId == drmr.DomainId && r.RoleId == drmr.RoleId) && drmr.AllowRead)).ToList();

            // When the user can read no marketplace type, the partial view gets a filter model
            // with no categories.
            if (metadatTypeWhereUserHaveRights.Count > 0)
            {
                var category = new PredefinedFilterCategoryViewModel { Label = FilterMenuElementEnum.MetadataType.GetDescription(), FilterType = FilterMenuElementEnum.MetadataType };

                foreach (var mt in metadatTypeWhereUserHaveRights)
                {
                    var filterVm = new PredefinedFilterViewModel();
                    filterVm.Load(mt, FilterMenuElementEnum.MetadataType, MetadataTypePictureService, UriGenerator);
                    category.Filters.Add(filterVm);
                }
                category.Filters = category.Filters.OrderBy(f => f.Label).ToList();
                predefinedfilters.Categories.Add(category);

                // Ranking and technology categories are limited to fields of the readable types.
                // Ranking is loaded first, so its category comes before technology.
                var metadataTypeIdsForDataMarketplace = metadatTypeWhereUserHaveRights.Select(mt => mt.Id.Value).ToList();
                LoadingFilterFor(FilterMenuElementEnum.Ranking, metadataTypeIdsForDataMarketplace, predefinedfilters);
                LoadingFilterFor(FilterMenuElementEnum.Technology, metadataTypeIdsForDataMarketplace, predefinedfilters);
            }

            return PartialView("~/Views/Menu/_MarketplacePredefinedFilters.cshtml", predefinedfilters);
        }

        private void LoadingFilterFor(FilterMenuElementEnum filterMenuElement, IEnumerable<long> metadataTypeIdsForDataMarketplace, MarketplacePredefinedFiltersViewModel model)
        {
            // Only Technology and Ranking are supported; any other filter kind throws
            // NotImplementedException.
            if (filterMenuElement != FilterMenuElementEnum.Technology && filterMenuElement != FilterMenuElementEnum.Ranking)
            {
                throw new NotImplementedException("Filter is not implemented for type " + filterMenuElement.ToString());
            }

            // Technology maps to field ToolTechnology and value list Technology_Internal; Ranking
            // maps to field Ranking and value list Ranking_Internal.
            var fieldKey = filterMenuElement == FilterMenuElementEnum.Technology ? "ToolTechnology" : "Ranking";
            var valueListTypeName = filterMenuElement == FilterMenuElementEnum.Technology ? "Technology_Internal" : "Ranking_Internal";

            var valueForFields = GetValuesForFields(metadataTypeIdsForDataMarketplace, fieldKey);

            var topValuesHash = new HashSet<string>(valueForFields);

            var valueListForRanking = ValueListService.GetByName(valueListTypeName);
            var choices = ValueListChoiceService.GetAllByValueListId(valueListForRanking.Id.Value);

            // Stored values are matched in bracketed form, so a choice with Id 12 counts as used
            // when the distinct values contain "[12]". The hash set keeps each lookup constant
            // time.
            var usedChoices = choices.Where(vlc => topValuesHash.Contains($"[{vlc.Id}]")).ToList();
            // If no choice of the list appears in the values, no category is added for this kind.
            if (usedChoices.Count > 0)
            {
                var category = new PredefinedFilterCategoryViewModel { Label = filterMenuElement.GetDescription(), FilterType = filterMenuElement };
                foreach (var choice in usedChoices)
                {
                    if (choice != null)
                    {
                        var filterVm = new PredefinedFilterViewModel();
                        filterVm.Load(choice, filterMenuElement, UriGenerator);
                        category.Filters.Add(filterVm);
                    }
                }
                // Ranking filters follow the list's display order, while technology filters are
                // sorted by label.
                if (filterMenuElement == FilterMenuElementEnum.Ranking)
                    category.Filters = category.Filters.OrderBy(f => f.DisplayOrder).ToList();
                else
                    category.Filters = category.Filters.OrderBy(f => f.Label).ToList();
                model.Categories.Add(category);
            }

        }

        /// <summary>
        /// Finds every field with the given internal name, keeps those whose metadata type is among
        /// the given ids, and returns the distinct values stored across them.
        /// </summary>
        private List<string> GetValuesForFields(IEnumerable<long> metadataTypeIdsForDataMarketplace, string fieldKey)
        {
            var fields = FieldService.GetByInternalName(fieldKey);
            var rankingFields = fields.Where(f => metadataTypeIdsForDataMarketplace.Contains(f.MetadataTypeId.Value));
            var valueForFields = FieldValueSearchService.GetDistinctValuesForFields(rankingFields.Select(f => f.Id.Value).ToList());
            return valueForFields;
        }
    }
}
