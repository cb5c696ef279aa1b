/*
 * Authorization filter that grants access only to an authenticated user whose navigation rights
 * include the named application feature. It first checks that active-user rights are available and
 * that the identity is not flagged unauthenticated, and otherwise redirects to the login page
 * built from the requested path. It then looks up the feature by internal name and searches the
 * user's domain role feature entries for its ID, returning ForbidResult when none matches.
 */
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Security;
using CalreVik.Framework.Exceptions.Technical;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using NLog;
using System.Linq;

namespace CalreVik.Front.BLL.MVC.RightManagement
{
    internal class FeatureRequirementFilter : IAuthorizationFilter
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IUserSecurityService _userSecurityService;
        private readonly IApplicationFeatureService _applicationFeatureService;
        private readonly IActiveUserRightsProvider _activeUserRightsProvider;
        private readonly IWebsiteUrlProvider _urlHelper;
        private readonly string _featureName;

        public FeatureRequirementFilter(IUserSecurityService userSecurityService, IApplicationFeatureService applicationFeatureService, IActiveUserRightsProvider activeUserRightsProvider, IWebsiteUrlProvider urlHelper, string featureName)
        {
            _userSecurityService = userSecurityService;
            _applicationFeatureService = applicationFeatureService;
            _activeUserRightsProvider = activeUserRightsProvider;
            _urlHelper = urlHelper;
            _featureName = featureName;
        }

        public void OnAuthorization(AuthorizationFilterContext context)
        {
            // IsAuthenticated == false is true only for an identity known to be unauthenticated; a
            // null User or Identity makes the comparison null, so in that case only the rights
            // provider check can trigger the redirect.
            if (!_activeUserRightsProvider.IsAvailable() || context.HttpContext.User?.Identity?.IsAuthenticated == false)
            {
                string loginUrl = _urlHelper.GetLoginPageUrl(context.HttpContext.Request.Path);
                Logger.Debug("User or domain null, redirecting to " + loginUrl);
                context.Result = new RedirectResult(loginUrl);
                return;
            }

            var navigationRights = _activeUserRightsProvider.GetNavigationRights(false);

            ApplicationFeature feature = _applicationFeatureService.GetByInternalName(_featureName);
            if (feature == null)
            {
                // An unknown feature name throws MissingElementException instead of producing a
                // forbid result, so the request fails with an error.
                throw new MissingElementException(_featureName, typeof(ApplicationFeature));
            }

            // Access is granted if any of the user's domain role feature entries carries this
            // feature's ID.
            var hasAccess = navigationRights.UserDomainRoleApplicationFeature.Any(draf => draf.ApplicationFeatureId == feature.Id.Value);
            if (!hasAccess)
            {
                Logger.Debug("User has requested access to " + _featureName + " and url " + context.HttpContext.Request.Path + " but he's not allowed, return ForbidResult");
                context.Result = new ForbidResult();
            }
        }
    }
}
