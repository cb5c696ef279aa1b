/*
 * Middleware that records page navigations per browser tab. After the rest of the pipeline runs,
 * it checks that the request was a GET for HTML that is not AJAX, API, a static resource or the
 * go-back route, and did not end in a redirect. For such a request it pushes the path and query
 * onto the navigation history for its tab id.
 */
using System.Threading.Tasks;
using CalreVik.BLL.Core.Authentication;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.BLL.Middleware
{
    public class NavigationHistoryMiddleware
    {
        private readonly RequestDelegate _next;

        public NavigationHistoryMiddleware(RequestDelegate next)
        {
            _next = next;
        }

        /// <summary>
        /// Eligibility is read before calling the next middleware, while the status code is read
        /// after it, since a redirect is only known once the action has run.
        /// </summary>
        public async Task Invoke(HttpContext context, INavigationContextManager nav)
        {
            // 1) Eligibility
            var path = context.Request.Path.Value;

            var isNavigationCandidate =  HttpMethods.IsGet(context.Request.Method) &&
                                        !string.IsNullOrEmpty(path) &&
                                        path != "/Navigation/GoBack" &&
                                        !IsAJaxRequest(context) &&
                                        !IsApiRequest(context) &&
                                        !IsAStaticResource(path) &&
                                        IsHtmlRequest(context);

            // 2) Run the action first
            await _next(context);

            if (!isNavigationCandidate)
                return;

            // 3) IMPORTANT: skip if the action already redirected server-side
            if (IsServerRedirect(context.Response))
                return;

            // 4) Push to history for this tabId
            var rel = $"{context.Request.Path}{context.Request.QueryString}";

            // No history entry is written when neither source gives a tab id.
            var tabId = GetTabId(context);

            if (tabId != null)
                nav.AddNavigationToHistory(tabId, rel);
        }

        /// <summary>
        /// The X-Tab-Id header is preferred; the tabId query value is used only when the header is
        /// absent.
        /// </summary>
        private string? GetTabId(HttpContext context)
        {
            return context.Request.Headers["X-Tab-Id"].FirstOrDefault()
                   ?? context.Request.Query["tabId"].FirstOrDefault();
        }

        /// <summary>
        /// Matches these fragments anywhere in the path, not only as a prefix.
        /// </summary>
        private bool IsAStaticResource(string path)
        {
            return path.Contains("/css") || path.Contains("/js") || path.Contains("/lib") || path.Contains("/media") || path.Contains("/Resources");
        }

        private bool IsAJaxRequest(HttpContext context)
        {
            return context.Request.Headers["X-Requested-With"] == "XMLHttpRequest";
        }

        private bool IsApiRequest(HttpContext context)
        {
            return context.Request.Path.StartsWithSegments("/api");
        }

        private bool IsHtmlRequest(HttpContext context)
        {
            return context.Request.Headers["Accept"].Any(h => h.Contains("text/html"));
        }

        /// <summary>
        /// Only 301, 302, 307 and 308 count as redirects.
        /// </summary>
        private bool IsServerRedirect(HttpResponse response)
        {
            return response.StatusCode == 301 ||
                   response.StatusCode == 302 ||
                   response.StatusCode == 307 ||
                   response.StatusCode == 308;
        }
    }
}
