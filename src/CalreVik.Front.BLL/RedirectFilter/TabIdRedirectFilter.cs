/*
 * Result filter that carries a browser tab id across redirects. It reads the id from the request
 * and, when one is found, adds it as tabId to the redirect before the pipeline continues.
 * Route-based redirects get it as a route value and URL redirects get it as a query parameter. A
 * tabId already present is left as it is.
 */
using System.Linq;
using System.Threading.Tasks;
using CalreVik.Framework.Helpers;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Primitives;

namespace CalreVik.Front.BLL.RedirectFilter
{
    public class TabIdRedirectFilter: IAsyncResultFilter
    {
        public async Task OnResultExecutionAsync(ResultExecutingContext context, ResultExecutionDelegate next)
        { 
            var request = context.HttpContext.Request;
            // The X-Tab-Id header is checked first, then the tabId query value, then the tabId
            // form field; the form is read only for form content types.
            var tabId = request.Headers["X-Tab-Id"].FirstOrDefault() ?? request.Query["tabId"].FirstOrDefault() ??
                        (request.HasFormContentType ? (await request.ReadFormAsync())["tabId"].FirstOrDefault() : null);

            if(!string.IsNullOrEmpty(tabId))
            {
                // Results that are not redirects pass through unchanged, and next() runs in every
                // case.
                switch(context.Result)
                {
                    case RedirectToActionResult action:
                        AddTabId(action.RouteValues, tabId);
                        break;
                    case RedirectToRouteResult route:
                        AddTabId(route.RouteValues, tabId);
                        break;
                    case RedirectResult redirect:
                        redirect.Url = AddTabIdToUrl(redirect.Url, tabId);
                        break;
                }
            }
            await next();
        }

        private void AddTabId(RouteValueDictionary values, string tabId)
        {
            if(values == null)
                return;

            if(!values.ContainsKey("tabId"))
            {
                values["tabId"] = tabId;
            }
        }
        private string AddTabIdToUrl(string url, string tabId)
        {
            if(string.IsNullOrEmpty(url))
                return url;

            var uri = new System.Uri(url, System.UriKind.RelativeOrAbsolute);

            // Relative URLs are edited as text: one already containing "tabId=" is returned as is,
            // otherwise "?tabId=x" or "&tabId=x" is appended depending on an existing '?'.
            if(!uri.IsAbsoluteUri)
            {
                if(url.Contains("tabId="))
                    return url;

                return url + (url.Contains("?") ? "&" : "?") + "tabId=" + tabId;
            }

            var query = System.Web.HttpUtility.ParseQueryString(uri.Query);
            if(query["tabId"] != null)
                return url;

            query["tabId"] = tabId;
            var builder = url.Split('?')[0] + "?" + query.ToString();
            return builder;
        }
    }
}
