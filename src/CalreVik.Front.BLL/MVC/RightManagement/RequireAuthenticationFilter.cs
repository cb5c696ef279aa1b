/*
 * Authorization filter that makes sure a usable user context exists before the action runs. When
 * active-user rights are unavailable or the identity is unauthenticated, it tries to recover from
 * the active user that the rights provider still returns. If that user has an ID, the filter
 * reloads the user, initializes the user context and refreshes navigation rights, and the request
 * continues. Without an ID it redirects to login.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using NLog;

namespace CalreVik.Front.BLL.MVC.RightManagement
{
    public class RequireAuthenticationFilter : IAuthorizationFilter
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IActiveUserRightsProvider _activeUserRightsProvider;
        private readonly IWebsiteUrlProvider _urlHelper;
        private readonly IUserContextManager _userContextManager;
        private readonly IUserService _userService;

        public RequireAuthenticationFilter(IActiveUserRightsProvider activeUserRightsProvider,
            IWebsiteUrlProvider urlHelper, IUserContextManager userContextManager, IUserService userService)
        {
            _userContextManager = userContextManager;
            _activeUserRightsProvider = activeUserRightsProvider;
            _urlHelper = urlHelper;
            _userService = userService;
        }

        public void OnAuthorization(AuthorizationFilterContext context)
        {
            if (Logger.IsTraceEnabled)
            {
                Logger.Trace("User has requested access to url " + context.HttpContext.Request.Path);
            }
            Logger.Trace("_activeUserRightsProvider.IsAvailable() " + _activeUserRightsProvider.IsAvailable());
            Logger.Trace("context.HttpContext.User?.Identity?.IsAuthenticated " + context.HttpContext.User?.Identity?.IsAuthenticated);
            Logger.Trace("User or domain null, redirecting to " + context.HttpContext.Request.Path);
            if (!_activeUserRightsProvider.IsAvailable() || context.HttpContext.User?.Identity?.IsAuthenticated == false)
            {
                var activeUser = _activeUserRightsProvider.GetActiveUser();
                // The != true test sends both a null active user and a user without an ID to the
                // login redirect.
                if (activeUser?.Id.HasValue != true)
                {
                    // Unlike the feature and metadata filters, this one builds the login URL from
                    // both the path and the query string.
                    string loginUrl = _urlHelper.GetLoginPageUrl(context.HttpContext.Request.Path, context.HttpContext.Request.QueryString.ToString());
                    Logger.Debug("User or domain null, redirecting to " + loginUrl);
                    context.Result = new RedirectResult(loginUrl);
                    return;
                }
                var user = _userService.GetById(activeUser.Id.Value, false, true);
                // No Result is set on this path, so once the context is initialized for the
                // reloaded user and navigation rights are fetched with true, the action runs.
                _userContextManager.InitializeContextForUser(user);
                _activeUserRightsProvider.GetNavigationRights(true);
            }

        }
    }
}
