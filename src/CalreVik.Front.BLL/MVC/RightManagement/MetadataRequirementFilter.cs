/*
 * Authorization filter that admits a user only if the named metadata type is among their current
 * metadata type rights. When active-user rights are unavailable or the identity is
 * unauthenticated, it redirects to the login page built from the requested path. Only after that
 * does it load navigation rights. The metadata type is looked up by name on each request, its ID
 * is checked against CurrentMetadataTypeRights, and a miss yields ForbidResult.
 */
using CalreVik.BLL.Core.Entities.Meta;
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
    internal class MetadataRequirementFilter : IAuthorizationFilter
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IUserSecurityService _userSecurityService;
        private readonly IActiveUserRightsProvider _activeUserRightsProvider;
        private readonly IWebsiteUrlProvider _urlHelper;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly string _metadataTypeName;

        public MetadataRequirementFilter(IUserSecurityService userSecurityService, IActiveUserRightsProvider activeUserRightsProvider, IWebsiteUrlProvider urlHelper, IMetadataTypeService metadataTypeService, string metadataTypeName)
        {
            _userSecurityService = userSecurityService;
            _activeUserRightsProvider = activeUserRightsProvider;
            _urlHelper = urlHelper;
            _metadataTypeService = metadataTypeService;
            _metadataTypeName = metadataTypeName;
        }

        public void OnAuthorization(AuthorizationFilterContext context)
        {
            // A null User or Identity turns the right-hand comparison into null rather than true,
            // so then only the rights provider check can trigger the redirect.
            if (!_activeUserRightsProvider.IsAvailable() || context.HttpContext.User?.Identity?.IsAuthenticated == false)
            {
                string loginUrl = _urlHelper.GetLoginPageUrl(context.HttpContext.Request.Path);
                Logger.Debug("User or domain null, redirecting to " + loginUrl);
                context.Result = new RedirectResult(loginUrl);
                return;
            }

            var navigationRights = _activeUserRightsProvider.GetNavigationRights(false);

            MetadataType metadataType = _metadataTypeService.GetByName(_metadataTypeName);
            if (metadataType == null)
            {
                // A name that matches no metadata type throws MissingElementException rather than
                // denying access.
                throw new MissingElementException(_metadataTypeName, typeof(MetadataType));
            }

            var hasAccess = navigationRights.CurrentMetadataTypeRights.Contains(metadataType.Id.Value);
            if (!hasAccess)
            {
                Logger.Debug("User has requested access to " + _metadataTypeName + " and url " + context.HttpContext.Request.Path + ", but he is not allowed to access requested metadata type, return ForbidResult");
                context.Result = new ForbidResult();
            }
        }
    }
}
