/*
 * Returns the current user's metadata rights that match a wanted access type, read from the cached
 * navigation rights. GetUserMetadataTypeRights narrows the cached list in a fixed order. It keeps
 * the roles selected in the navigation context, then entries that allow the requested access, then
 * optionally one domain and a set of metadata types. Each step builds a new list, so the cached
 * collection is never filtered in place.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using System;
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


        public List<DomainRoleMetadataRights> GetUserMetadataTypeRights(
            UserMetadataRightsAccessEnum accessWanted, List<long> metadataTypeIds = null, long? domainId = null)
        {
            var cachedRights = _activeUserRightsProvider.GetNavigationRights();

            // Despite the singular name, this holds every selected role id. If none is selected,
            // no entry passes and the result is empty.
            var activeRoleId = _navigationContextManager.SelectedRoleIds;
            List<DomainRoleMetadataRights> userRights = cachedRights.AllUserDomainRoleMetadataRights
                .Where(drmr => activeRoleId.Contains(drmr.RoleId.Value)).ToList();

            // Unlike the optional filters below, the access filter always applies. An access value
            // not handled by GetMetadataRightsFromAccess throws there.
            userRights = GetMetadataRightsFromAccess(userRights, accessWanted);
            if (domainId != null)
            {
                userRights = userRights.Where(drmr => drmr.DomainId == domainId).ToList();
            }

            // A null list skips this filter, but an empty list keeps nothing. Once a list is
            // given, entries without a MetadataTypeId are dropped.
            if (metadataTypeIds != null) //this null check is because metadatatype may be null in some cases: example a domain root 
                userRights = userRights.Where(drmr => drmr.MetadataTypeId.HasValue && metadataTypeIds.Contains(drmr.MetadataTypeId.Value)).ToList();

            return userRights;
        }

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
                    throw new Exception("Undefined access user metadata rights");
            }
        }
    }
}
