/*
 * Holds the navigation rights computed for a user: role and domain pairs, domain-role-metadata
 * rights, application feature rights, lists of metadata type ids and domain ids, and access flags
 * for modules and features. Most collections are read-only. The visible metadata type ids, the
 * cross-group domain ids and every access flag have setters, so holders can overwrite them after
 * the cache is built.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Services.Security.UserSecurity;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.NavigationContext
{
    /// <summary>
    /// Rights of the current user kept for the navigation
    /// </summary>
    public interface INavigationRightsCache
    {
        List<RoleAndDomain> AllUserRoleAndDomains { get; }

        List<RoleAndDomain> CurrentRoleAndDomainsForMarketplace { get; }

        List<DomainRoleMetadataRights> AllUserDomainRoleMetadataRights { get; }

        List<DomainRoleApplicationFeature> UserDomainRoleApplicationFeature { get; }

        List<long> CurrentMetadataTypeRights { get; }

        List<long> CurrentVisibleMetadataTypeRights { get; set; }

        List<long> VisibleDomains { get; }

        List<long> AllDomainsForActiveRoles { get; }

        List<long> ActiveRolesId { get; }

        List<long> AllDomainsAcrossDomainGroups { get; set; }

        bool HaveAdvancedModuleAccess { get; set; }

        bool HavePortalAccess { get; set; }

        bool HaveAssociationCustomizationAccess { get; set; }

        bool HaveHelpComplementCustomization { get; set; }

        bool HaveSimpleSearchAccess { get; set; }

        bool HaveDataMarketplaceAccess { get; set; }

        /// <summary>
        /// Takes the user id, the active role ids and the active domain together; userId may be
        /// null.
        /// </summary>
        bool IsFor(long? userId, IEnumerable<long> activeRoleIds, IDomain activeDomain);
    }
}
