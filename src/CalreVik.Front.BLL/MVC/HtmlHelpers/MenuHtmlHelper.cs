/*
 * Turns the active menu position of a page into a small inline script that declares a
 * currentMenuPath object of menu item ids. Three public entry points find the active item in
 * different ways: by internal name, by the current area/controller/action route values, or by
 * taking the "Portal" item plus a breadcrumb text. Each resolves IMenuService from the request's
 * services, reduces the item to level ids with GetHierarchy where needed, formats the script with
 * a GetScript overload and wraps it in a script tag. When nothing is found they log at debug level
 * and return null, so the view renders nothing.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Services.Abstractions;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.DependencyInjection;
using System.IO;
using System.Text.Encodings.Web;

namespace CalreVik.Front.BLL.MVC.HtmlHelpers
{
    public static class MenuHtmlHelper
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Resolve menu path for a menu level item. Menu service is called to resolve path information.
        /// </summary>
        /// <param name="html"></param>
        /// <param name="activeLevel">internalName of the active menu item</param>
        /// <returns></returns>
        public static IHtmlContent ResolveMenuPathForItem(this IHtmlHelper html, string activeLevel)
        {
            // Only the exact empty string short-circuits here; a null name is passed on to the
            // menu service.
            if (activeLevel == string.Empty)
            {
                return null;
            }

            var menuService = GetMenuService(html);
            var actual = menuService.GetByInternalName(activeLevel);

            if (actual != null)
            {
                // level1 and level2 come from walking up at most two parents; see GetHierarchy for
                // the three cases.
                GetHierarchy(actual, out IMenuItem level1, out IMenuItem level2);

                return CreateScriptForPath(GetScript(level1, level2, actual));
            }
            else
            {
                Logger.Debug($"Unable to find matching menu entry for {activeLevel}");

                return null;
            }
        }

        /// <summary>
        /// Resolve menu path for a breadcrumb (Only 1rst level item). Menu service is called to resolve path information.
        /// </summary>
        /// <param name="html"></param>
        public static IHtmlContent ResolveMenuPathForBreadcrumb(this IHtmlHelper html, string breadcrumb)
        {
            var menuService = GetMenuService(html);
            // The breadcrumb form always hangs off the item named "Portal", whose id becomes
            // level1.
            var root = menuService.GetByInternalName("Portal");

            if (root != null)
            {
                return CreateScriptForPath(GetScript(root, breadcrumb));
            }
            else
            {
                Logger.Debug($"Unable to find matching menu entry for ");

                return null;
            }
        }

        /// <summary>
        /// Resolve active menu path from area/controller/action information. Not the best way, but may allow us a failback if no explicit menu path are set in view.
        /// </summary>
        /// <param name="html"></param>
        public static IHtmlContent AutoResolveActiveMenuPath(this IHtmlHelper html)
        {
            Logger.Debug("Auto resolve active menu path for current request, prefer usage of ActiveMenuPath when possible.");

            var menuService = GetMenuService(html);

            // Route values missing from the dictionary come back as null, so pages outside an area
            // pass a null area to GetByRoute.
            string action = (string)html.ViewContext.RouteData.Values["action"];
            string controller = (string)html.ViewContext.RouteData.Values["controller"];
            string area = (string)html.ViewContext.RouteData.Values["area"];

            var actual = menuService.GetByRoute(area, controller, action);

            if (actual != null)
            {
                GetHierarchy(actual, out IMenuItem level1, out IMenuItem level2);

                return CreateScriptForPath(GetScript(level1, level2, actual));
            }
            else
            {
                Logger.Debug($"Unable to resolve menu entry for area/controller/action{area}/{controller}/{action}. Please specify exact menu path instead of using dynamic resolution");
                return null;
            }
        }

        private static IMenuService GetMenuService(IHtmlHelper html)
        {
            return html.ViewContext.HttpContext.RequestServices.GetRequiredService<IMenuService>();
        }

        /// <summary>
        /// Maps the active item onto a three-level path. With no parent, the item is its own level1
        /// and level2 is null. With a parent that is the root, the parent becomes level1 and the
        /// item itself level2. Otherwise the grandparent is level1 and the parent level2, however
        /// deep the tree goes. Example: item 7 under 3 under root 1 gives level1 1, level2 3,
        /// level3 7.
        /// </summary>
        private static void GetHierarchy(IMenuItem active, out IMenuItem activeLevel1, out IMenuItem activeParent)
        {
            activeParent = active.Parent;

            if (activeParent == null)
            {
                activeLevel1 = active;
                return;
            }

            // Detect default menu item if activeParent is the root

            if (activeParent.Parent == null)
            {
                activeLevel1 = activeParent; activeParent = active;
            }
            else
            {
                activeLevel1 = activeParent.Parent;
            }
        }

        private static IHtmlContent CreateScriptForPath(string scriptBlock)
        {
            TagBuilder scriptEntry = new TagBuilder("script");
            scriptEntry.Attributes["type"] = "text/javascript";
            // AppendHtml inserts the script text unencoded, so any free text inside it has to be
            // encoded by the GetScript overloads beforehand.
            scriptEntry.InnerHtml.AppendHtml(scriptBlock);

            string outHtml;

            using (var htmlWriter = new StringWriter())
            {
                scriptEntry.WriteTo(htmlWriter, HtmlEncoder.Default);
                outHtml = htmlWriter.ToString();
            }

            // Wrapping the rendered markup in HtmlString stops Razor from encoding it a second
            // time.
            return new HtmlString(outHtml);
        }

        private static string GetScript(IMenuItem level1, IMenuItem level2, IMenuItem level3)
        {
            // A missing item or id is written as -1. For ids 7, 3 and 1 this yields var
            // currentMenuPath = { level3: 7, level2: 3, level1:1 };.
            return $"var currentMenuPath = {{ level3: { level3?.Id ?? -1 }, level2: { level2?.Id ?? - 1 }, level1:{ level1?.Id ?? - 1 } }};";
        }

        private static string GetScript(IMenuItem root, string breadcrumb)
        {
            // The breadcrumb is JavaScript-encoded and placed in single quotes; a null breadcrumb
            // becomes an empty string.
            return $"var currentMenuPath = {{ breadcrumb: '{JavaScriptEncoder.Default.Encode(breadcrumb ?? string.Empty)}', level1:{ root.Id} }};";
        }
    }
}
