/*
 * Builds the JSON option list for a metadata type's hierarchy selector, where each option is a
 * path of type ids through the ancestry tree returned for the requested type. GetHierarchies
 * gathers the user's navigation rights and asks the hierarchy service for that ancestry, limited
 * to the types the user can read. LoadHierarchyItems then walks the tree depth first, using two
 * shared lists as a stack of the ids and labels on the current path. Afterwards GetHierarchies
 * adds single-type options, which depend on creation mode, and settles which item is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Meta.MetadataTypes.Hierarchy;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Areas.Common.Controllers
{
    [Area("Common")]
    public class MetadataTypeHierarchyController : CalreVikControllerBase
    {
        /// <summary>
        /// Services injected through the constructor and only read afterwards.
        /// </summary>
        readonly IMetadataTypeService _metadataTypeService;
        readonly IMetadataTypeHierarchyService _metadataTypeHierarchyService;
        readonly IFieldCategoryService _fieldCategoryService;
        readonly IFieldService _fieldService;


        public MetadataTypeHierarchyController(
            IMetadataTypeService metadataTypeService,
            IMetadataTypeHierarchyService metadataTypeHierarchyService,
            IFieldCategoryService fieldCategoryService,
            IFieldService fieldService)
        {
            _metadataTypeService = metadataTypeService;
            _metadataTypeHierarchyService = metadataTypeHierarchyService;
            _fieldCategoryService = fieldCategoryService;
            _fieldService = fieldService;
        }

        /// <summary>
        /// Each returned option has a label of type labels joined by "-&gt;" and a value of type
        /// ids joined by "-"; an option is selected when its value equals selection.
        /// </summary>
        [HttpGet]
        public JsonResult GetHierarchies(long metadataTypeId, string selection, bool creationMetadata = false)
        {
            List<long> metadataTypeIds = new List<long>();
            List<string> metadataTypeLabels = new List<string>();

            List<SelectListItem> items = new List<SelectListItem>();

            // An id of zero short-circuits to an empty JSON array before any rights or services
            // are consulted.
            if (metadataTypeId == 0){
                return new JsonResult(items);
            }

            List<DomainRoleMetadataRights> userDomainRoleMetadaRights = ActiveUserRightsProvider.GetNavigationRights(false).AllUserDomainRoleMetadataRights;

            // Categories are compared by id, so fields in the category named "Internal" drop out
            // of the distinct category set below.
            FieldCategory catInternal = _fieldCategoryService.GetByName("Internal");
            var fields = _fieldService.GetAllForMetadataTypeId(metadataTypeId);
            var fieldCategoryWithoutInternal = fields
                                        .Where(f => f.FieldCategoryId != catInternal.Id)
                                        .Select(f => f.FieldCategoryId)
                                        .Distinct();

            // Narrows the rights to this type and to the non-internal field categories it actually
            // has fields in.
            var domainRoleMetadataRightsForMetadataType = userDomainRoleMetadaRights.Where(drmr => drmr.MetadataTypeId == metadataTypeId && fieldCategoryWithoutInternal.Contains(drmr.FieldCategoryId));
            bool editAllowed = domainRoleMetadataRightsForMetadataType.Any(drmr => drmr.AllowEdition);

            // Only types carrying at least one read right are passed on; the distinct id list
            // feeds the ancestry lookup.
            MetadataTypeHierarchy metadataTypeHierarchy = _metadataTypeHierarchyService.GetParentAncestry(metadataTypeId, userDomainRoleMetadaRights.Where(r => r.AllowRead).Select(r => r.MetadataTypeId.Value).Distinct().ToList(), creationMetadata);

            // Starts the recursion at the root with empty path stacks; leaf paths are appended to
            // items in depth-first order.
            LoadHierarchyItems(metadataTypeHierarchy, metadataTypeIds, metadataTypeLabels, items, selection, creationMetadata);

            // With no child nodes the root itself was the only leaf, so exactly one item exists
            // and the unnumbered branch below selects it.
            if (metadataTypeHierarchy.Nodes.Any())
            {
                if (creationMetadata)
                {
                    bool isSelected = items.Any(i => i.Selected);
                    foreach (var node in metadataTypeHierarchy.Nodes)
                    {
                        var selected = false;
                        var typeId = node.MetadataType.Id.GetValueOrThrow("Unable to resolve metadata type id").ToString();
                        // isSelected is taken once before the loop, so a path already matching
                        // selection stops any direct child from also being selected.
                        if (!isSelected && selection == typeId)
                        {
                            selected = true;
                        }
                        var item = new SelectListItem(node.MetadataType.GetLabel(), typeId, selected);
                        // Uniqueness is by value, so a child that is itself a leaf (e.g. value "2"
                        // already added as a path) is not added twice.
                        if (!items.Any(i => i.Value == typeId))
                        {
                            items.Add(item);
                        }
                    }
                }
                else
                {
                    // Outside creation mode the requested type is appended as its own option and
                    // always marked selected.
                    var initialMdt = _metadataTypeService.GetById(metadataTypeId, false, false);

                    var item = new SelectListItem(initialMdt.GetLabel(), metadataTypeId.ToString(), true);
                    items.Add(item);
                }
            }
            else
            {
                //there is no ancestry for this selected metadata type
                items.First().Selected = true;
            }
            return new JsonResult(items);
        }

        /// <summary>
        /// Example: root A(1) with leaf B(2) and C(3)-&gt;D(4) yields values "1-2" and "1-3-4"
        /// normally, and "2" and "3-4" when metadataToCreate is true.
        /// </summary>
        protected void LoadHierarchyItems(MetadataTypeHierarchy node, List<long> metadataTypeIds, List<string> metadataTypeLabels, List<SelectListItem> items, string selection, bool metadataToCreate)
        {
            long metadataTypeId = node.MetadataType.Id.GetValueOrThrow("Impossible to retrieve the Id of metadataType : " + node.MetadataType.InternalName);
            var metadataTypeLabel = node.MetadataType.GetLabel();

            // In creation mode the root is left off every path; the recursive call always passes
            // false, so only the top call can skip its node.
            if (!metadataToCreate)
            {
                metadataTypeIds.Add(metadataTypeId);
                metadataTypeLabels.Add(metadataTypeLabel);
            }

            foreach (var childNode in node.Nodes)
            {
                LoadHierarchyItems(childNode, metadataTypeIds, metadataTypeLabels, items, selection, false);
            }

            // Only leaves emit an item, so an inner node appears solely as a prefix of its
            // descendants' paths.
            if (!node.Nodes.Any())
            {
                var labelToDisplay = string.Join("->", metadataTypeLabels);
                var valueToDisplay = string.Join("-", metadataTypeIds);
                var selectListItem = new SelectListItem(labelToDisplay, valueToDisplay);
                if (selection == valueToDisplay)
                {
                    selectListItem.Selected = true;
                }
                items.Add(selectListItem);
            }

            // Popping this node restores the shared stacks for the next sibling; List.Remove drops
            // the first equal entry.
            metadataTypeIds.Remove(metadataTypeId);
            metadataTypeLabels.Remove(metadataTypeLabel);
        }
    }
}
