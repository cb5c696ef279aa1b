/*
 * Shared helpers for controllers that show metadata search results: filtering result cards,
 * capping how many are displayed, building filter option lists, grouping results for display,
 * escaping search text and choosing where closing a search returns to. Filtering turns each card
 * into a MetadataFiltrable holding only its id, domain and type, runs it through the filter
 * service, then matches the survivors back to the cards by MetadataId, so the original card
 * objects come back in their original order. Several helpers write counts and selected ids into an
 * ElementResultViewModel passed by ref. The redirect helper keeps a return URL in session so that
 * later requests sent from the search page itself reuse it.
 */
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.BLL.Core.Utilities;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.BLL.Services.MetadataFilter;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using CalreVik.Front.UI.Models.Result;
using CalreVik.Front.UI.Models.Search.FullText;
using CalreVik.Front.UI.Models.Shared.Abstraction;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace CalreVik.Front.UI.Controllers.Abstraction
{
    public class FilterableResultsMetadataController : CalreVikControllerBase
    {
        /// <summary>
        /// Services that derived controllers reuse are protected; the category service, URL helper
        /// and filter service are used only by helpers in this class.
        /// </summary>
        protected readonly IMetadataTypeService MetadataTypeService;
        private readonly IMetadataCategoryService _metadataCategoryService;
        protected readonly ITagService TagService;
        protected readonly ITagAssignmentService TagAssignmentService;
        protected readonly IDomainService DomainService;
        protected readonly IFieldService FieldService;
        protected readonly IMetadataInstanceService MetadataInstanceService;
        protected readonly IMetadataTypePictureService MetadataTypePictureService;
        private readonly IUrlHelper _urlHelper;
        private readonly IMetadataFilterService _metadataFilterService;

        public FilterableResultsMetadataController(
            IMetadataTypeService metadataTypeService,
            IMetadataCategoryService metadataCategoryService,
            ITagService tagService,
            ITagAssignmentService tagAssignmentService,
            IDomainService domainService,
            IFieldService fieldService,
            IMetadataInstanceService metadataInstanceService,
            IMetadataTypePictureService metadataTypePictureService,
            IUrlHelper urlHelper,
            IMetadataFilterService metadataFilterService)
        {
            MetadataTypeService = metadataTypeService;
            _metadataCategoryService = metadataCategoryService;
            TagService = tagService;
            TagAssignmentService = tagAssignmentService;
            DomainService = domainService;
            FieldService = fieldService;
            MetadataInstanceService = metadataInstanceService;
            MetadataTypePictureService = metadataTypePictureService;
            _urlHelper = urlHelper;
            _metadataFilterService = metadataFilterService;
        }

        protected void ClearTabsContentSession(string tabSessionKey)
        {
            // Removes every key that starts with the prefix, so "Tab" also clears "Tab1" and
            // "TabFilter". ToList collects the keys first, so the session key collection is not
            // changed while it is being enumerated.
            var sessionKeys = ContextAccessor.HttpContext.Session.Keys.Where(k => k.StartsWith(tabSessionKey)).ToList();
            foreach (var sessionKey in sessionKeys)
            {
                ContextAccessor.RemoveFromSession(sessionKey);
            }
        }

        /// <summary>
        /// Reads the full card list cached in session under sessionKey. It filters the list,
        /// updates the model's counts and selections, and returns the matching cards.
        /// </summary>
        protected List<MetadataCardViewModel> ApplyFilterOnResults(string sessionKey, MetadataFilterParameter metadataFilterParameter, 
            ref ElementResultViewModel model)
        {
            var results = ContextAccessor.GetElementInSession<List<MetadataCardViewModel>>(sessionKey);
            var metadataFiltrables = MapMetadataCardResultsToMetadataFiltrable(results);
            var metadataFiltered = ApplyFilterForMetadataFiltrableAndUpdateModel(metadataFiltrables, metadataFilterParameter, ref model);
            var metadataFilteredIds = metadataFiltered.Select(mf => mf.MetadataId).ToList();
            // A card is kept when any surviving filtrable has its MetadataId, so cards that share
            // an id are kept or dropped together. Contains on a List is a linear scan, so the cost
            // grows with cards times survivors.
            return results.Where(ftsr => metadataFilteredIds.Contains(ftsr.MetadataId)).ToList();
        }

        /// <summary>
        /// Same filtering as ApplyFilterOnResults, but on a list the caller supplies, with no
        /// session read and no model update.
        /// </summary>
        protected List<MetadataCardViewModel> ApplyFilterOnMetadataCardViewResults(List<MetadataCardViewModel> results, 
            MetadataFilterParameter metadataFilterParameter)
        {
            var metadataFiltrables = MapMetadataCardResultsToMetadataFiltrable(results);
            var metadataFiltered = ApplyFilterForMetadataFiltrable(metadataFiltrables, metadataFilterParameter);
            var resultsFilteredIds = metadataFiltered.Select(mf => mf.MetadataId).ToList();
            var resultsAfterFilter = results.Where(ftsr => resultsFilteredIds.Contains(ftsr.MetadataId)).ToList();
            return resultsAfterFilter;
        }

        /// <summary>
        /// Only MetadataId, DomainId and MetadataTypeId are copied, so the filter service can judge
        /// cards by these three values alone.
        /// </summary>
        private List<MetadataFiltrable> MapMetadataCardResultsToMetadataFiltrable(List<MetadataCardViewModel> results)
        {
            var metadataFiltrables = results.Select(ftsr => new MetadataFiltrable()
            {
                MetadataId = ftsr.MetadataId,
                DomainId = ftsr.DomainId,
                MetadataTypeId = ftsr.MetadataTypeId
            }).ToList();
            return metadataFiltrables;
        }

        /// <summary>
        /// TotalResultCount is the count before filtering and TotalResultDisplayedCount the count
        /// after, e.g. 40 cards with 12 passing gives 40 and 12.
        /// </summary>
        protected List<MetadataFiltrable> ApplyFilterForMetadataFiltrableAndUpdateModel(List<MetadataFiltrable> metadataFiltrables, 
            MetadataFilterParameter metadataFilterParameter,
            ref ElementResultViewModel model)
        {
            var metadataFiltered = ApplyFilterForMetadataFiltrable(metadataFiltrables, metadataFilterParameter);
            // Tag ids are written only when the filter has some, so tag ids already on the model
            // stay when no tag filter is set. Domain and type ids are always replaced by whatever
            // the filter holds.
            if (metadataFilterParameter.TagIdsFilter.Any())
            {
                model.TagIds = metadataFilterParameter.TagIdsFilter;
            }
            model.TotalResultCount = metadataFiltrables.Count;
            model.DomainIds = metadataFilterParameter.DomainIdsFilter;
            model.MetadataTypeIds = metadataFilterParameter.MetadataTypeIdsFilter;
            model.TotalResultDisplayedCount = metadataFiltered.Count;
            return metadataFiltered;
        }

        protected List<MetadataFiltrable> ApplyFilterForMetadataFiltrable(List<MetadataFiltrable> metadataFiltrables, 
            MetadataFilterParameter metadataFilterParameter)
        {
            var metadataFiltered = _metadataFilterService.ApplyFilter(metadataFiltrables, metadataFilterParameter);
            return metadataFiltered;
        }

        /// <summary>
        /// Only one metadata family is considered: among the categories of the result cards, the
        /// family with the lowest DisplayOrder. Its categories keep GetAllOrdered's order, and each
        /// category's types are taken by DisplayOrder. resultsToDisplay is shared across
        /// categories, so the threshold counts all cards added so far.
        /// </summary>
        protected List<MetadataCardViewModel> DefineResultsToDisplayForThreshold(ElementResultViewModel model, 
            List<MetadataCardViewModel> results, int threshold)
        {
            var resultsToDisplay = new List<MetadataCardViewModel>();

            var metadataTypeCategoryIds = results.Select(x => x.MetadataCategoryId).ToList();
            var groupMetadataTypes = _metadataCategoryService.GetAllOrdered()
                                                   .Where(mc => metadataTypeCategoryIds.Contains(mc.Id.Value))
                                                   .GroupBy(mc => mc.MetadataFamily)
                                                   .OrderBy(k => k.Key.DisplayOrder)
                                                   .FirstOrDefault();
            // FirstOrDefault gives null when no ordered category matches a card's category, and
            // the result list then stays empty.
            if (groupMetadataTypes != null)
            {
                foreach (var metadataCategory in groupMetadataTypes.ToList())
                {
                    var metadataTypes = MetadataTypeService.GetByMetadataCategory(metadataCategory.Id.Value).OrderBy(mt => mt.DisplayOrder).ToList();
                    DefineResultsToDisplayForMetadataTypes(metadataTypes, results, resultsToDisplay, threshold);
                }
            }
            model.TotalResultDisplayedCount = resultsToDisplay.Count;
            model.MetadataTypeIds = resultsToDisplay.Select(m => m.MetadataTypeId).ToList();
            // The alert flag is set whether or not any cards were dropped.
            model.DisplayThresholdAlert = true;
            return resultsToDisplay;
        }

        private void DefineResultsToDisplayForMetadataTypes(List<MetadataType> metadataTypes, List<MetadataCardViewModel> results,
            List<MetadataCardViewModel> resultsToDisplay, int thresholdResult)
        {
            foreach (var metadataType in metadataTypes)
            {
                var resultsForMetadataType = results.Where(r => r.MetadataTypeId == metadataType.Id.Value).ToList();
                // Each type's cards are added all at once or not at all. With threshold 10, type A
                // with 6 cards fits (6), type B with 5 is skipped (11 > 10), and type C with 4
                // still fits (10).
                if (thresholdResult >= resultsToDisplay.Count + resultsForMetadataType.Count)
                {
                    resultsToDisplay.AddRange(resultsForMetadataType);
                }
            }
        }

        protected List<ItemFilterFullTextSearchViewModel> BuildMetadataTypeFilter(List<MetadataType> metadataTypes, 
            List<long> preSelectedMetadataTypeIds)
        {
            var itemsFilters = new List<ItemFilterFullTextSearchViewModel>();
            foreach (var metadataType in metadataTypes)
            {
                var filterItem = new ItemFilterFullTextSearchViewModel(metadataType.Id.Value, metadataType.GetLabel());
                // Items whose type id is in the preselected list start checked. With an empty
                // list, every item starts unchecked.
                if (preSelectedMetadataTypeIds.Any())
                {
                    if (preSelectedMetadataTypeIds.Contains(metadataType.Id.Value))
                    {
                        filterItem.Checked = true;
                    }
                }

                itemsFilters.Add(filterItem);
            }

            // Items are sorted by label, whatever order the types were given in.
            itemsFilters = itemsFilters.OrderBy(d => d.ItemLabel).ToList();
            return itemsFilters;
        }

        protected List<ItemFilterFullTextSearchViewModel> BuildTagsFilter(List<long> metadataIds)
        {
            var itemsFilters = new List<ItemFilterFullTextSearchViewModel>();
            var tagAssignments = TagAssignmentService.GetByMetadataIds(metadataIds);
            // Distinct gives one filter item per tag even when many results carry the same tag.
            var tagIds = tagAssignments.Select(ta => ta.TagId.Value).Distinct().ToList();
            var tagsAppliedOnResults = TagService.GetByIds(tagIds);
            foreach (var tag in tagsAppliedOnResults)
            {
                var filterItem = new ItemFilterFullTextSearchViewModel(tag.Id.Value, tag.GetLabel());
                itemsFilters.Add(filterItem);
            }

            itemsFilters = itemsFilters.OrderBy(d => d.ItemLabel).ToList();
            return itemsFilters;
        }

        protected List<ItemFilterFullTextSearchViewModel> BuildDomainsFilter(List<long> domainIds)
        {
            var itemsFilters = new List<ItemFilterFullTextSearchViewModel>();
            // Each id is looked up on its own. An id given twice yields two identical items.
            foreach (var domainId in domainIds)
            {
                var domain = DomainService.GetById(domainId);
                var filterItem = new ItemFilterFullTextSearchViewModel(domain.Id.Value, domain.GetLabel());
                itemsFilters.Add(filterItem);
            }

            itemsFilters = itemsFilters.OrderBy(d => d.ItemLabel).ToList();
            return itemsFilters;
        }

        protected List<SelectListItem> BuildGroupByFilterOptions()
        {
            var values = EnumTools.GetValues<MetadataGroupingTypesEnum>();
            // Text is the enum's description and value is its integer as a string, so a posted
            // value parses back to the enum.
            return values.Select(value => new SelectListItem(value.GetDescription(), ((int)value).ToString())).ToList();
        }

        protected IOrderedEnumerable<IGrouping<string, MetadataCardViewModel>> PrepareSort(List<MetadataCardViewModel> results, MetadataGroupingTypesEnum groupEnum)
        {
            switch (groupEnum)
            {
                // GroupBy keeps source order inside each group, so sorting by label first leaves
                // each letter's cards in label order. The "#" is passed to SafeGetFirstLetter as
                // its fallback, and the key is uppercased so "a" and "A" share a group.
                case MetadataGroupingTypesEnum.Alphabetic:
                    var resultsByLabel = results.OrderBy(r => r.Label).ToList();
                    var resultsLabelByFirstLetter = resultsByLabel.GroupBy(r => FieldValueStringHelper.SafeGetFirstLetter(r.Label, "#").ToUpper()).OrderBy(ml => ml.Key);
                    return resultsLabelByFirstLetter;

                case MetadataGroupingTypesEnum.MetadataType:
                default:

                    // The type is looked up twice per card, once to sort and once to group.
                    // Grouping is by the type's label, so two types with the same label merge into
                    // one group.
                    var resultsByLabelAndMetadataType = results.OrderBy(r => MetadataTypeService.GetById(r.MetadataTypeId).GetLabel()).ThenBy(r => r.Label).ToList();
                    var resultsByMetadataType = resultsByLabelAndMetadataType
                                                 .GroupBy(r => MetadataTypeService.GetById(r.MetadataTypeId).GetLabel())
                                                 .OrderBy(ml => ml.Key);
                    return resultsByMetadataType;
            }
        }

        /// <summary>
        /// With null input, or when loading yields no entries, the tab's MetadataBlock is left
        /// unchanged.
        /// </summary>
        protected void BuildBlockMetadataForTab(ref ElementResultTabItemViewModel model, List<MetadataCardViewModel> groupMetadataInstances, IFieldValueEvaluator fieldValueEvaluator)
        {
            if (groupMetadataInstances != null)
            {
                var metadataList = new MetadataBlockFullTextViewModel(FieldService, ActiveUserRightsProvider, MetadataInstanceService, MetadataTypePictureService, fieldValueEvaluator);
                metadataList.LoadForAnalysisReport(groupMetadataInstances);
                if (metadataList.MetadataList.Any())
                {
                    model.MetadataBlock = metadataList;
                }
            }
        }

        /// <summary>
        /// With protection, backslashes are doubled first and then each double quote gets a
        /// backslash, so the added backslashes are not doubled: a"b\c becomes a\"b\\c. Without
        /// protection the steps are reversed in the opposite order: a\"b\\c first becomes a"b\\c,
        /// then a"b\c.
        /// </summary>
        protected string ProtectedMetadataFullTextSearch(string content, bool applyProtection)
        {
            if (string.IsNullOrEmpty(content))
            {
                return string.Empty;
            }

            if (applyProtection)
            {
                return Regex.Replace(content.Replace("\\", "\\\\"), "[\"]", "\\\"");
            }

            return Regex.Replace(content, "\\\\\"", "\"").Replace("\\\\", "\\");
        }

        protected string GetActiveMenu(INavigationRightsCache navigationRightsCache = null)
        {
            // The menu key depends only on the advanced-module feature right. The optional rights
            // cache is passed through, and null is the default.
            var hasAccessToAdvancedStudyModule = UserHasAccessToApplicationFeature("FunctionalityAccess_AdvancedModule", navigationRightsCache: navigationRightsCache);
            if (!hasAccessToAdvancedStudyModule)
            {
                return "Portal";
            }
            return "Advanced module";
        }

        protected void DefineActiveMenu(ref ElementResultViewModel model, INavigationRightsCache navigationRightsCache = null)
        {
            model.MenuKey = GetActiveMenu(navigationRightsCache);
        }

        /// <summary>
        /// Picks the URL that closing a search goes to. An explicit local or same-host redirectUrl
        /// wins and is remembered. If there is none, the Referer is used unless it is the search
        /// page itself, in which case the remembered URL is used. Otherwise the Dashboard index is
        /// returned.
        /// </summary>
        protected string DefineRedirectUrlForCloseSearch(string redirectUrl, string controllerName, string sessionKey)
        {
            if (!string.IsNullOrEmpty(redirectUrl) && IsLocalOrSameHostUrl(redirectUrl))
            {
                ContextAccessor.SetElementInSession(sessionKey, redirectUrl);
                return redirectUrl;
            }

            // StartsWith on this base also matches search-page URLs that carry query strings or
            // extra path segments.
            var basePath = $"{Request.Scheme}://{Request.Host.Value}/{controllerName}/{"MetadataSearchByContent"}";
            var headerUrlPath = Request.Headers["Referer"].ToString();

            if (!string.IsNullOrEmpty(headerUrlPath) && IsLocalOrSameHostUrl(headerUrlPath)) 
            {
                // A request sent from the search page returns to the page first remembered rather
                // than to the search page. If nothing is remembered yet, control falls through to
                // the Dashboard.
                if (headerUrlPath.StartsWith(basePath))
                {
                    if (ContextAccessor.KeyExistsInSession(sessionKey))
                    {
                        return ContextAccessor.GetElementInSession<string>(sessionKey);
                    }
                }
                else
                {
                    ContextAccessor.SetElementInSession(sessionKey, headerUrlPath);
                    return headerUrlPath;
                }
            }

            return _urlHelper.Action("Index", "Dashboard", new { area = "Dashboard" });
        }

        private bool IsLocalOrSameHostUrl(string url)
        {
            if (_urlHelper.IsLocalUrl(url))
            {
                return true;
            }

            return Uri.TryCreate(url, UriKind.Absolute, out var uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                && (string.Equals(uri.Authority, Request.Host.Value, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(uri.Host, Request.Host.Value, StringComparison.OrdinalIgnoreCase));
        }
    }
}
