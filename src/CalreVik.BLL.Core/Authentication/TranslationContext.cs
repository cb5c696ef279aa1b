/*
 * Picks the language and domain used for translation. When the navigation context is available,
 * its active language is used. Otherwise the default application language is used, fetched from
 * the language service once and then kept on this instance.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.Extensions;

namespace CalreVik.BLL.Core.Authentication
{
    internal class TranslationContext : ITranslationContext
    {
        private readonly ILanguageService _languageService;
        private readonly INavigationContextManager _navigationContextManager;
        private Language _defaultApplicationLanguage;

        public TranslationContext(ILanguageService languageService, INavigationContextManager navigationContextManager)
        {
            _languageService = languageService;
            _navigationContextManager = navigationContextManager;
        }

        public ILanguage GetTranslationLanguage()
        {
            // When the context is available but has no active language, this also falls back to
            // the default language.
            if (_navigationContextManager.IsAvailable)
                return _navigationContextManager?.ActiveLanguage ?? GetDefaultApplicationLanguage();
            return GetDefaultApplicationLanguage();
        }

        public long GetTranslationLanguageId()
        {
            if (_navigationContextManager.IsAvailable)
                return _navigationContextManager?.ActiveLanguageId ?? GetDefaultApplicationLanguageId();
            return GetDefaultApplicationLanguageId();
        }

        public Language GetDefaultApplicationLanguage()
        {
            // Only a non-null result stays cached. If the service returns null, it is asked again
            // on the next call.
            if (_defaultApplicationLanguage == null)
                _defaultApplicationLanguage = _languageService.GetDefaultLanguage();
            return _defaultApplicationLanguage;
        }

        public long GetDefaultApplicationLanguageId()
        {
            return GetDefaultApplicationLanguage().Id.GetValueOrThrow("Default language id can't be null");
        }

        public IDomain GetTranslationDomain()
        {
            // Unlike the language methods, this ignores IsAvailable and has no fallback, so it can
            // return null.
            return _navigationContextManager?.ActiveDomain;
        }
    }
}
