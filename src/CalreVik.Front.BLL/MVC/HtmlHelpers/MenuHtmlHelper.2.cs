/*
 * Emits a small inline script that declares a JavaScript variable, currentMenuPath, naming the
 * active menu entry for the page. The entry is found in one of three ways: by internal name, by
 * the current route's area, controller and action, or by taking the "Portal" entry as the root
 * next to a breadcrumb string. GetHierarchy reduces the found entry to up to three ids, GetScript
 * formats them as a JavaScript object literal, and CreateScriptForPath wraps that text in a script
 * tag. Every public method returns null instead of a script when the menu lookup fails.
 */
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Services.Abstractions;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using System.IO;
using System.Text.Encodings.Web;

namespace CalreVik.Front.BLL.MVC.HtmlHelpers
{
    public static class MenuHtmlHelper
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public static IHtmlContent ResolveMenuPathForItem(this IHtmlHelper html, string activeLevel)
        {
            // Only the exact empty string stops here. A null name still goes on to the menu
            // service lookup.
            if (activeLevel == string.Empty)
            {
                return null;
            }

            var menuService = GetMenuService(html);
            IMenuItem active = menuService.GetByInternalName(activeLevel);

            if (active != null)
            {
                IMenuItem activeLevel1, activeParent;
                // GetHierarchy sets activeLevel1 and activeParent, and the found entry itself is
                // passed as the third level.
                GetHierarchy(active, out activeLevel1, out activeParent);
                return CreateScriptForPath(GetScript(activeLevel1, activeParent, active));
            }
            else
            {
                Logger.Debug("Unable to find matching menu entry for " + activeLevel);
                return null;
            }
        }

        public static IHtmlContent ResolveMenuPathForBreadcrumb(this IHtmlHelper html, string breadcrumb)
        {
            var menuService = GetMenuService(html);
            // The breadcrumb variant always anchors on the entry whose internal name is "Portal",
            // whatever the breadcrumb says.
            IMenuItem portalElement = menuService.GetByInternalName("Portal");

            if (portalElement != null)
            {
                return CreateScriptForPath(GetScript(portalElement, breadcrumb));
            }
            else
            {
                Logger.Debug("Unable to find matching menu entry for ");
                return null;
            }
        }

        public static IHtmlContent AutoResolveActiveMenuPath(this IHtmlHelper html)
        {
            Logger.Debug("Auto resolve active menu path for current request, prefer usage of ActiveMenuPath when possible.");

            var menuService = GetMenuService(html);
            // Route values are cast directly to string, so a route without an area yields null for
            // area, and that null is passed on to GetByRoute.
            string action = (string)html.ViewContext.RouteData.Values["action"];
            string controller = (string)html.ViewContext.RouteData.Values["controller"];
            string area = (string)html.ViewContext.RouteData.Values["area"];

            IMenuItem active = menuService.GetByRoute(area, controller, action);

            if (active == null)
            {
                Logger.Debug("Unable to resolve menu entry for area/controller/action" + area + "/" + controller + "/" + action + ". Please specify exact menu path instead of using dynamic resolution");
                return null;
            }
            else
            {
                IMenuItem activeLevel1, activeParent;
                GetHierarchy(active, out activeLevel1, out activeParent);
                return CreateScriptForPath(GetScript(activeLevel1, activeParent, active));
            }

        }

        private static IMenuService GetMenuService(IHtmlHelper html)
        {
            return html.ViewContext.HttpContext.RequestServices.GetRequiredService<IMenuService>();
        }

        /// <summary>
        /// Maps an entry onto at most three levels. For a top-level entry A, the result is level1 A
        /// and level2 null, so the script gets level3 A, level2 -1, level1 A. For an entry B under
        /// root R, the result is level1 R and level2 B, giving level3 B, level2 B, level1 R. For C
        /// under B under R, the result is level1 R, level2 B, level3 C. Deeper entries use their
        /// grandparent as level1, not the true root.
        /// </summary>
        private static void GetHierarchy(IMenuItem active, out IMenuItem activeLevel1, out IMenuItem activeParent)
        {
            activeParent = active.Parent;

            if (activeParent == null)
            {
                activeLevel1 = active;
            }
            else if (activeParent.Parent == null)
            {
                activeLevel1 = activeParent;
                // At depth two the active entry is reported as level2 as well as level3, as traced
                // above.
                activeParent = active;
            }
            else
            {
                activeLevel1 = activeParent.Parent;
            }
        }

        /// <summary>
        /// The script text is added with AppendHtml, so it is written without HTML encoding. The
        /// HtmlEncoder only applies to the type attribute.
        /// </summary>
        private static IHtmlContent CreateScriptForPath(string scriptBlock)
        {
            TagBuilder tag = new TagBuilder("script");
            tag.Attributes["type"] = "text/javascript";
            tag.InnerHtml.AppendHtml(scriptBlock);

            using (var sw = new StringWriter())
            {
                tag.WriteTo(sw, HtmlEncoder.Default);
                var htmlContent = sw.ToString();
                return new HtmlString(htmlContent);
            }
        }

        /// <summary>
        /// A missing level becomes -1. For example, the ids 1, 5 and 12 produce "var
        /// currentMenuPath = { level3: 12, level2: 5, level1:1 };".
        /// </summary>
        private static string GetScript(IMenuItem level1, IMenuItem level2, IMenuItem level3)
        {
            return "var currentMenuPath = {"
                + " level3: " + (level3?.Id ?? -1)
                + ", level2: " + (level2?.Id ?? -1)
                + ", level1:" + (level1?.Id  ?? -1) + " };";
        }

        /// <summary>
        /// The breadcrumb is JavaScript-encoded before it goes inside single quotes, so quotes or
        /// markup in it cannot end the string literal. A null breadcrumb becomes ''.
        /// </summary>
        private static string GetScript(IMenuItem root, string breadcrumb)
        {
            return "var currentMenuPath = {"
                + " breadcrumb: '" + JavaScriptEncoder.Default.Encode(breadcrumb ?? string.Empty) + "'"
                + ", level1:" + root.Id + " };";
        }
    }
}
