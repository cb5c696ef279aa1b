/*
 * Builds the portal menu view model for the current user from cached navigation rights and the
 * navigation context. The active domains and selected roles come from the navigation context
 * manager, and they decide tag visibility, the domain filter and which metadata types become menu
 * entries. Only types visible on the portal and readable under an active domain and a selected
 * role are listed. The entries are then sorted by their configured display order, with gaps
 * filled, or by label when none is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Meta.MetadataTypes;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.Front.BLL.Pictures.MetadataPicture;

namespace CalreVik.Front.BLL.PortalMenu;

public class PortalMenuLoadingService
{
    #region Champs privés

    private readonly IActiveUserRightsProvider    _activeUserRightsProvider;
    private readonly INavigationContextManager    _navigationContextManager;
    private readonly IUserSecurityService         _userSecurityService;
    private readonly ITagAssignmentService        _tagAssignmentService;
    private readonly IApplicationFeatureService   _applicationFeatureService;
    private readonly IRoleRightFeatureService     _roleRightFeatureService;
    private readonly IMetadataTypeManagementService _metadataTypeManagementService;
    
    private readonly IMetadataTypePictureService  _metadataTypePictureService;

    #endregion
    
    public PortalMenuLoadingService
    (
        IActiveUserRightsProvider     activeUserRightsProvider,
        INavigationContextManager     navigationContextManager,
        IUserSecurityService          userSecurityService,
        ITagAssignmentService         tagAssignmentService,
        IApplicationFeatureService    applicationFeatureService,
        IRoleRightFeatureService      roleRightFeatureService,
        IMetadataTypeManagementService metadataTypeManagementService,
        IMetadataTypePictureService   metadataTypePictureService
    )
    {
        _activeUserRightsProvider     = activeUserRightsProvider;
        _navigationContextManager     = navigationContextManager;
        _userSecurityService          = userSecurityService;
        _tagAssignmentService         = tagAssignmentService;
        _applicationFeatureService    = applicationFeatureService;
        _roleRightFeatureService      = roleRightFeatureService;
        _metadataTypeManagementService = metadataTypeManagementService;
        _metadataTypePictureService   = metadataTypePictureService;
    }

    /// <summary>
    /// Prépare les données de la portal menu
    /// </summary>
    public PortalMenuViewModel InitializeUserPortalMenuInSession()
    {
        PortalMenuViewModel model = new PortalMenuViewModel();
        INavigationRightsCache userRights = _activeUserRightsProvider.GetNavigationRights();

        // There is one item per role/domain pair, so a domain can appear more than once; a null
        // DomainId throws.
        List<long> allDomainsForUser = userRights.AllUserRoleAndDomains.Select(urd => urd.DomainId.Value).ToList();
        // When no portal domain is active in the navigation context, every domain the user holds a
        // role in is treated as active.
        model.ActiveDomainIdsForPortal = _navigationContextManager.ActiveDomainsForPortal.Any() ? _navigationContextManager.ActiveDomainsForPortal.ToList() : allDomainsForUser;
        model.RolesIdSelected          = _navigationContextManager.SelectedRoleIds.ToList();
        
        #region Vérification de la configuration d'affichage des tags dans le portail public

        // Tags are only queried when the user may see them; otherwise HasTagInPortal keeps its
        // default false.
        if (CheckVisibilityOfTagsInPortal(userRights, model.ActiveDomainIdsForPortal))
        {
            model.HasTagInPortal = _tagAssignmentService.GetAll().Any();
        }

        #endregion

        // This feature name makes GetDomainFilterViewModel take its portal branch.
        model.DomainFilter = GetDomainFilterViewModel("FunctionalityAccess_Portal", userRights);

        // Types de métadonnées de premier niveau
        IEnumerable<long?> metadataTypeIdsWithRights = userRights.AllUserDomainRoleMetadataRights
            .Where(drmr => model.ActiveDomainIdsForPortal.Contains(drmr.DomainId.Value) && 
                           model.RolesIdSelected.Contains(drmr.RoleId.Value) &&
                           drmr.AllowRead)
            .Select(drmr => drmr.MetadataTypeId);
        // metadataTypeIdsWithRights is a deferred query, so it is evaluated again for each visible
        // type tested here.
        foreach (var mt in _metadataTypeManagementService.GetAllVisibleOnPortal()
                     .Where(mt => metadataTypeIdsWithRights.Contains(mt.Id.Value)).ToList())
        {
            // Each entry gets its icon from the type picture service, the same source
            // MetadataInstancePictureService falls back to.
            PortalMenuEntryModel pm = new PortalMenuEntryModel(mt.Id.Value, Enums.PortalMenuEntryTypeEnum.MetadataType);
            pm.Load(mt);
            pm.IconPath = _metadataTypePictureService.GetPictureFor(mt);
            model.MetadataTypes.Add(pm);
        }

        SortPortalMetadataTypesOrder(model);
        
        return model;
    }

    /// <summary>
    /// Vérification que l'utilisateur dispose des droits nécessaires pour afficher les tags dans le portail
    /// </summary>
    /// <param name="userRights"></param>
    /// <param name="portalDomainIds"></param>
    /// <returns></returns>
    private bool CheckVisibilityOfTagsInPortal(INavigationRightsCache userRights, List<long> portalDomainIds)
    {
        // The ! operator does not guard against null: if no feature has this name, reading .Id
        // throws.
        long? tagMenuAppFeatureId = _applicationFeatureService.GetByName("FunctionalityAccess_TagInPortal")!.Id;
        // True when any assignment of the tag feature lies in one of the portal domains; the roles
        // are not compared here.
        return userRights.UserDomainRoleApplicationFeature.Any(draf => draf.ApplicationFeatureId == tagMenuAppFeatureId &&
                                                                       portalDomainIds.Contains(draf.DomainId.Value));
    }
    
    private DomainFilterViewModel GetDomainFilterViewModel(string applicationFeatureName,
        INavigationRightsCache navigationRights)
    {
        // Holds only the roles that both grant the feature and are selected in the navigation
        // context.
        List<long> roleIdsForFeature = GetRolesOnlyWithAccessToFeature(applicationFeatureName);

        // Distinct removes Domain entries repeated once per role, using the Domain type's
        // equality.
        List<Domain> allDomainsForUser = navigationRights.AllUserRoleAndDomains.Where(urd => roleIdsForFeature.Contains(urd.RoleId.Value)).Select(urd => urd.Domain).Distinct().ToList();
        DomainFilterViewModel result = new DomainFilterViewModel(applicationFeatureName)
            { Area = "", Controller = "Navigation" };
        List<long> activeDomains;
        
        // Any other feature name takes the marketplace branch.
        if (applicationFeatureName == "FunctionalityAccess_Portal")
        {
            // Unlike the model's ActiveDomainIdsForPortal, there is no fallback here, so an empty
            // portal selection leaves SelectedDomainIds empty.
            activeDomains = _navigationContextManager.ActiveDomainsForPortal.ToList();
            result.Action = "SaveDomainsFilterPortal";
        }
        else
        {
            activeDomains = _navigationContextManager.ActiveDomainsForMarketplace.ToList();
            // With no marketplace domain chosen, the domains that give marketplace access to the
            // selected roles are preselected.
            if (!activeDomains.Any())
            {
                var rolesIds = _navigationContextManager.SelectedRoleIds;
                activeDomains = _userSecurityService.GetDomainIdsWithMarketplaceAccess(rolesIds,
                    navigationRights.AllUserRoleAndDomains);
            }

            result.Action = "SaveDomainsFilterMarketplace";
        }



        // Construction du filtre de domaine
        foreach (var d in allDomainsForUser)
        {
            // GetValueOrThrow throws on a domain with a null id; every item is enabled.
            DomainFilterItemViewModel di =
                new DomainFilterItemViewModel()
                {
                    Value = d.Id.GetValueOrThrow().ToString(),
                    Enabled = true,
                    Label = d.GetLabel(),
                };
            result.Domains.Add(di);
        }

        // Sorted after building, so the order of the rights cache does not matter.
        result.Domains = result.Domains.OrderBy(d => d.Label).ToList();
        
        // Gestion des domaines sélectionnés
        result.SelectedDomainIds = activeDomains.ConvertAll(i => i.ToString()).ToArray();

        return result;
    }

    private List<long> GetRolesOnlyWithAccessToFeature(string applicationFeatureName)
    {
        IEnumerable<long> rolesIdSelectedInModale = _navigationContextManager.SelectedRoleIds;

        ApplicationFeature applicationFeature =
            _applicationFeatureService.GetByInternalName(applicationFeatureName);
        // Example: role-feature links with roles {1,2,2,3} and selected roles {2,3,4} give {2,3}.
        // Intersect also returns distinct ids, and a missing feature or a null id throws.
        return _roleRightFeatureService.GetForApplicationFeatureId(applicationFeature!.Id!.Value).Select(rrf => rrf.RoleId).Distinct().ToList().Intersect(rolesIdSelectedInModale).ToList();
    }

    /// <summary>
    /// Mise à jour de l'ordre de tri des types de métadonnées afin de prendre en compte si ce dernier est paramétré ou non.
    /// </summary>
    /// <param name="model">Le modèle à utiliser pour trier les types de métadonnées de premier niveau de la PortalMenu.</param>
    private void SortPortalMetadataTypesOrder(PortalMenuViewModel model)
    {
        // Le premier niveau n'a pas d'ordre de tri mais d'autres niveaux en ont un..
        if (model.MetadataTypes.Any(m => !m.PortalDisplayOrder.HasValue) && model.MetadataTypes.Any(m => m.PortalDisplayOrder.HasValue))
        {
            // Mixed case: entries without an order are numbered after the highest existing one, in
            // list order. For orders 3,null,1,null the max is 3, the gaps become 4 and 5, and the
            // sort gives 1,3,4,5.
            long? maxOrder = model.MetadataTypes.Where(v => v.PortalDisplayOrder.HasValue).ToList().Max(x => x.PortalDisplayOrder);

            foreach (var portalMenuEntry in model.MetadataTypes.Where(y => !y.PortalDisplayOrder.HasValue))
            {
                maxOrder                    = maxOrder == null ? (long?)null : maxOrder + 1;
                portalMenuEntry.PortalDisplayOrder = maxOrder;
            }

            model.MetadataTypes = model.MetadataTypes.OrderBy(x => x.PortalDisplayOrder).ToList();
            return;
        }

        // Aucun n'a d'ordre de tri, on applique le tri par libellé
        if (model.MetadataTypes.Any(m => !m.PortalDisplayOrder.HasValue))
        {
            // Reaching this point with an entry lacking an order means none has one, so the
            // entries are sorted alphabetically by label.
            model.MetadataTypes = model.MetadataTypes.OrderBy(x => x.Label).ToList();
            return;
        }

        // Every entry has an order here; an empty list skips both sorts.
        if (model.MetadataTypes.Any(m => m.PortalDisplayOrder.HasValue))
        {
            model.MetadataTypes = model.MetadataTypes.OrderBy(x => x.PortalDisplayOrder).ToList();
        }
    }
}
