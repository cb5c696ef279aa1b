/*
 * Keeps the navigation rights cache in the current HTTP session under
 * SessionKeys.NavigationRightsCache, so rights built for a user follow that user's session across
 * requests instead of living in the provider instance.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Security;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.Session;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.BLL.Authentication.NavigationContext
{
    public class WebActiveUserRightsProvider : ActiveUserRightsProviderBase
    {
        /// <summary>
        /// The accessor is read on each call, so retrieve and set act on the session of whichever
        /// request is in progress at that moment.
        /// </summary>
        private readonly IHttpContextAccessor _httpContextAccessor;

        public WebActiveUserRightsProvider(
            IHttpContextAccessor httpContextAccessor,
            INavigationContextManager navigationContextManager,
            IUserSecurityService securityService,
            IUserService userService,
            IMetadataTypeService metadataTypeService,
            IDomainInDomainGroupService domainInDomainGroupService
        ) : base(navigationContextManager, securityService, userService, metadataTypeService,
            domainInDomainGroupService)
        {
            _httpContextAccessor = httpContextAccessor;
        }

        protected override NavigationRightsCache RetrieveNavigationRights()
        {
            return _httpContextAccessor.GetElementInSession<NavigationRightsCache>(SessionKeys.NavigationRightsCache);
        }

        protected override void SetNavigationRights(NavigationRightsCache navigationRightsCache)
        {
            _httpContextAccessor.SetElementInSession(SessionKeys.NavigationRightsCache, navigationRightsCache);
        }
    }
}
