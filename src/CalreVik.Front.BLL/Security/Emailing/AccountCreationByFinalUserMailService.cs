/*
 * Builds an account-creation mail from the "AccountCreationByEndUserEmail" template and sends it
 * to the user who registered. CreateEmail puts the site root URL, names, login, clear password and
 * current logo into that template's placeholders. It saves the user and the resulting body on the
 * instance. SendEmail then mails that saved body to that user's address. Calls must come in that
 * order, and a second CreateEmail replaces the state of the first.
 */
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
    public class AccountCreationByFinalUserMailService : IAccountCreationByFinalUserMailService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IMailBuildingService _mailBuildingService;
        private readonly IWebsiteUrlProvider _websiteUrlHelper;
        private readonly IMailTemplateService _mailTemplateService;
        private readonly INavigationContextManager _navigationContextManager;
        private readonly ILogoPictureService _logoPictureService;
        private readonly ILanguageService _languageService;
        /// <summary>
        /// Assigned only in CreateEmail; SendEmail dereferences it, so it needs CreateEmail to have
        /// run first.
        /// </summary>
        private IUserInfos _user;
        private string _body;

        public AccountCreationByFinalUserMailService(IMailBuildingService mailBuildingService,
            IWebsiteUrlProvider websiteUrlHelper,
            IMailTemplateService mailTemplateService,
            INavigationContextManager navigationContextManager,
            ILogoPictureService logoPictureService,
            ILanguageService languageService)
        {
            _mailBuildingService = mailBuildingService;
            _websiteUrlHelper = websiteUrlHelper;
            _mailTemplateService = mailTemplateService;
            _navigationContextManager = navigationContextManager;
            _logoPictureService = logoPictureService;
            _languageService = languageService;
        }

        /// <summary>
        /// The body is returned to the caller and kept in _body so SendEmail can send the same
        /// text.
        /// </summary>
        public string CreateEmail(IUserRegistrationInfos user)
        {
            _user = user;

            var mailTemplate = _mailTemplateService.GetByKey("AccountCreationByEndUserEmail");
            string websiteRootUrl = _websiteUrlHelper.ResolveWebsiteUrl();
            var actualLogo = _logoPictureService.GetActualLogo();

            // The six tokens are distinct keys; any repeated key would make this initializer throw
            // ArgumentException.
            var replacements = new Dictionary<string, string> { { "{{websiteRootUrl}}", websiteRootUrl }, { "{{firstName}}", _user.FirstName }, { "{{lastName}}", _user.LastName }, { "{{login}}", user.Login }, { "{{password}}", user.ClearPassword }, { "{{Logo}}", actualLogo } };

            return _body = _mailBuildingService.CreateEmailBody(mailTemplate, replacements);
        }

        public bool SendEmail()
        {
            // One recipient with no display name; the result is whatever the mail building service
            // reports.
            return (_mailBuildingService.SendEmail(new List<MailboxAddress> { new MailboxAddress(null, _user.Email) }, _body));
        }
    }
}
