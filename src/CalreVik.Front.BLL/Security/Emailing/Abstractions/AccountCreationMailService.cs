/*
 * Builds the substitution values for account-creation mails. GetTemplateKey picks one of two
 * template keys depending on who manages the account. BuildSpecificSubstitutionsDictionary,
 * overriding the MailServiceBase hook, maps each {{placeholder}} of that template to the user's
 * login, clear password and translated labels. The key passed back as templateKey must be one of
 * the two strings GetTemplateKey returns, because the extra labels are chosen by comparing against
 * those same strings.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Contracts;
using CalreVik.Front.BLL.Security.UserManagement;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.Security.Emailing.Abstractions
{
	/// <summary>
	/// Service d'envoi de mail pour la partie backoffice (MVC)
	/// </summary>
	public class AccountCreationMailService : MailServiceBase
	{
		public AccountCreationMailService(
			IMailTemplateService mailTemplateService,
			IApplicationSettingService applicationSettingService,
			IUITranslationProvider uiTranslationProvider,
			IWebsiteUrlProvider websiteUrlHelper)
			: base(mailTemplateService, applicationSettingService, uiTranslationProvider, websiteUrlHelper)
		{
			
		}

		/// <summary>
		/// Any enum value other than the two handled yields null, so callers must cope with having
		/// no template key.
		/// </summary>
		public string GetTemplateKey(AccountManagedByEnum accountManagedBy)
		{
			switch (accountManagedBy)
			{
				case AccountManagedByEnum.ByFinalUser:
					return "AccountCreationByEndUserEmail";
				case AccountManagedByEnum.ByAnotherUser:
					return "AccountCreationByAdminEmail";
				default:
					return null;
			}
		}

		protected override Dictionary<string, string> BuildSpecificSubstitutionsDictionary<T>(T specificObject, string templateKey)
		{
			// The as cast yields null for an object that is not IUserRegistrationInfos, and the
			// dictionary initializer below then throws NullReferenceException on
			// registrationInfo.Login.
			IUserRegistrationInfos registrationInfo = specificObject as IUserRegistrationInfos;

			var parameters = new Dictionary<string, string> {
				{	"{{login}}", registrationInfo.Login },
				{	"{{password}}",registrationInfo.ClearPassword},
				{   "{{LoginLabel}}",_uiTranslationProvider.GetLabel("GenericAccountCreateOrForgetPasswordMailLabels","LoginLabel")},
				{   "{{PasswordLabel}}",_uiTranslationProvider.GetLabel("GenericAccountCreateOrForgetPasswordMailLabels","PasswordLabel")},
				{   "{{ButtonLabel}}",_uiTranslationProvider.GetLabel("GenericAccountCreateOrForgetPasswordMailLabels","buttonAccess")},
				{   "{{WarningOrigineDemandeLabel}}",_uiTranslationProvider.GetLabel("GenericAccountCreateOrForgetPasswordMailLabels","WarningOrigineDemandeLabel")},
			};

			// For example, "AccountCreationByAdminEmail" yields eight entries: the six shared ones
			// plus AccountCreateLabel1 and AccountCreateLabel2. Any key matching neither branch
			// keeps only the six shared entries.
			if (templateKey == "AccountCreationByAdminEmail")
			{
				parameters.Add("{{AccountCreateLabel1}}", _uiTranslationProvider.GetLabel("GenericAccountCreateOrForgetPasswordMailLabels", "AccountCreateLabel1"));
				parameters.Add("{{AccountCreateLabel2}}", _uiTranslationProvider.GetLabel("GenericAccountCreateOrForgetPasswordMailLabels", "AccountCreateLabel2"));
			}
			else if (templateKey == "AccountCreationByEndUserEmail")
			{
				parameters.Add("{{AccountCreateLabel3}}", _uiTranslationProvider.GetLabel("GenericAccountCreateOrForgetPasswordMailLabels", "AccountCreateLabel3"));
				parameters.Add("{{AccountCreateLabel4}}", _uiTranslationProvider.GetLabel("GenericAccountCreateOrForgetPasswordMailLabels", "AccountCreateLabel4"));

			}

			return parameters;
		}
	}
}
