/*
 * Holds one user's navigation rights as a set of plain, settable properties. The second
 * constructor fills all seven of them from an INavigationRightsCache. The parameterless
 * constructor leaves them empty so callers can fill them one by one.
 */
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Security.UserSecurity;

namespace CalreVik.BLL.Services.Security
{
    public class UserRights
    {
        /// <summary>
        /// Leaves every collection property null and both flags false until a caller sets them.
        /// </summary>
        public UserRights()
        {
        }

        /// <summary>
        /// Each property is read once from the cache here. Reassigning a cache property afterwards
        /// does not update this object. A null cache throws NullReferenceException.
        /// </summary>
        public UserRights(INavigationRightsCache navigationRightsCache)
        {
            this.AllUserRoleAndDomains = navigationRightsCache.AllUserRoleAndDomains;
            // The name differs from its source: this is filled from CurrentMetadataTypeRights.
            this.AllRoleRightMetadata = navigationRightsCache.CurrentMetadataTypeRights;
            this.HaveAdvancedModuleAccess = navigationRightsCache.HaveAdvancedModuleAccess;
            this.HavePortalAccess = navigationRightsCache.HavePortalAccess;
            this.AllowedApplicationFeatures = navigationRightsCache.UserDomainRoleApplicationFeature;
            this.AllUserDomainRoleMetadataRights = navigationRightsCache.AllUserDomainRoleMetadataRights;
            // The selected roles are taken from the cache's ActiveRolesId.
            this.SelectedRoleIds = navigationRightsCache.ActiveRolesId;
        }
        public IEnumerable<RoleAndDomain> AllUserRoleAndDomains { get; set; }
        public bool HaveAdvancedModuleAccess { get; set; }
        public bool HavePortalAccess { get; set; }
        public List<long> SelectedRoleIds { get; set; }
        public List<DomainRoleApplicationFeature> AllowedApplicationFeatures { get; set; }

        public List<long> AllRoleRightMetadata { get; set; }

        public List<DomainRoleMetadataRights> AllUserDomainRoleMetadataRights { get; set; }
    }
}
