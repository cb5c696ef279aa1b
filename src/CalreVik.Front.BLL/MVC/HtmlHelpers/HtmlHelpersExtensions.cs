using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.DependencyInjection;

namespace CalreVik.Front.BLL.MVC.HtmlHelpers
{
    public static class HtmlHelpersExtensions
    {
        /// <summary>
        /// Return a translation in a html content
        /// </summary>
        /// <param name="helper">HTML helper instance</param>
        /// <param name="groupKey">Translation group key</param>
        /// <param name="itemKey">Translation item key</param>
        /// <returns>Return the translation</returns>
        public static IHtmlContent Translation(this IHtmlHelper helper, string groupKey, string itemKey)
        {
            // A fresh helper is resolved from the request services on each call.
            var translationHtmlHelper = helper.ViewContext.HttpContext.RequestServices.GetRequiredService<TranslationHtmlHelper>();

            // Must run before the lookup so the helper is bound to the current view.
            translationHtmlHelper.Contextualize(helper.ViewContext);

            return translationHtmlHelper.GetTranslation(groupKey, itemKey);
        }

        /// <summary>
        /// Return a translation in a string format
        /// </summary>
        /// <param name="helper">HTML helper instance</param>
        /// <param name="groupKey">Translation group key</param>
        /// <param name="itemKey">Translation item key</param>
        /// <returns>Return the translation</returns>
        public static string TranslationString(this IHtmlHelper helper, string groupKey, string itemKey)
        {
            // Same resolution as Translation, but returns the raw label instead of HTML content.
            var translationHtmlHelper = helper.ViewContext.HttpContext.RequestServices.GetRequiredService<TranslationHtmlHelper>();

            translationHtmlHelper.Contextualize(helper.ViewContext);

            return translationHtmlHelper.GetTranslationString(groupKey, itemKey);
        }
    }
}
