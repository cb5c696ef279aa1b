/*
 * Produces absolute action URLs through ASP.NET Core's LinkGenerator. Scheme, host and path base
 * come from the current request when there is one. When no request exists, they are taken from the
 * "App_Portal_AbsoluteUrl" application setting.
 */
using System;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace CalreVik.Front.BLL.MVC.Navigation
{
    public class UriGenerator
    {
        public readonly LinkGenerator LinkGenerator;
        public readonly HttpContext HttpContext;
        private readonly IApplicationSettingService _applicationSettingService;

        public UriGenerator(LinkGenerator linkGenerator, IHttpContextAccessor httpContextAccessor,
            IApplicationSettingService applicationSettingService    )
        {
            this.LinkGenerator = linkGenerator;
            // The HttpContext is read once, at construction, so an instance only reflects the
            // request it was created in. It is null when created outside a request.
            this.HttpContext = httpContextAccessor.HttpContext;
            _applicationSettingService = applicationSettingService;
        }

        public string GetUriByAction(string action = null, string controller = null, object values = null, string scheme = null, HostString? host = null, PathString? pathBase = null, FragmentString fragment = default(FragmentString), LinkOptions options = null)
        {
            if (HttpContext == null)
            {
                // The setting must hold an absolute URL, because the Uri constructor throws on
                // anything else.
                var absolutUrl = _applicationSettingService.GetSettingValue("App_Portal_AbsoluteUrl", true);
                var uri = new Uri(absolutUrl);
                var fixedHostString = new HostString(uri.Authority);
                // In this branch the caller's scheme, host and pathBase arguments are replaced by
                // the values from the setting.
                return LinkGenerator.GetUriByAction(action, controller, values, uri.Scheme, fixedHostString, PathString.FromUriComponent(uri), fragment, options);
            }

            return LinkGenerator.GetUriByAction(HttpContext, action, controller, values, scheme, host, pathBase, fragment, options);
        }
    }
}
