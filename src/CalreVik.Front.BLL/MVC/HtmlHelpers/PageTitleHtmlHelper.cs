using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.DependencyInjection;
using CalreVik.Front.BLL.MVC.HtmlHelpers;

namespace CalreVik.Front.BLL.MVC.HtmlHelpers
{
    public static class PageTitleHtmlHelper
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        #region Public Methods

        /// <summary>
        /// Return concatenation of Menu title prefix and page {itemKey} passed in parameter
        /// </summary>
        /// <param name="helper">HTML helper instance</param>
        /// <param name="itemKey">Translation item key</param>
        /// <returns>Return the page title concatenated with the menu title prefix</returns>
        public static string PageTitle(this IHtmlHelper helper, string itemKey, params object[] arguments)
        {
            IUITranslationProvider uiTranslationProvider = helper.ViewContext.HttpContext.RequestServices.GetRequiredService<IUITranslationProvider>();

            var menuTitlePrefix = uiTranslationProvider.GetLabel("UI.PagesTitles", "pageTitlePrefix");
            // Without arguments the plain label lookup is used instead of the formatting one.
            var pageTitle = arguments == null || arguments.Length == 0   
                                ? uiTranslationProvider.GetLabel("UI.PagesTitles", itemKey) : uiTranslationProvider.GetLabelFormat("UI.PagesTitles", itemKey, arguments);
            
            // Prefix and title are joined with no separator, so any spacing must be part of the
            // pageTitlePrefix label. For example, "Portal - " plus "Tasks" gives "Portal - Tasks".
            return $"{menuTitlePrefix}{pageTitle}";
        }

        #endregion
    }
}
