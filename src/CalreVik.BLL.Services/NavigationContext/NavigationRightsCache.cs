/*
 * Holds one user's navigation rights as a JSON-serializable snapshot: the role and domain pairs,
 * the metadata and feature rights, the visible domain lists and the module access flags. IsFor
 * checks whether the snapshot was built for a given user, active role set and active domain, so a
 * caller can decide whether to reuse it.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Services.Security.UserSecurity;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.NavigationContext
{
    public class NavigationRightsCache : INavigationRightsCache
    {
        
        /// <summary>
        /// Replace makes Json.NET assign a newly built list instead of adding to one that already
        /// exists, so deserializing into a reused object does not merge old and new entries; every
        /// property below uses the same setting.
        /// </summary>
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public List<RoleAndDomain> AllUserRoleAndDomains { get; set; }

        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public List<RoleAndDomain> CurrentRoleAndDomainsForMarketplace { get; set; }

        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public List<DomainRoleMetadataRights> AllUserDomainRoleMetadataRights { get; set; }

        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public long? UserId { get; set; }

        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public List<long> ActiveRolesId { get; set; }

        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public long? ActiveDomainId { get; set; }

        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public List<DomainRoleApplicationFeature> UserDomainRoleApplicationFeature { get; set; }

        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public List<long> CurrentMetadataTypeRights { get; set; }
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public List<long> CurrentVisibleMetadataTypeRights { get; set; }

        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public List<long> VisibleDomains { get; set; }

        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public List<long> AllDomainsForActiveRoles { get; set; }

        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public List<long> AllDomainsAcrossDomainGroups { get; set; }

        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public bool HaveAdvancedModuleAccess { get; set; }

        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public bool HavePortalAccess { get; set; }
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public bool HaveAssociationCustomizationAccess { get; set; }

        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public bool HaveHelpComplementCustomization { get; set; }

        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public bool HaveSimpleSearchAccess { get; set; }

        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public bool HaveDataMarketplaceAccess { get; set; }

        /// <summary>
        /// Matches only when the user id, the active domain id and the role set all agree, where
        /// both ids may be null on either side.
        /// </summary>
        public bool IsFor(long? userId, IEnumerable<long> activeRoleIds, IDomain activeDomain)
        {
            // The input is enumerated once here because the set comparison below reads it twice.
            var roleIds = activeRoleIds.ToList();

            // Running Except in both directions compares the two lists as sets, so order and
            // duplicates are ignored: stored {1,2,2} matches given {2,1}, but {1,2} does not match
            // {1,2,3}. A null activeDomain matches only a null ActiveDomainId.
            return ActiveDomainId == activeDomain?.Id && !ActiveRolesId.Except(roleIds).Any() && !roleIds.Except(ActiveRolesId).Any() && UserId == userId;
        }



    }
}
