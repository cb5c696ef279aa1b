/*
 * Builds the substitutions for the forgot-password mail. The specific object is the reset token,
 * which is turned into the password-change URL, and four placeholders are filled with labels from
 * the shared account mail translation group.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Contracts;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.Security.Emailing
{
	/// <summary>
	/// Service de gestion des mails de changement de mot de passe
	/// </summary>
	public class UserForgotPasswordMailService : MailServiceBase
	{
		public UserForgotPasswordMailService(
			IWebsiteUrlProvider websiteUrlHelper,
			IApplicationSettingService applicationSettingService,
			IMailTemplateService mailTemplateService,
			IUITranslationProvider uiTranslationProvider)
			:base(mailTemplateService,applicationSettingService,uiTranslationProvider, websiteUrlHelper)
		{
			
		}

		/// <summary>
		/// templateKey is ignored, so every template sent through this service receives the same
		/// five entries.
		/// </summary>
		protected override Dictionary<string, string> BuildSpecificSubstitutionsDictionary<T>(T specificObject, string templateKey)
		{
			// The token arrives as the generic specific object; anything that is not a string
			// becomes null through the as cast and reaches GetInitPasswordChangeUrl as null.
			var tokenvalue = specificObject as string;
			var initPasswordChangeUrl = _websiteUrlProvider.GetInitPasswordChangeUrl(tokenvalue);

			return new Dictionary<string, string> { 
				{"{{initPasswordAction}}", initPasswordChangeUrl },
				{"{{Button}}",_uiTranslationProvider.GetLabel("GenericAccountCreateOrForgetPasswordMailLabels","ButtonLabel")},
				{"{{AccountForgetPasswordLabel1}}",_uiTranslationProvider.GetLabel("GenericAccountCreateOrForgetPasswordMailLabels","AccountForgetPasswordLabel1")},
				{"{{AccountForgetPasswordLabel2}}",_uiTranslationProvider.GetLabel("GenericAccountCreateOrForgetPasswordMailLabels","AccountForgetPasswordLabel2")},
				{"{{WarningOrigineDemandeLabel}}",_uiTranslationProvider.GetLabel("GenericAccountCreateOrForgetPasswordMailLabels","WarningOrigineDemandeLabel")}


			};


		} 
	}


}
