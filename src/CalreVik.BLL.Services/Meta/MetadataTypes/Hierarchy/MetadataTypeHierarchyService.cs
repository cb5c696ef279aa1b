/*
 * Builds trees of metadata types linked by association definitions, walking either toward parents
 * or toward children from a starting type. The public entry points choose a direction and a set of
 * allowed type ids, GetHierarchy seeds the path state, and LoadHierarchy recurses, adding a node
 * for each association whose far end is an allowed type not already on the current path. The
 * rights-based variant derives the allowed ids from the user's field rights, leaving out the
 * category named "Internal". A downward walk over all types also collects every association
 * definition reachable below a type.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.AssociationHierarchy;
using CalreVik.BLL.Services.Meta.Fields;
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Core.Authentication;
using CalreVik.Framework.Extensions;

namespace CalreVik.BLL.Services.Meta.MetadataTypes.Hierarchy
{
    /// <summary>
    /// Manages metadata type hierarchies
    /// </summary>
    public class MetadataTypeHierarchyService : IMetadataTypeHierarchyService
    {
        private readonly IAssociationDefinitionSearchService _associationDefinitionSearchService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IFieldCategoryService _fieldCategoryService;
        private readonly IFieldRightsService _fieldRightService;

        public MetadataTypeHierarchyService(IAssociationDefinitionSearchService associationDefinitionSearchService, IMetadataTypeService metadataTypeService, IFieldCategoryService fieldCategoryService, IFieldRightsService fieldRightService)
        {
            _associationDefinitionSearchService = associationDefinitionSearchService;
            _metadataTypeService = metadataTypeService;
            _fieldCategoryService = fieldCategoryService;
            _fieldRightService = fieldRightService;
        }

        /// <summary>
        /// Checks if the ancestry hierarchy of a metadataType is authorized with rights
        /// </summary>
        /// <param name="metadataType"></param>
        /// <param name="authorizedDomainIds"></param>
        /// <param name="navigationRights"></param>
        /// <param name="navigationContext"></param>
        /// <param name="allowedAutoAssociation"></param>
        /// <returns></returns>
        public bool CheckMetadataAncestryWithRights(MetadataType metadataType, List<long> authorizedDomainIds, INavigationRightsCache navigationRights, INavigationContextManager navigationContext, bool allowedAutoAssociation = false)
        {
            // True when at least one allowed parent association leads up from the type; only the
            // first level matters, since any node there is enough.
            return GetParentAncestryWithRights(metadataType, authorizedDomainIds, navigationRights, navigationContext, allowedAutoAssociation).Nodes.Any();
        }

        /// <summary>
        /// Gets the hierarchy of links for types that have parent relationships.
        /// Only types that the user has rights to see are returned.
        /// </summary>
        /// <param name="metadataType"></param>
        /// <param name="authorizedDomainIds"></param>
        /// <param name="navigationRights"></param>
        /// <param name="navigationContext"></param>
        /// <param name="allowedAutoAssociation"></param>
        /// <returns></returns>
        public MetadataTypeHierarchy GetParentAncestryWithRights(MetadataType metadataType, List<long> authorizedDomainIds, INavigationRightsCache navigationRights, INavigationContextManager navigationContext, bool allowedAutoAssociation = false)
        {
            // The user's domain/role/metadata-type rights; their type ids bound which types field
            // rights are looked up for.
            var authorizedRoles = navigationRights.AllUserDomainRoleMetadataRights;
            // Only the roles selected in the current navigation context count.
            var roleIds = navigationContext.SelectedRoleIds.ToList();
            // Rights in this category are excluded below, so a type whose only field rights are
            // internal is not allowed in the ancestry.
            var catInternal = _fieldCategoryService.GetByName("Internal");
            var authorizedMetadataTypes = authorizedRoles.Select(drmr => drmr.MetadataTypeId.Value).ToList();


            // The allowed set is the distinct type ids with at least one non-internal field right
            // for these roles, domains and types. The starting type need not be in it, because
            // only types reached from it are checked.
            var fieldRightsTypeIds = _fieldRightService.GetAllFieldRightsForRolesDomainsAndMetadataTypes(navigationRights, roleIds, authorizedDomainIds, authorizedMetadataTypes)
                                .Where(drmr => drmr.FieldCategoryId != catInternal.Id)
                                .Select(drmr => drmr.MetadataTypeId.Value)
                                .Distinct()
                                .ToList();

            return GetParentAncestry(metadataType.Id.Value, fieldRightsTypeIds, allowedAutoAssociation);
        }

        /// <summary>
        /// Retrieves all hierarchy of links of types that have parent relationships
        /// </summary>
        /// <param name="metadataTypeId"></param>
        /// <param name="allowedMetadataTypeIds"></param>
        /// <param name="allowedAutoAssociation"></param>
        /// <returns></returns>
        public MetadataTypeHierarchy GetParentAncestry(long metadataTypeId, List<long> allowedMetadataTypeIds, bool allowedAutoAssociation = false)
        {
            // Bottom-to-top: each level holds the parents of the level below it.
            return GetHierarchy(metadataTypeId, allowedMetadataTypeIds, allowedAutoAssociation, AssociationHierarchySearchDirection.BottomToTop);
        }

        /// <summary>
        /// Retrieves all hierarchy of links of types that have child relationships
        /// </summary>
        /// <param name="metadataTypeId"></param>
        /// <param name="allowedMetadataTypeIds"></param>
        /// <param name="allowedAutoAssociations"></param>
        /// <returns></returns>
        public MetadataTypeHierarchy GetChildDescendants(long metadataTypeId, List<long> allowedMetadataTypeIds, bool allowedAutoAssociations)
        {
            return GetHierarchy(metadataTypeId, allowedMetadataTypeIds, allowedAutoAssociations, AssociationHierarchySearchDirection.TopToBottom);
        }

        /// <summary>
        /// Loads the starting type and makes it the root node, which carries no association
        /// definition.
        /// </summary>
        private MetadataTypeHierarchy GetHierarchy(long metadataTypeId, List<long> allowedMetadataTypeIds, bool allowedAutoAssociation, AssociationHierarchySearchDirection searchDirection)
        {
            var metadataType = _metadataTypeService.GetById(metadataTypeId);

            var browsedMetadataTypes = new List<MetadataType>();

            // Without auto-association the root is marked visited up front, so no branch can come
            // back to it. With auto-association the root stays unvisited, so a self-association on
            // the root is followed as a full branch once before the root counts as visited.
            if (!allowedAutoAssociation)
            {
                browsedMetadataTypes.Add(metadataType);
            }

            var browsedAssociationDefinitions = new List<AssociationDefinition>();

            return LoadHierarchy(metadataType, browsedMetadataTypes, browsedAssociationDefinitions, allowedMetadataTypeIds, searchDirection, allowedAutoAssociation);
        }

        /// <summary>
        /// Loads the hierarchy of metadata types that have fields with rights
        /// </summary>
        /// <param name="metadataType"></param>
        /// <param name="metadataTypeBrowsed"></param>
        /// <param name="associationDefinitionsBrowsed"></param>
        /// <param name="allowedMetadataTypeIds"></param>
        /// <param name="searchDirection"></param>
        /// <param name="allowedAutoAssociations"></param>
        /// <param name="associationDefinition"></param>
        /// <returns></returns>
        private MetadataTypeHierarchy LoadHierarchy(MetadataType metadataType, List<MetadataType> metadataTypeBrowsed, List<AssociationDefinition> associationDefinitionsBrowsed, List<long> allowedMetadataTypeIds, AssociationHierarchySearchDirection searchDirection, bool allowedAutoAssociations, AssociationDefinition associationDefinition = null)
        {
            // Each node records its type and the definition that led to it.
            var hierarchy = new MetadataTypeHierarchy();
            hierarchy.MetadataType = metadataType;
            hierarchy.AssociationDefinition = associationDefinition;
            // Each recursion level queries the search service again for its own type.
            foreach (var ad in _associationDefinitionSearchService.GetAssociationDefinitionForHierarchy(metadataType, searchDirection).ToList())
            {
                // The end of the definition to follow: the "Parent" element when walking up, the
                // "Child" element when walking down.
                var linkTermination = searchDirection == AssociationHierarchySearchDirection.BottomToTop ? "Parent" : "Child";
                var searchedMetadataType = ad.ElementDefinitions.FirstOrDefault(e => e.AssociationLinkTermination.InternalName == linkTermination)?.MetadataType;

                // Self-associations, where the far end is the current type, are skipped unless
                // auto-association is allowed.
                if (!allowedAutoAssociations && searchedMetadataType?.Id == metadataType.Id)
                {
                    continue;
                }

                // A definition is followed only if its far type is allowed and the definition is
                // not already used on this path, so no definition repeats along one branch.
                if (allowedMetadataTypeIds.Contains(searchedMetadataType.Id.GetValueOrThrow("Impossible to retrieve the ID of metadataType : " + searchedMetadataType.InternalName)) && !associationDefinitionsBrowsed.Contains(ad))
                {
                    // If the far type is not yet on the path, the walk recurses into it. If it is
                    // already on the path and is a different type, the link would close a cycle
                    // and is dropped. For example, with A a parent of B and B a parent of A,
                    // walking up from A reaches B, and B's parent A is then skipped.
                    if (!metadataTypeBrowsed.Contains(searchedMetadataType))
                    {
                        //définition qui relie type1 à type2
                        List<MetadataType> newParentsMetadataType = new List<MetadataType>(metadataTypeBrowsed) { searchedMetadataType };
                        // The path lists are copied, not shared, so a visit in one branch does not
                        // hide a type or definition from sibling branches, and the same type can
                        // appear in several branches.
                        List<AssociationDefinition> newAssociationDefinitionBrowsed = new List<AssociationDefinition>(associationDefinitionsBrowsed) { ad };
                        var subHierarchy = LoadHierarchy(searchedMetadataType, newParentsMetadataType, newAssociationDefinitionBrowsed, allowedMetadataTypeIds, searchDirection, allowedAutoAssociations, ad);
                        hierarchy.AddHierarchy(subHierarchy);
                    }
                    else if (allowedAutoAssociations && searchedMetadataType.Id == metadataType.Id)
                    {
                        // A self-association on a type already on the path becomes a leaf with no
                        // further recursion, so it shows up but cannot loop.
                        var subHierarchy = new MetadataTypeHierarchy();
                        subHierarchy.MetadataType = searchedMetadataType;
                        subHierarchy.AssociationDefinition = ad;
                        hierarchy.AddHierarchy(subHierarchy);
                    }
                }
            }
            return hierarchy;
        }
        /// <summary>
        /// Retrieves all association definitions that are used by a metadata type
        /// Used to find resource identifiers
        /// </summary>
        /// <param name="metadataType"></param>
        /// <returns></returns>
        public List<AssociationDefinition> GetAllDescendingAssociationDefinitions(MetadataType metadataType)
        {
            // Every type id is allowed, so only the path rules limit this walk, not rights.
            var allTypes = _metadataTypeService.GetAll().Select(mt => mt.Id.GetValueOrThrow()).ToList();

            // Walks downward with auto-association allowed, so self-associations are included.
            var hierarchy = GetChildDescendants(metadataType.Id.GetValueOrThrow(), allTypes, true);

            List<AssociationDefinition> allDefinitions = new List<AssociationDefinition>();

            RetrieveAssociationDefinitions(hierarchy, allDefinitions);

            // Path-based branches can reach the same definition more than once. With A→B (d1), A→C
            // (d2), C→B (d4) and B→D (d3), d3 is collected under both B nodes, which gives five
            // entries and four distinct ids.
            return allDefinitions.DistinctBy(ad => ad.Id).ToList();

        }

        /// <summary>
        /// Recursively retrieves all association definitions from an hierarchy
        /// </summary>
        /// <param name="hierarchy"></param>
        /// <param name="associationDefinitions"></param>
        private void RetrieveAssociationDefinitions(MetadataTypeHierarchy hierarchy, List<AssociationDefinition> associationDefinitions)
        {
            // Pre-order: each node's definition is added before those of its subtree. The root's
            // own definition is never added, because only child nodes are visited.
            foreach (var node in hierarchy.Nodes)
            {
                associationDefinitions.Add(node.AssociationDefinition);
                RetrieveAssociationDefinitions(node, associationDefinitions);
            }
        }
    }
}
