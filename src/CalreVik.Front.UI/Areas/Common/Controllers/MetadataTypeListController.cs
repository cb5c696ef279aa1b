/*
 * Serves metadata type pick lists filtered by the current user's rights. Both public actions first
 * reduce those rights to a list of permitted type ids. The read action uses read rights, while the
 * impact-analysis action can instead run a per-type creation check within one domain.
 * BuildMetadataTypeList then loads every type, keeps the permitted ones in family, category and
 * type display order, maps each to a MetadataTypeSelectListItem and optionally filters by text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Meta.MetadataTypes;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Framework.UIComponentModel;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.Security.UserMetadataRights;

namespace CalreVik.Front.UI.Areas.Common.Controllers
{
    [Area("Common")]
    public class MetadataTypeListController : CalreVikControllerBase
    {
        readonly IMetadataTypeService _metadataTypeService;
        readonly IMetadataTypeManagementService _metadataTypeManagementService;
        readonly IUserMetadataRightsService _userMetadataRightsService;

        public MetadataTypeListController(IMetadataTypeService metadataTypeService, IUserMetadataRightsService userMetadataRightsService, IMetadataTypeManagementService metadataTypeManagementService)
        {
            _metadataTypeService = metadataTypeService;
            _userMetadataRightsService = userMetadataRightsService;
            _metadataTypeManagementService = metadataTypeManagementService;
        }

        /// <summary>
        /// Passing null for both filters asks for read rights without restricting the types or the
        /// domain; duplicates are removed before building the list.
        /// </summary>
        public List<MetadataTypeSelectListItem> GetMetadataTypeListForRead(string text)
        {
            List<long?> metadataTypeIdsForRead = _userMetadataRightsService.GetUserMetadataTypeRights(UserMetadataRightsAccessEnum.Read, null, null)
                        .Select(mr => mr.MetadataTypeId)
                        .Distinct()
                        .ToList();

            return BuildMetadataTypeList(metadataTypeIdsForRead, text);
        }

        /// <summary>
        /// toCreate is bound from the request field "isImport", and metadataTypeIdsSelectable is
        /// parsed by the custom long-array binder.
        /// </summary>
        public List<MetadataTypeSelectListItem> GetMetadataTypeListForImpactAnalysis(string text, long? domainId, [ModelBinder(typeof(CustomModelBinder.LongArrayModelBinder))] List<long> metadataTypeIdsSelectable, [Bind(Prefix = "isImport")] bool toCreate)
        {
            List<long?> userMetadataRights = new List<long?>();

            // Creation mode requires domainId to have a value, since domainId.Value throws
            // InvalidOperationException otherwise.
            if (toCreate)
            {
                var navigationRights = ActiveUserRightsProvider.GetNavigationRights(false);

                var mdts = _metadataTypeService.GetByIds(metadataTypeIdsSelectable).ToList();

                var selectedRoles = NavigationContextManager.SelectedRoleIds;
                // Keeps the user's currently selected roles only where their role-domain pairing
                // belongs to domainId.
                var activeRoleIds = navigationRights.AllUserRoleAndDomains
                                                .Where(rd => selectedRoles.Contains(rd.RoleId.Value) && rd.DomainId == domainId)
                                                .Select(rd => rd.RoleId.Value).ToList();

                // A type survives only if the creation-rights check passes for it with those roles
                // in the single domain.
                userMetadataRights = mdts.Where(mt => _metadataTypeManagementService.CheckCreationRightsForMetadataType(mt, navigationRights, activeRoleIds, new List<long>() {domainId.Value }))
                                         .Select(mt => mt.Id).ToList();
            }
            else
            {
                // Read mode restricts rights both to the selectable ids and to domainId, then
                // de-duplicates the type ids.
                userMetadataRights = _userMetadataRightsService.GetUserMetadataTypeRights(UserMetadataRightsAccessEnum.Read, metadataTypeIdsSelectable, domainId)
                                                     .Select(mr => mr.MetadataTypeId)
                                                     .Distinct()
                                                     .ToList();
            }

            return BuildMetadataTypeList(userMetadataRights, text);
        }

        /// <summary>
        /// Contains compares nullable ids, so a right whose type id is null matches only a type
        /// whose Id is also null.
        /// </summary>
        List<MetadataTypeSelectListItem> BuildMetadataTypeList(List<long?> userMetadataRights, string text)
        {
            List<MetadataTypeSelectListItem> items = new List<MetadataTypeSelectListItem>();

            // Every type is loaded and filtered in memory; ordering reads MetadataCategory and its
            // family, and a type without a category sorts ahead of those that have one.
            var mdts = _metadataTypeService.GetAll()
                                .Where(mt => userMetadataRights.Contains(mt.Id))
                                .OrderBy(mt => mt.MetadataCategory?.MetadataFamily.DisplayOrder)
                                .ThenBy(mt => mt.MetadataCategory?.DisplayOrder)
                                .ThenBy(mt => mt.DisplayOrder);

            foreach (var metadataType in mdts)
            {
                var item = CreateMetadataTypeItem(metadataType);
                items.Add(item);
            }

            // When text is null or empty, every permitted type is returned unfiltered.
            CompareInfo compare = CultureInfo.InvariantCulture.CompareInfo;

            if (!string.IsNullOrEmpty(text))
            {
                // Matching is a case-insensitive ordinal substring test on either the type label
                // or its category label, so "doc" keeps a type labelled "Document".
                items = items.Where(r => compare.IndexOf(r.MetadataTypeLabel, text, CompareOptions.OrdinalIgnoreCase) >= 0 ||
                                         compare.IndexOf(r.MetadataCategoryLabel, text, CompareOptions.OrdinalIgnoreCase) >= 0)
                              .ToList();
            }

            return items;
        }

        /// <summary>
        /// Copies display order, id and label from the type; the category fields keep their
        /// defaults when the type has no category.
        /// </summary>
        MetadataTypeSelectListItem CreateMetadataTypeItem(MetadataType metadataType)
        {
            MetadataTypeSelectListItem item = new MetadataTypeSelectListItem();

            item.MetadataTypeDisplayOrder = metadataType.DisplayOrder;
            item.MetadataTypeId = metadataType.Id;
            item.MetadataTypeLabel = metadataType.GetLabel();

            if (metadataType.MetadataCategory != null)
            {
                item.MetadataCategoryDisplayOrder = metadataType.MetadataCategory.DisplayOrder;
                item.MetadataCategoryId = metadataType.MetadataCategory.Id;
                item.MetadataCategoryLabel = metadataType.MetadataCategory.GetLabel();
            }

            return item;
        }
    }
}
