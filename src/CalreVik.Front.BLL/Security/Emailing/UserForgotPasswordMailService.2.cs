/*
 * Prepares and sends the password reset email. CreateEmail fills the
 * UserAccount_ForgotResetPassword template and remembers the user. SendEmail addresses the message
 * to that user, so it must be called after CreateEmail on the same instance, which holds per-user
 * state between the two calls.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Mail;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Front.BLL.Pictures.LogoPicture;
using CalreVik.Front.BLL.Security.Emailing.Abstractions;
using MimeKit;
using NLog;

namespace CalreVik.Front.BLL.Security.Emailing
    {
    public class UserForgotPasswordMailService : IUserForgotPasswordMailService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IWebsiteUrlProvider _websiteUrlHelper;
        private readonly IMailBuildingService _mailBuildingService;
        private readonly IMailTemplateService _mailTemplateService;
        private readonly INavigationContextManager _navigationContextManager;
        /// <summary>
        /// Set by CreateEmail and read by SendEmail; it is null until CreateEmail has run, and in
        /// that case SendEmail throws when it reads Email.
        /// </summary>
        private IUserInfos _user;
        private readonly ILogoPictureService _logoPictureService;
        private readonly ILanguageService _languageService;

        public UserForgotPasswordMailService(IWebsiteUrlProvider websiteUrlHelper,
            IMailBuildingService mailBuildingService,
            IMailTemplateService mailTemplateService,
            INavigationContextManager navigationContextManager,
            ILogoPictureService logoPictureService,
            ILanguageService languageService)
        {
            _websiteUrlHelper = websiteUrlHelper;
            _mailBuildingService = mailBuildingService;
            _mailTemplateService = mailTemplateService;
            _navigationContextManager = navigationContextManager;
            _logoPictureService = logoPictureService;
            _languageService = languageService;
        }
        
        public string CreateEmail(IUserInfos user, string token)
        {
            _user = user;

            var mailTemplate = _mailTemplateService.GetByKey("UserAccount_ForgotResetPassword");
            // The token is turned into the relative link that fills the initPasswordAction
            // placeholder.
            var relativeLink = _websiteUrlHelper.GetInitPasswordChangeUrl(token);
            var websiteRootUrl = _websiteUrlHelper.ResolveWebsiteUrl();
            var actualLogo = _logoPictureService.GetActualLogo();
            // The keys include the double braces, so the template must contain each placeholder
            // exactly as written, such as {{firstName}}.
            var replacements = new Dictionary<string, string> { { "{{websiteRootUrl}}", websiteRootUrl } ,{ "{{initPasswordAction}}", relativeLink }, {"{{firstName}}", _user.FirstName }, {"{{lastName}}", _user.LastName }, { "{{Logo}}", actualLogo } };

            return _mailBuildingService.CreateEmailBody(mailTemplate, replacements);
        }

        public bool SendEmail()
        {
            // Sends to one recipient with a null display name, and returns the mail service's
            // result as is.
            return (_mailBuildingService.SendEmail(new List<MailboxAddress> { new MailboxAddress(null, _user.Email) }));
        }
    }
}
