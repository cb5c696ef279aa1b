/*
 * Builds a page title for Razor views from labels in the UI.PagesTitles translation group.
 */
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.Routing.Constraints;
using Microsoft.Extensions.DependencyInjection;
using NLog;

namespace CalreVik.Front.BLL.MVC.HtmlHelpers
{
    public static class PageTitleHtmlHelper
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Every title starts with the translated pageTitlePrefix; arguments, when given, fill
        /// placeholders in the label.
        /// </summary>
        public static string PageTitle(this IHtmlHelper helper, string itemKey, params object[] arguments)
        {
            // The translation provider is fetched from the request's service container on each
            // call; GetRequiredService throws if it is not registered.
            var _translationProvider = helper.ViewContext.HttpContext.RequestServices.GetRequiredService<IUITranslationProvider>();
            // The prefix is joined to the label with no separator, so any spacing must be part of
            // the prefix label itself.
            var PageTitlePrefix = _translationProvider.GetLabel("UI.PagesTitles", "pageTitlePrefix");

            // Null and an empty array both take the plain label path, so a call without extra
            // arguments never goes through formatting.
            if (arguments == null || arguments.Length == 0)
            {
                return PageTitlePrefix + _translationProvider.GetLabel("UI.PagesTitles", itemKey);
            }
            else
            {
                return PageTitlePrefix + _translationProvider.GetLabelFormat("UI.PagesTitles", itemKey, arguments);
            }
        }
    }
}
