/*
 * Keeps the navigation rights cache in a private field, so it lives as long as this provider
 * instance and is shared by every call made on it. Retrieval returns null until the base class
 * first stores a cache and again after Invalidate.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Security;
using CalreVik.Front.BLL.Session;

namespace CalreVik.Front.BLL.Authentication.NavigationContext
{
    public class SimpleUserRightsProvider : ActiveUserRightsProviderBase
    {
        private NavigationRightsCache _navigationRightsCache;

        public SimpleUserRightsProvider(INavigationContextManager navigationContextManager,
            IUserSecurityService securityService, IUserService userService,
            IMetadataTypeService metadataTypeService,
            IDomainInDomainGroupService domainInDomainGroupService
        ) : base(navigationContextManager, securityService,
            userService, metadataTypeService, domainInDomainGroupService)
        {
        }
        protected override NavigationRightsCache RetrieveNavigationRights()
        {
            return _navigationRightsCache;
        }

        protected override void SetNavigationRights(NavigationRightsCache navigationRightsCache)
        {
            // Null is stored as is, which forces the next GetNavigationRights call to rebuild.
            _navigationRightsCache = navigationRightsCache;
        }
    }
}
