/*
 * Feeds the profile menu in the top bar. Load builds one language entry per visible language,
 * marking as active the one whose id matches the navigation context's active language, and reads
 * from session whether the user signed in through external authentication. The display flags are
 * then computed from this data, except the API token flag, which the caller sets.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.Session;
using CalreVik.Front.UI.Areas.Common.Models.ProfileUserMenu;
using CalreVik.Front.UI.Models.Menu;
using CalreVik.Front.UI.Models.Shared;
using Microsoft.AspNetCore.Http;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Models.TopBar
{
	public class ProfileUserMenuViewModel
	{
        public BrowserExtensionViewModel? BrowserExtensionModel { get; set; }
		public LoggedUserActionsViewModel UserActionsModel { get; set; }
		public List<LanguageViewModel>? SupportedLanguages { get; set; }

        public bool IsExternalAuthentication { get; internal set; }

        public bool DisplayingLanguageMenu
		{
			get
			{
				// The language menu appears only when there are at least two languages to choose
				// between.
				return SupportedLanguages != null && SupportedLanguages.Count > 1;
			}
		}
		public bool DisplayingBrowserExtensionMenu
        {
			get
            {
                // Shown only when a browser extension model was supplied and it allows usage.
                return BrowserExtensionModel != null && BrowserExtensionModel.AllowUsage;
            }
		}
		public bool DisplayingUserApiTokenMenu { get; set; }

        public ProfileUserMenuViewModel()
		{
			// Load appends to this list without clearing it first.
			SupportedLanguages = new List<LanguageViewModel>();
		}

		public void Load(INavigationContextManager navigationContext,
			IHttpContextAccessor httpContextAccessor, List<Language> allLanguageVisible)
        {
			foreach (Language language in allLanguageVisible)
			{
				LanguageViewModel languageViewModel = new LanguageViewModel();
				languageViewModel.Load(language);
                languageViewModel.IsActive = navigationContext.ActiveLanguage.Id == languageViewModel.Id;
				SupportedLanguages.Add(languageViewModel);
			}
      

            // Without the session key the flag keeps its default of false; the stored value is
            // read as object and cast, so it must be a boolean.
            if (httpContextAccessor.KeyExistsInSession(SessionKeys.IsExternalAuthentication))
            {
                IsExternalAuthentication = (bool)httpContextAccessor.GetElementInSession<object>(SessionKeys.IsExternalAuthentication);
            }

        }
	}
}
