/*
 * Builds site-level URLs: the password-change page, the user profile page, the login page, and the
 * site root. Route-based links go through UriGenerator. The login path is assembled as a relative
 * string. The root comes from the absolute-URL setting, or from the current request when that
 * setting is blank.
 */
using System;
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using NLog;
using CalreVik.BLL.Services.NavigationUrl;

namespace CalreVik.Front.BLL.MVC.Navigation
{
    public class WebsiteUrlProvider : IWebsiteUrlProvider
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly UriGenerator _uriGenerator;
        private readonly IApplicationSettingService _applicationSettingService;

        public WebsiteUrlProvider(UriGenerator uriGenerator)
        {
            this._uriGenerator = uriGenerator;
            // The settings service comes from the global Autofac container rather than from the
            // constructor.
            _applicationSettingService = Framework.DependencyInjection.DependencyLocator.Container.Resolve<IApplicationSettingService>();
        }

        public string GetInitPasswordChangeUrl(string token)
        {
            // An empty area targets the Account controller outside any area.
            return _uriGenerator.GetUriByAction("InitPasswordChange", "Account", new { area = "", token = token });
        }

        /// <summary>
        /// Unlike the other methods, this one returns a relative path. A returnUrl of null or "/"
        /// gives the bare "/Account/LogIn", and query is ignored without a returnUrl. For example,
        /// returnUrl "/Portal" with query "a=1&amp;b=2" gives
        /// "/Account/LogIn?returnUrl=/Portal&amp;returnUri=a%3D1%26b%3D2".
        /// </summary>
        public string GetLoginPageUrl(string returnUrl = null, string query = null)
        {
            string loginPath = "/Account/LogIn";

            if (returnUrl != null && !returnUrl.Equals("/"))
            {
                // returnUrl is appended exactly as given, and only query is escaped below.
                loginPath += "?returnUrl=" + returnUrl;
            }

            if (returnUrl != null && !returnUrl.Equals("/") && query != null)
            {
                loginPath += "&returnUri=" + Uri.EscapeDataString(query);
            }

            return loginPath;
        }

        public string GetUserProfileUrl(long userId)
        {
            return _uriGenerator.GetUriByAction("Profile", "Account", new { area = "", userId = userId});
        }

        public string ResolveWebsiteUrl()
        {
            var portalUrl = _applicationSettingService.GetByKey("App_Portal_AbsoluteUrl", false);
            // A setting that is missing or holds only whitespace falls through to the
            // request-based resolution.
            if (portalUrl != null && !string.IsNullOrWhiteSpace(portalUrl.GetStringValue()))
            {
                return portalUrl.GetStringValue();
            }
            else
            {
                Logger.Warn("Absolute url parameter not defined : the value will be resolved from current url.");
                var request = _uriGenerator.HttpContext?.Request;
                if (request != null)
                {
                    return $"{request.Scheme}://{request.Host}{request.PathBase}/";
                }
                else
                {
                    Logger.Warn("Unable to resolve current url");
                    // This is the case with no setting and no current request.
                    return string.Empty;
                }
            }
        }
    }
}
