/*
 * Builds and sends templated e-mails for a user. A subclass supplies its own placeholder values
 * through BuildSpecificSubstitutionsDictionary. CreateEmail then resolves the mail building
 * service from the container, adds common placeholders (site URL, logo, greeting, theme colors,
 * and the user's names when a user is given), loads the template by key and has the building
 * service fill it. SendEmail sends a finished body and relies on MailBuildingService, which only
 * Prepare sets and CreateEmail calls.
 */
using Autofac;
using CalreVik.BLL.Core.Entities.Email;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Mail;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Framework.DependencyInjection;
using MimeKit;
using NLog;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Abstractions
{
   public abstract class MailServiceBase
   {
      protected readonly IMailTemplateService _mailTemplateService;
      protected readonly IApplicationSettingService _applicationSettingService;
      protected readonly IUITranslationProvider _uiTranslationProvider;
      protected readonly IWebsiteUrlProvider _websiteUrlProvider;

      /// <summary>
      /// Set by Prepare rather than the constructor, so it stays null until Prepare runs.
      /// </summary>
      protected IMailBuildingService MailBuildingService;

      /// <summary>
      /// Returns the subclass's placeholder-to-value map. Its keys must not match the common keys
      /// added later, because Dictionary.Add throws on a duplicate key.
      /// </summary>
      protected abstract Dictionary<string, string> BuildSpecificSubstitutionsDictionary<T>(T specificObject, string templateKey = "");

      public MailServiceBase(IMailTemplateService mailTemplateService,
                              IApplicationSettingService applicationSettingService,
                              IUITranslationProvider uiTranslationProvider,
                              IWebsiteUrlProvider websiteUrlHelper)
      {
         _mailTemplateService = mailTemplateService;
         _applicationSettingService = applicationSettingService;
         _uiTranslationProvider = uiTranslationProvider;
         _websiteUrlProvider = websiteUrlHelper;
      }

      protected void Prepare()
      {
         MailBuildingService = DependencyLocator.Container.Resolve<IMailBuildingService>();
      }

      /// <summary>
      /// Adds the shared placeholders to the caller's dictionary; firstName and lastName are added
      /// only when user is not null.
      /// </summary>
      private void BuildSubstitutionsDictionnary(IUserInfos user, ref Dictionary<string, string> substitutions)
      {
         //Set base attributes
         string websiteRootUrl = _websiteUrlProvider.ResolveWebsiteUrl();
         string Logo = _applicationSettingService.GetSettingValue("UICustomization_ApplicationLogoPath");
         string greeting = _uiTranslationProvider.GetLabel("Generic.ImportMail", "GreetingLabel");
         string mainColor = _applicationSettingService.GetSettingValue("UICustomization_ThemeMainColor");
         string fontColor = _applicationSettingService.GetSettingValue("UICustomization_ThemeFontColor");

         substitutions.Add("{{websiteRootUrl}}", websiteRootUrl);
         substitutions.Add("{{Logo}}", Logo);
         substitutions.Add("{{GreetingLabel}}", greeting);

         if (user != null)
         {
            substitutions.Add("{{firstName}}", user.FirstName);
            substitutions.Add("{{lastName}}", user.LastName);
         }
         substitutions.Add("{{mainColor}}", mainColor);
         substitutions.Add("{{fontColor}}", fontColor);
      }

      /// <summary>
      /// When no template has the key, logs an error and returns an empty string instead of
      /// throwing.
      /// </summary>
      protected string GenerateBodyOfMail(IUserInfos user, string templateKey, Dictionary<string, string> substitutions)
      {
         BuildSubstitutionsDictionnary(user, ref substitutions);

         MailTemplate template = _mailTemplateService.GetByKey(templateKey, true);
         if (template == null)
         {
            Logger.Error("No template mail found with key " + templateKey);
            return string.Empty;
         }
         return MailBuildingService.CreateEmailBody(template, substitutions);
      }

      /// <summary>
      /// Sends to a single recipient built from the user's full name and e-mail, and returns the
      /// building service's success flag.
      /// </summary>
      public bool SendEmail(IUserInfos user, string body, AttachmentCollection attachments = null)
      {
         return MailBuildingService.SendEmail(new List<MailboxAddress> { new MailboxAddress(user.FullName, user.Email) }, body, attachments);
      }

      /// <summary>
      /// Overload for registration info: the same object is the source of both the specific
      /// placeholders and the common user placeholders.
      /// </summary>
      public string CreateEmail(IUserRegistrationInfos user, string templateKey)
      {
         var substitutions = BuildSpecificSubstitutionsDictionary(user, templateKey);
         return CreateEmailBody(user, templateKey, substitutions);
      }

      /// <summary>
      /// The specific placeholders come from specificObject, while user supplies only the common
      /// name placeholders.
      /// </summary>
      public string CreateEmail<T>(IUserInfos user, string templateKey, T specificObject)
      {
         var substitutions = BuildSpecificSubstitutionsDictionary(specificObject, templateKey);
         return CreateEmailBody(user, templateKey, substitutions);
      }

      private string CreateEmailBody(IUserInfos user, string templateKey, Dictionary<string, string> substitutions)
      {
         // Resolves the building service again for every e-mail, before the body is generated.
         Prepare();
         return GenerateBodyOfMail(user, templateKey, substitutions);
      }

      protected static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
   }
}
