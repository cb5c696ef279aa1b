/*
 * Builds and caches the active user's navigation rights: the roles active in the current domain,
 * the metadata types, domains and application features they reach, and the marketplace scope.
 * GetNavigationRights is the entry point. It reads the stored NavigationRightsCache through the
 * abstract RetrieveNavigationRights. It rebuilds the cache with BuildActiveUserRights when a
 * reload is forced, when nothing is stored, or when the stored cache does not match the current
 * user, roles and domain, and then saves the result with SetNavigationRights. Subclasses decide
 * only where the cache lives, and the reload and invalidate methods all go through the same
 * retrieve and set pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Security;
using NLog;

namespace CalreVik.Front.BLL.Authentication.NavigationContext
{
    public abstract class ActiveUserRightsProviderBase : IActiveUserRightsProvider
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly INavigationContextManager _navigationContextManager;
        private readonly IUserSecurityService _securityService;
        private readonly IUserService _userService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IDomainInDomainGroupService _domainInDomainGroupService;

        protected ActiveUserRightsProviderBase(
            INavigationContextManager navigationContextManager,
            IUserSecurityService securityService,
            IUserService userService,
            IMetadataTypeService metadataTypeService,
            IDomainInDomainGroupService domainInDomainGroupService)
        {
            _navigationContextManager = navigationContextManager;
            _securityService = securityService;
            _userService = userService;
            _metadataTypeService = metadataTypeService;
            _domainInDomainGroupService = domainInDomainGroupService;
        }

        /// <summary>
        /// True only when the navigation context reports itself initialized; GetNavigationRights
        /// refuses to build anything otherwise.
        /// </summary>
        public bool IsAvailable()
        {
            return _navigationContextManager.IsInitialized();
        }

        public IUserExtendedInfos GetActiveUser()
        {
            return _navigationContextManager.User;
        }

        /// <summary>
        /// Forces a rebuild and stores it, discarding the returned cache; use it after the user's
        /// roles or rights change.
        /// </summary>
        public void ReloadNavigationRights()
        {
            GetNavigationRights(true);
        }

        public INavigationRightsCache GetNavigationRights(bool forceReload = false)
        {
            // Building needs the user, active domain and roles from the context, so an
            // uninitialized context fails here instead of producing a partial cache.
            if (!IsAvailable())
            {
                throw new Exception("Unable to build rights matrix");
            }

            var navigationRightsCache = RetrieveNavigationRights();

            // Rebuild when forced, when nothing is stored, or when IsFor says the stored cache
            // belongs to another user, role set or domain. The comparison uses
            // ActiveRoleIdsForCurrentDomain, while the rebuild below passes SelectedRoleIds.
            if (forceReload || navigationRightsCache == null || !navigationRightsCache.IsFor(_navigationContextManager.UserId,
                _navigationContextManager.ActiveRoleIdsForCurrentDomain, _navigationContextManager.ActiveDomain))
            {
                navigationRightsCache =
                    BuildActiveUserRights(_navigationContextManager.User, _navigationContextManager.SelectedRoleIds.ToList(),
                        _navigationContextManager.ActiveDomain);
                // Storing right after the build lets the next call reuse this cache as long as
                // IsFor still matches.
                SetNavigationRights(navigationRightsCache);
            }

            return navigationRightsCache;
        }

        public void ReloadDataMarketplaceRights(IUserExtendedInfos user, List<long> selectedRolesIds)
        {
            // The cast to the concrete NavigationRightsCache is needed to assign its marketplace
            // properties. The call may also rebuild the cache first if it is stale.
            var navigationRightsCache = (NavigationRightsCache)GetNavigationRights();
            var marketplaceDomainIds = _securityService.GetDomainIdsWithMarketplaceAccess(selectedRolesIds, navigationRightsCache.AllUserRoleAndDomains);
            // Keeps only the user's role/domain pairs whose role is in the given selection and
            // whose domain has marketplace access. For example, with selected roles {1},
            // marketplace domains {10} and pairs (1,10), (1,20) and (2,10), only (1,10) remains.
            navigationRightsCache.CurrentRoleAndDomainsForMarketplace = navigationRightsCache.AllUserRoleAndDomains
                .Where(urd => selectedRolesIds.Contains(urd.RoleId.Value) && marketplaceDomainIds.Contains(urd.DomainId.Value)).ToList();
            navigationRightsCache.HaveDataMarketplaceAccess = marketplaceDomainIds.Any();
            // Writes the changed cache back so the store holds the new marketplace scope and flag.
            SetNavigationRights(navigationRightsCache);
        }

        public void Invalidate()
        {
            // With null stored, the next GetNavigationRights call takes the rebuild branch.
            SetNavigationRights(null);
        }
        
        /// <summary>
        /// Reloads the full user, then derives every cache field from the user's owned role/domain
        /// pairs, the selected roles and the active domain.
        /// </summary>
        private NavigationRightsCache BuildActiveUserRights(IUserExtendedInfos user, List<long> selectedRolesIds, IDomain activeDomain)
        {
            Logger.Debug(@"Building rights cache for " + user.PrintableIdentifier);

            // Retrieving complementary infos
            user = _userService.GetById(user.Id.Value, false, true);

            var rightsCache = new NavigationRightsCache();
            
            // Check dans la base que user a bien les roles passés en param
            var allUserRoleAndDomains = _securityService.GetOwnedRoleAndDomains(user).ToList();
            // Active roles are the selected roles the user actually owns in the active domain. For
            // example, with selected {1,2}, pairs (1,10), (2,20) and (3,10), and active domain 10,
            // only role 1 is active.
            var activeUserRoles = allUserRoleAndDomains.Where(urd => activeDomain.Id == urd.DomainId && selectedRolesIds.Contains(urd.RoleId.Value)).Select(urd => urd.RoleId.Value).ToList();
            
            rightsCache.UserId = user.Id;
            rightsCache.AllUserRoleAndDomains = allUserRoleAndDomains;
            rightsCache.ActiveDomainId = activeDomain.Id;
            rightsCache.ActiveRolesId = activeUserRoles;

            // Liste des métiers restreint
            rightsCache.AllUserDomainRoleMetadataRights =
                _securityService.GetCurrentDomainRoleMetadataRights(rightsCache.AllUserRoleAndDomains, user);

            // Liste des fonctionalité/application restreintes
            var userDomainRoleApplicationFeature = _securityService.GetAllDomainRoleApplicationFeatures(selectedRolesIds, (User)user).ToList();
            rightsCache.UserDomainRoleApplicationFeature = userDomainRoleApplicationFeature;

            // Metadata rights are taken from the active roles only, and Distinct collapses a type
            // granted by several roles into one id.
            var availableRightMetadata = _securityService.GetAllMetadataRightsForRoles(rightsCache.ActiveRolesId, true, true).Select(mdt => mdt.MetadataTypeId.Value).Distinct().ToList();
            rightsCache.CurrentMetadataTypeRights = availableRightMetadata;
            // Looks up each metadata type by id and keeps only the visible ones, so there is one
            // service call per id.
            rightsCache.CurrentVisibleMetadataTypeRights = availableRightMetadata
                .Where(amti => _metadataTypeService.GetById(amti).IsVisible).ToList();

            rightsCache.VisibleDomains =
                _securityService.GetVisibleDomains(user, activeDomain, activeUserRoles)
                    .Select(d => d.Id.Value).ToList();

            rightsCache.AllDomainsForActiveRoles = _securityService.GetAllDomainsAcrossRoles(user, activeUserRoles)
                .Select(d => d.Id.Value).ToList();

            // The domain-group expansion is skipped for a domain without an id, which leaves
            // AllDomainsAcrossDomainGroups unset.
            if (activeDomain.Id != null)
            {
                rightsCache.AllDomainsAcrossDomainGroups = _domainInDomainGroupService.GetAllDomainsAcrossDomainGroups(activeDomain.Id.Value).ToList();
            }

            // Advanced module access is checked against the roles active in this domain only,
            // while the portal, simple search and customization checks below use every selected
            // role.
            rightsCache.HaveAdvancedModuleAccess = _securityService.RolesHaveApplicationFeature(activeUserRoles, "FunctionalityAccess_AdvancedModule");
            rightsCache.HavePortalAccess = _securityService.RolesHaveApplicationFeature(selectedRolesIds, "FunctionalityAccess_Portal");
            rightsCache.HaveSimpleSearchAccess = _securityService.RolesHaveApplicationFeature(selectedRolesIds, "FunctionalityAccess_SimpleAccess");
            // The marketplace pairs, as ReloadDataMarketplaceRights sets them when the marketplace filter is saved.
            var marketplaceDomainIds = _securityService.GetDomainIdsWithMarketplaceAccess(selectedRolesIds, allUserRoleAndDomains);
            rightsCache.CurrentRoleAndDomainsForMarketplace = allUserRoleAndDomains
                .Where(urd => selectedRolesIds.Contains(urd.RoleId.Value) && marketplaceDomainIds.Contains(urd.DomainId.Value)).ToList();
            rightsCache.HaveDataMarketplaceAccess = marketplaceDomainIds.Any();

            rightsCache.HaveAssociationCustomizationAccess = _securityService.RolesHaveApplicationFeature(selectedRolesIds, "Custom_Association");
            rightsCache.HaveHelpComplementCustomization = _securityService.RolesHaveApplicationFeature(selectedRolesIds, "Customization_HelpComplement");

            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("Found " + availableRightMetadata.Count + " metadata types allowed for user " + user.Id + " in domain " + activeDomain?.PrintableIdentifier + " connected with roles " + string.Join(", ", activeUserRoles));
            }

            return rightsCache;
        }

        /// <summary>
        /// Returns the stored cache, or null when none is stored, which makes GetNavigationRights
        /// rebuild.
        /// </summary>
        protected abstract NavigationRightsCache RetrieveNavigationRights();

        /// <summary>
        /// Receives null from Invalidate and must accept it.
        /// </summary>
        protected abstract void SetNavigationRights(NavigationRightsCache navigationRightsCache);
    }
}
