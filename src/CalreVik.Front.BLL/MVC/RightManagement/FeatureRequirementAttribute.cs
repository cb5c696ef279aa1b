/*
 * Lets an action demand a named application feature. FeatureRequirementAttribute passes the
 * feature name to FeatureRequirementFilter, which gets its services from dependency injection. On
 * each request the filter first redirects to the login page when no active user rights are
 * available or the user is not authenticated. It then looks the feature up by internal name and
 * forbids access unless the user's navigation rights list that feature's id.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using System.Linq;
using Kendo.Mvc.Extensions;
using NLog;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Framework.Exceptions.Technical;

namespace CalreVik.Front.BLL.MVC.RightManagement
{
    public class FeatureRequirementAttribute : TypeFilterAttribute
    {
        public FeatureRequirementAttribute(string featureName)
            : base(typeof(FeatureRequirementFilter))
        {
            Arguments = new object[] { featureName };
        }
    }

    internal class FeatureRequirementFilter : IAuthorizationFilter
    {
        private readonly IUserSecurityService _userSecurityService;
        private readonly IApplicationFeatureService _applicationFeatureService;
        private readonly IActiveUserRightsProvider _activeUserRightsProvider;
        private readonly IWebsiteUrlProvider _urlHelper;
        /// <summary>
        /// Internal feature name from the attribute, matched against ApplicationFeature internal
        /// names.
        /// </summary>
        private readonly string _featureName;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public FeatureRequirementFilter(
            IUserSecurityService userSecurityService,
            IApplicationFeatureService applicationFeatureService,
            IActiveUserRightsProvider activeUserRightsProvider,
            IWebsiteUrlProvider urlHelper,
            string featureName)
        {
            _userSecurityService = userSecurityService;
            _applicationFeatureService = applicationFeatureService;
            _activeUserRightsProvider = activeUserRightsProvider;
            _urlHelper = urlHelper;
            _featureName = featureName;
        }

        /// <summary>
        /// Return a ForbiddenResult if the following criteria are not respected :
        /// - User is logged in
        /// - The user's current role ( current role linked to current domain ) has a right for this feature
        /// Return a redirection to Login page when the active use or active domain is null
        /// </summary>
        /// <param name="context"></param>
        public void OnAuthorization(AuthorizationFilterContext context)
        {
            // IsAuthenticated == false only matches an explicit false. A null User or Identity
            // makes the expression null, so that case is not redirected here and only IsAvailable
            // decides.
            if (!_activeUserRightsProvider.IsAvailable() || context.HttpContext.User?.Identity?.IsAuthenticated == false)
            {
                // The current request path is handed to GetLoginPageUrl when building the redirect
                // target.
                string redirectUrl = _urlHelper.GetLoginPageUrl(context.HttpContext.Request.Path);
                Logger.Debug($"User or domain null, redirecting to {redirectUrl}");
                context.Result = new RedirectResult(redirectUrl);
                return;
            }

            //User must linked to associated domain
            INavigationRightsCache navigationRights = _activeUserRightsProvider.GetNavigationRights();
            var feature = _applicationFeatureService.GetByInternalName(_featureName);
            if (feature == null)
            {
                // An unknown feature name throws instead of forbidding, so a misspelled name in
                // the attribute fails every request to that action.
                throw new MissingElementException(_featureName, typeof(ApplicationFeature));
            }

            // Access needs at least one UserDomainRoleApplicationFeature entry with this feature's
            // id; an empty list always ends in ForbidResult.
            if (!navigationRights.UserDomainRoleApplicationFeature.Any(draf => draf.ApplicationFeatureId == feature.Id.Value))
            {
                Logger.Debug($"User has requested access to {_featureName} and url {context.HttpContext.Request.Path} but he's not allowed, return ForbidResult");
                context.Result = new ForbidResult();
            }
        }
    }
}
