/*
 * Builds the language picker from the visible languages, converting each one into a view model. It
 * marks a language as active when its Id matches the navigation context's active language, then
 * renders the default view.
 */
using Microsoft.AspNetCore.Mvc;

using CalreVik.Front.UI.Models.Menu;

using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Front.BLL.MVC.Components;

namespace CalreVik.Front.UI.Components
{
    [ViewComponent]
    public class LanguageSelectComponent : CalreVikViewComponentBase
    {
        private readonly ILanguageService _languageService;

        public LanguageSelectComponent(ILanguageService languageService)
        {
            _languageService = languageService;
        }

        public IViewComponentResult Invoke()
        {
            var languageSelectComponentModel = new LanguageSelectModel();

            var languages = _languageService.GetAllVisible();
            var languageViewList = new System.Collections.Generic.List<LanguageViewModel>();
            foreach (var language in languages)
            {
                LanguageViewModel languageView = new LanguageViewModel();
                languageView.Load(language);
                // Only the language whose Id equals the active language's Id is flagged. If none
                // match, no language is flagged. A null ActiveLanguage throws here.
                languageView.IsActive = NavigationContextManager.ActiveLanguage.Id == languageView.Id;
                languageViewList.Add(languageView);
            }
            languageSelectComponentModel.SupportedLanguages = languageViewList;
            return View(languageSelectComponentModel);
        }
    }
}
