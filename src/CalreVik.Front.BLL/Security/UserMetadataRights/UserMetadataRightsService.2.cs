/*
 * Narrows the current user's metadata rights to the ones a caller may use.
 * GetUserMetadataTypeRights reads the cached navigation rights and keeps only the rights whose
 * role is among the roles selected in the navigation context. It then filters them by access kind
 * through GetMetadataRightsFromAccess, and optionally by domain and by metadata type ids. Each
 * step builds a new list with ToList, so the cached collection is read but never reassigned.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.BLL.Security.UserMetadataRights
{
    public class UserMetadataRightsService : IUserMetadataRightsService
    {
        private readonly INavigationContextManager _navigationContextManager;
        private readonly IActiveUserRightsProvider _activeUserRightsProvider;

        public UserMetadataRightsService(INavigationContextManager navigationContextManager,
            IActiveUserRightsProvider activeUserRightsProvider)
        {
            _navigationContextManager = navigationContextManager;
            _activeUserRightsProvider = activeUserRightsProvider;
        }

        /// <summary>
        /// Filters run in a fixed order: role, then access, then domain, then type. For example,
        /// Edition with domainId 5 and metadataTypeIds [3] returns only rights of the selected
        /// roles that have AllowEdition, DomainId 5 and MetadataTypeId 3.
        /// </summary>
        public List<DomainRoleMetadataRights> GetUserMetadataTypeRights(
            UserMetadataRightsAccessEnum accessWanted,
            List<long> metadataTypeIds = null,
            long? domainId = null
)
        {
            var navCache = _activeUserRightsProvider.GetNavigationRights(false);
            // Rights of roles the user holds but has not selected in the navigation context are
            // excluded here.
            var selectedRoles = _navigationContextManager.SelectedRoleIds;

            // select user rights linked to selected roles
            var userMetadataRights =
                navCache.AllUserDomainRoleMetadataRights.Where(drmr => selectedRoles.Contains(drmr.RoleId.Value)).ToList();

            //filter rights by accessWanted
            userMetadataRights = GetMetadataRightsFromAccess(userMetadataRights, accessWanted);

            // filter rights by domain id
            if (domainId.HasValue)
            {
                // A null domainId skips this filter, so rights from all domains are kept.
                userMetadataRights = userMetadataRights.Where(drmr => drmr.DomainId == domainId).ToList();
            }

            // filter rights by metadataTypeIds
            if (metadataTypeIds != null)
            {
                // A null list keeps every type, but an empty list removes every right. Rights
                // without a MetadataTypeId are dropped whenever a list is given.
                userMetadataRights = userMetadataRights
                    .Where(drmr => drmr.MetadataTypeId.HasValue && metadataTypeIds.Contains(drmr.MetadataTypeId.Value)).ToList();
            }

            return userMetadataRights;
        }

        /// <summary>
        /// Each access kind maps to exactly one Allow flag. The flags are not combined, so asking
        /// for Read does not include rights that only allow Edition.
        /// </summary>
        private List<DomainRoleMetadataRights> GetMetadataRightsFromAccess(List<DomainRoleMetadataRights> userMetadataRights, UserMetadataRightsAccessEnum accessWanted)
        {
            switch (accessWanted)
            {
                case UserMetadataRightsAccessEnum.Read:
                    return userMetadataRights.Where(drmr => drmr.AllowRead).ToList();
                case UserMetadataRightsAccessEnum.Edition:
                    return userMetadataRights.Where(drmr => drmr.AllowEdition).ToList();
                case UserMetadataRightsAccessEnum.ExtendedEdition:
                    return userMetadataRights.Where(drmr => drmr.AllowExtendedEdition).ToList();
                case UserMetadataRightsAccessEnum.Delete:
                    return userMetadataRights.Where(drmr => drmr.AllowDelete).ToList();
                default:
                    // Any enum value not listed above ends up here, including values added to the
                    // enum later.
                    throw new System.Exception("Undefined access user metadata rights");
            }
        }
    }
}
