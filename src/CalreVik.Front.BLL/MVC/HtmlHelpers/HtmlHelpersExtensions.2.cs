/*
 * Provides Razor extension methods for translated labels. Each call takes a TranslationHtmlHelper
 * from the current request's service provider, binds it to the calling view's context, and hands
 * the group and item keys to it. Translation returns the label as HTML content, while
 * TranslationString returns the plain label string.
 */
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.DependencyInjection;

namespace CalreVik.Front.BLL.MVC.HtmlHelpers
{
    public static class HtmlHelpersExtensions
    {
        public static IHtmlContent Translation(this IHtmlHelper helper, string groupKey, string itemKey)
        {
            var htmlHelper = helper.ViewContext.HttpContext.RequestServices.GetRequiredService<TranslationHtmlHelper>();
            // The helper is resolved as a bare service, so it is bound to this view's ViewContext
            // before use, following the usual HtmlHelper contract.
            htmlHelper.Contextualize(helper.ViewContext);
            return htmlHelper.GetTranslation(groupKey, itemKey);
        }

        public static string TranslationString(this IHtmlHelper helper, string groupKey, string itemKey)
        {
            var htmlHelper = helper.ViewContext.HttpContext.RequestServices.GetRequiredService<TranslationHtmlHelper>();
            htmlHelper.Contextualize(helper.ViewContext);
            return htmlHelper.GetTranslationString(groupKey, itemKey);
        }
    }
}
