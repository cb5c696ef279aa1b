/*
 * Runs the account pages of the web front end: form login, single sign-on through Azure AD, ADFS,
 * OpenID Connect or Windows authentication, sign-out, self-registration, forgotten-password
 * requests, token-based password setup and password reset. The GET LogIn action decides the path:
 * it relogs a user from an authentication cookie, or, when an external provider is active,
 * redirects to the matching LoginBy action. The LoginBy actions for claims-based providers run
 * only for authenticated requests and hand over to LoginByClaims, which maps the claims to a local
 * user, creating one if needed, and syncs directory groups. Form, cookie and claims logins all end
 * in LogUser, a language cookie, and a local return URL or RedirectUserOnDefaultStartPage.
 * Failures return to the LogIn view with a TempData message or a registered user notification.
 */
using Autofac.Core;
using Kendo.Mvc;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Entities.StartPages;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.StartPages;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Licence;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserGroupManagement;
using CalreVik.BLL.Services.UserSettings;
using CalreVik.Framework;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.Net.Tools;
using CalreVik.Front.BLL;
using CalreVik.Front.BLL.Authentication;
using CalreVik.Front.BLL.Authentication.ExternalAuthentications;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Password;
using CalreVik.Front.BLL.Pictures.HomePicture;
using CalreVik.Front.BLL.Security.ForgotPassword;
using CalreVik.Front.BLL.Security.UserManagement;
using CalreVik.Front.BLL.Session;
using CalreVik.Front.UI.Areas.Administration.Models.UserGroups;
using CalreVik.Front.UI.Models;
using CalreVik.Front.UI.Models.Account;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CalreVik.Front.UI.Controllers
{
    /// <summary>
    /// Holds the injected services in readonly fields for the life of the controller instance. The
    /// notification manager and the authentication cookie helper are not injected; they are
    /// resolved through GetService inside the actions that use them.
    /// </summary>
    public class AccountController : CalreVikControllerBase
    {
        /// <summary>
        /// One static NLog logger serves all instances. At Debug level it records every incoming
        /// claim type and value, as well as emails and group names.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly IUserAuthenticationService _userAuthenticationService;
        /// <summary>
        /// Despite its field name this is the user management service, whose SaveUser is called
        /// both by Register and by the automatic account creation in LoginByClaims.
        /// </summary>
        private readonly IUserManagementService _userRegistrationService;
        private readonly IUserPasswordResetService _userPasswordResetService;
        /// <summary>
        /// Performs the local sign-in (LogUser) and sign-out (SignOut) used by every login path
        /// except the Windows one.
        /// </summary>
        private readonly IAuthenticationManager _authenticationManager;
        private readonly IRequestForgotPasswordService _requestForgotPassword;
        private readonly IInitPasswordChangeService _initPasswordChangeService;
        /// <summary>
        /// Supplies the file path returned by GetRandomPicture.
        /// </summary>
        private readonly IHomePictureService _randomImageService;
        private readonly ILanguageService _languageService;
        private readonly ILanguageCookieHelper _languageCookieHelper;
        /// <summary>
        /// Reports which external providers are active, whether each needs group claims and which
        /// Windows domains are allowed, and signs in Windows users.
        /// </summary>
        private readonly ISsoAuthenticationManagementService _ssoAuthenticationManagementService;
        /// <summary>
        /// This field and the next two are used only by ManageADGroup to create directory groups
        /// and to add or remove user links to them.
        /// </summary>
        private readonly IUserGroupManagementService _userGroupManagementService;
        private readonly IUserInUserGroupService _userInUserGroupService;
        private readonly IUserGroupService _userGroupService;
        /// <summary>
        /// Consulted only before a claims login creates a new account.
        /// </summary>
        private readonly ILicenceManagementService _licenceManagementService;
        private readonly IStartPageService _startPageService;
        private readonly IUserSecurityService _userSecurityService;
        private readonly IUserSettingsServiceManagement _userSettingsServiceManagement;
        /// <summary>
        /// Gives access to the Windows identity name and to the session that stores the
        /// external-authentication flag.
        /// </summary>
        private readonly IHttpContextAccessor _httpContextAccessor;
        /// <summary>
        /// Supplies the claim type names, read under a section named after the active provider.
        /// </summary>
        private readonly IConfiguration _configuration;

        /// <summary>
        /// Every dependency arrives through the constructor. The arguments are stored without
        /// checks, so a missing service only shows up when an action first uses it.
        /// </summary>
        public AccountController(
            IUserAuthenticationService userAuthenticationService,
            IUserManagementService userRegistrationService,
            IUserPasswordResetService userPasswordResetService,
            IAuthenticationManager authenticationManager,
            IRequestForgotPasswordService requestForgotPassword,
            IInitPasswordChangeService initPasswordChangeService,
            IHomePictureService randomImageService,
            ILanguageService languageService,
            ILanguageCookieHelper languageCookieHelper,
            ISsoAuthenticationManagementService ssoAuthenticationManagementService,
            IUserGroupManagementService userGroupManagementService,
            IUserInUserGroupService userInUserGroupService,
            IUserGroupService userGroupService,
            ILicenceManagementService licenceManagementService,
            IStartPageService startPageService,
            IUserSecurityService userSecurityService,
            IUserSettingsServiceManagement userSettingsServiceManagement,
            IHttpContextAccessor httpContextAccessor,
            IConfiguration configuration)
        {
            _userAuthenticationService = userAuthenticationService;
            _userRegistrationService = userRegistrationService;
            _userPasswordResetService = userPasswordResetService;
            _authenticationManager = authenticationManager;
            _requestForgotPassword = requestForgotPassword;
            _initPasswordChangeService = initPasswordChangeService;
            _randomImageService = randomImageService;
            _languageService = languageService;
            _languageCookieHelper = languageCookieHelper;
            _ssoAuthenticationManagementService = ssoAuthenticationManagementService;
            _userGroupManagementService = userGroupManagementService;
            _userInUserGroupService = userInUserGroupService;
            _userGroupService = userGroupService;
            _licenceManagementService = licenceManagementService;
            _startPageService = startPageService;
            _userSecurityService = userSecurityService;
            _userSettingsServiceManagement = userSettingsServiceManagement;
            _httpContextAccessor = httpContextAccessor;
            _configuration = configuration;
        }

        /// <summary>
        /// Runs before each action of this controller. The login pages are reached before any user
        /// is known, so the default language is set here when the navigation context has none.
        /// </summary>
        public override void OnActionExecuting(ActionExecutingContext context)
        {
            INavigationContextManager navigationContextManager = this.NavigationContextManager;
            if (navigationContextManager.ActiveLanguage == null)
            {
                navigationContextManager.ActiveLanguage = _languageService.GetDefaultLanguage();
                // The cookie is written from the value just assigned, so the cookie and the
                // context hold the same language.
                _languageCookieHelper.SetLanguage(navigationContextManager.ActiveLanguage);
            }
        }

        /// <summary>
        /// Reached only by an authenticated request because of [Authorize]. LoginByClaims chooses
        /// its configuration section from the active providers, not from which of the three LoginBy
        /// actions was called.
        /// </summary>
        [Authorize]
        public IActionResult LoginByAzure(string returnUrl = null)
        {
            return LoginByClaims(returnUrl);
        }

        [Authorize]
        public IActionResult LoginByADFS(string returnUrl = null)
        {
            Logger.Info("after authorize Adfs");
            return LoginByClaims(returnUrl);
        }

        [Authorize]
        public IActionResult LoginByOpenId(string returnUrl = null)
        {
            Logger.Info("after authorize OpenId");
            return LoginByClaims(returnUrl);
        }

        /// <summary>
        /// Takes the Windows identity already present on the request, checks its domain against the
        /// configured list, then lets the SSO service sign the user in. Every failure ends at
        /// LogInFailAuto with a notification, so it never falls back into an automatic SSO
        /// redirect.
        /// </summary>
        [HttpGet]
        public IActionResult LoginByWindowsAuthentication(string returnUrl = null)
        {
            Logger.Info("after authorize Windows Authentication");
            // Resolved once here so that both the no-account branch and the catch block can
            // register a notification.
            var notificationManager = GetService<IUserNotificationManager>();
            try
            {
                Logger.Debug("Windows User : " + _httpContextAccessor.HttpContext.User.Identity.Name);
                var domainName = _httpContextAccessor.HttpContext.User.Identity.Name.Split(Convert.ToChar(@"\")).FirstOrDefault();
                Logger.Info("Windows domain : " + domainName);
                // DomainIsValid has already registered the notification that explains the refusal,
                // so this branch only redirects.
                if (!DomainIsValid(domainName))
                {
                    return RedirectToAction("LogInFailAuto", "Account", new { returnUrl });
                }
                // Unlike LoginByClaims, this path does not set the language cookie or the
                // external-authentication session flag.
                var userWindowsAuthentify = _ssoAuthenticationManagementService.LogWindowsUser();
                if (userWindowsAuthentify)
                {
                    if (returnUrl != null)
                    {
                        // LocalRedirect throws for a URL that is not local. Because that happens
                        // inside the try, the catch turns it into the error notification and the
                        // LogInFailAuto redirect.
                        return LocalRedirect(returnUrl);
                    }
                    else
                    {
                        return RedirectUserOnDefaultStartPage();
                    }
                }
                else
                {
                    // A domain that is allowed but has no matching account produces an "info"
                    // notification rather than an "error" one.
                    var userMessageNoUser = UITranslationProvider.GetLabel("UI.Administration.ExternalConnections", "windowsAccountNotExisting");
                    var notifNoUser = new UserNotification("info", userMessageNoUser);
                    notificationManager.RegisterNotification(notifNoUser);
                    return RedirectToAction("LogInFailAuto", "Account", new { returnUrl });
                }
            }
            catch (Exception e)
            {
                // Any exception in the Windows path, including a null identity name or a failing
                // service call, ends here.
                Logger.Error(e, "An error occured during window authentication");
                var userMessage = UITranslationProvider.GetLabel("UI.Administration.ExternalConnections", "windowsAuthenticationError");
                var notif = new UserNotification("error", userMessage);
                notificationManager.RegisterNotification(notif);
                return RedirectToAction("LogInFailAuto", "Account", new { returnUrl });
            }
        }

        /// <summary>
        /// Returns true only when the domain appears in the configured list. An empty list is a
        /// setup problem and refuses every domain with its own message. For example, with {
        /// "SALES", "HR" } configured, "SALES" passes, while "OPS" is refused and its name is
        /// inserted into the label's {0} slot.
        /// </summary>
        private bool DomainIsValid(string domainName)
        {
            var notificationManager = GetService<IUserNotificationManager>();
            var allDomainNamesSetUp = _ssoAuthenticationManagementService.GetWindowsDomains();
            // An empty list is checked before Contains so that the administrator gets the "not
            // parameterized" message instead of a domain refusal.
            if (!allDomainNamesSetUp.Any())
            {
                Logger.Warn("No domains have been set up. Please enter the Windows domain name(s) in the Windows Authentication part of the administration module.");
                var userMessageNoParameters = UITranslationProvider.GetLabel("UI.Administration.ExternalConnections", "notParameterizedDomain");
                var notifNoParameters = new UserNotification("error", userMessageNoParameters);
                notificationManager.RegisterNotification(notifNoParameters);
                return false;
            }
            if (allDomainNamesSetUp.Contains(domainName))
            {
                return true;
            }
            Logger.Warn("The " + domainName + " domain is not part of the Windows domains set up. Please contact an administrator.");
            var userMessageWindowsDomainNotAllowed = UITranslationProvider.GetLabel("UI.Administration.ExternalConnections", "windowsDomainUnauthorizedError");
            // The label is a format string, and the refused domain fills its first placeholder.
            userMessageWindowsDomainNotAllowed = string.Format(userMessageWindowsDomainNotAllowed, domainName);
            var notif = new UserNotification("error", userMessageWindowsDomainNotAllowed);
            notificationManager.RegisterNotification(notif);
            return false;
        }

        /// <summary>
        /// Maps the authenticated principal's claims to a local account. It reads the claim types
        /// from configuration, validates the email, enforces group claims when required, loads or
        /// creates the user, syncs directory groups, signs in locally and marks the session as
        /// external. Each refusal signs out locally and renders the LogIn view. Unexpected
        /// exceptions go to LogIn with the SSO redirect disabled.
        /// </summary>
        private IActionResult LoginByClaims(string returnUrl)
        {
            var model = new LoginViewModel();
            LoadingExternalAuthenticationAuthorization(model);
            // The provider section is chosen with OpenID first, then Azure AD, then ADFS by
            // default. For example, with Azure AD and OpenID both active, the email claim type is
            // read from "OpenIDConnect:ClaimTypeEmail".
            string setting = "ADFS";
            if (model.OpenIDAuthentificationEnabled)
            {
                setting = "OpenIDConnect";
            }
            else if (model.AzureAdAuthentificationEnabled)
            {
                setting = "AzureAD";
            }
            // GetValue returns null for a missing key. No claim has a null type, so a missing
            // email setting makes the lookup below find nothing.
            var claimTypesEmail = _configuration.GetValue<string>(setting + ":ClaimTypeEmail");
            var claimTypesGivenName = _configuration.GetValue<string>(setting + ":ClaimTypeGivenName");
            var claimTypesSurname = _configuration.GetValue<string>(setting + ":ClaimTypeSurname");
            var claimGroup = _configuration.GetValue<string>(setting + ":ClaimTypeGroup");
            try
            {
                foreach (var claim in base.User.Claims)
                {
                    Logger.Debug("Claims = '" + claim.Type + "' : '" + claim.Value + "'");
                }
                // The email claim must match the configured type exactly. If no claim matches,
                // FirstOrDefault gives null, the .Value access throws, and the catch sends the
                // user to the failed login page.
                string email = base.User.Claims.FirstOrDefault(c => c.Type == claimTypesEmail).Value;
                Logger.Debug("email :" + email);
                bool isValidEmail = EmailAddressTools.ValidEmailAddressByRegex(email);
                // The email format check applies only when Azure AD is active. Other providers
                // pass any value on to GetByEmail.
                if (model.AzureAdAuthentificationEnabled && !isValidEmail)
                {
                    TempData["UserLoginFailedMsg"] = string.Format(UITranslationProvider.GetLabel("UI.LoginPage", "ErrorLoginFailed"), "Information provenant de Azure AD erronée");
                    Logger.Debug("preferred_username not null and mail not valid");
                    // The local sign-in is ended before the login view is shown, so the refused
                    // identity is not kept.
                    _authenticationManager.SignOut();
                    return View("LogIn", LoadingExternalAuthenticationAuthorization(new LoginViewModel()));
                }
                // Stays empty when no group claim type is configured. ManageADGroup then does
                // nothing, and the group requirement below is never checked.
                List<string> groupCNs = new List<string>();
                if (!string.IsNullOrEmpty(claimGroup))
                {
                    // EndsWith rather than equality lets a short configured name such as "groups"
                    // match full URI claim types that end with it. Distinct drops repeated group
                    // values.
                    groupCNs = base.User.Claims.Where(c => c.Type.EndsWith(claimGroup)).Select(c => c.Value).Distinct().ToList();
                    Logger.Debug("groups :" + groupCNs.ToString());
                    // Groups are required when any active provider needs them, not only the
                    // provider chosen above. For example, with ADFS active without the requirement
                    // and Azure AD active with it, a login without group claims is refused.
                    if ((_ssoAuthenticationManagementService.AdfsAuthenticationIsActivate() && _ssoAuthenticationManagementService.AdfsAuthenticationNeedClaimGroup()) || (_ssoAuthenticationManagementService.OpenIdAuthenticationIsActivate() && _ssoAuthenticationManagementService.OpenIdAuthenticationNeedClaimGroup()) || (_ssoAuthenticationManagementService.AzureAdAuthenticationIsActivate() && _ssoAuthenticationManagementService.AzureAdAuthenticationNeedClaimGroup()))
                    {
                        if (!groupCNs.Any())
                        {
                            TempData["UserLoginFailedMsg"] = string.Format(UITranslationProvider.GetLabel("UI.LoginPage", "ErrorLoginFailed"), UITranslationProvider.GetLabel("UI.LoginPage", "adGroupNeed"));
                            _authenticationManager.SignOut();
                            return View("LogIn", LoadingExternalAuthenticationAuthorization(new LoginViewModel()));
                        }
                    }
                }
                // The result carries both the status and the user; the branches below depend on
                // the status.
                UserAuthenticationResult userToLogin = _userAuthenticationService.GetByEmail(email);
                // Deleted and disabled accounts are refused, and the status description is
                // inserted into the failure label.
                if (userToLogin.Result == AuthenticationResultEnum.AccountDeleted || userToLogin.Result == AuthenticationResultEnum.AccountDisabled)
                {
                    TempData["UserLoginFailedMsg"] = string.Format(UITranslationProvider.GetLabel("UI.LoginPage", "ErrorLoginFailed"), userToLogin.Result.GetDescription());
                    _authenticationManager.SignOut();
                    return View("LogIn", LoadingExternalAuthenticationAuthorization(new LoginViewModel()));
                }
                // From a lookup by email, WrongCredentials means no account has this email, so one
                // is created automatically.
                if (userToLogin.Result == AuthenticationResultEnum.WrongCredentials)
                {
                    // Automatic creation stops when the licence allows no more users.
                    if (!_licenceManagementService.IsUserCreationAvailable())
                    {
                        var userMessageNoLicence = UITranslationProvider.GetLabel("Generic.Notifications", "licenceMaxUsersReached");
                        TempData["UserLoginFailedMsg"] = userMessageNoLicence;
                        return View("LogIn", LoadingExternalAuthenticationAuthorization(new LoginViewModel()));
                    }
                    // Auto-created accounts are saved Enabled, by the system, with no welcome
                    // email. Login and email are both the claim email.
                    UserOperationParameters mgtParameters = new UserOperationParameters
                    {
                        AccountState = AccountStatesEnum.Enabled,
                        OperationDoneBy = AccountManagedByEnum.ByFinalUser,
                        SendWelcomeEmail = false,
                        ActingUser = NavigationContextManager.User
                    };
                    // Registration needs a password and its confirmation. The same random
                    // 10-character value fills both so the check passes. It is not shown or sent
                    // here, so the user keeps logging in through the provider.
                    string generatePassword = StringGenerationTools.GenerateRandomString(10);
                    // Given name and surname are optional: ?.Value leaves them null when the
                    // configured claims are absent.
                    RegisterViewModel registerModel = new RegisterViewModel
                    {
                        ClearPassword = generatePassword,
                        ConfirmPassword = generatePassword,
                        Email = email,
                        FirstName = base.HttpContext.User.Claims.FirstOrDefault(c => c.Type == claimTypesGivenName)?.Value,
                        LastName = base.HttpContext.User.Claims.FirstOrDefault(c => c.Type == claimTypesSurname)?.Value,
                        Login = email,
                        DefaultLanguageId = _languageService.GetDefaultLanguageId()
                    };
                    UserOperationResult createResult = _userRegistrationService.SaveUser(registerModel, mgtParameters);
                    // After a successful insert the user is read again by email, so userToLogin
                    // holds the stored account with its Id, which ManageADGroup needs.
                    if (createResult.Result == RegistrationResultEnum.InsertUserSuccess)
                    {
                        userToLogin = _userAuthenticationService.GetByEmail(email);
                        Logger.Trace("user created : " + email);
                    }
                    else
                    {
                        TempData["UserLoginFailedMsg"] = string.Format(UITranslationProvider.GetLabel("UI.LoginPage", "ErrorLoginFailed"), createResult.Result.GetDescription());
                        _authenticationManager.SignOut();
                        return View("LogIn", LoadingExternalAuthenticationAuthorization(new LoginViewModel()));
                    }
                }
                // Group sync runs for existing and newly created users alike, before the local
                // sign-in.
                ManageADGroup(groupCNs, userToLogin);
                Logger.Debug("Log User : " + userToLogin.User.Email);
                // No persistence flag is passed here, unlike the form and cookie logins.
                _authenticationManager.LogUser(userToLogin.User);
                // The user's menu then signs out of the provider too (SignOutExternalAuthentication).
                _httpContextAccessor.SetElementInSession(SessionKeys.IsExternalAuthentication, true);
                _languageCookieHelper.SetLanguage(userToLogin.User.DefaultLanguage);
                // Without a return URL, execution leaves the try block and reaches the start-page
                // redirect at the end.
                if (!string.IsNullOrEmpty(returnUrl))
                {
                    Logger.Debug("Redirect to " + returnUrl);
                    return LocalRedirect(returnUrl);
                }
                Logger.Debug("Login by check claims and redirect to start page");
            }
            catch (Exception ex2)
            {
                Logger.Error(ex2);
                // Any exception, including a missing email claim, goes through the GET LogIn logic
                // with logOut and failAuthentication set, so the user is not sent straight back to
                // the provider.
                return LogIn(returnUrl, "", logOut: true, failAuthentication: true);
            }
            return RedirectUserOnDefaultStartPage();
        }

        /// <summary>
        /// Aligns the user's links to directory-flagged groups with the group claims. It runs only
        /// when an active provider needs group claims and at least one claim was received. For
        /// example, a user linked to AD groups A and B and to local group L, with claims [B, C],
        /// gains a link to C and loses the one to A. L is kept because it is not flagged as a
        /// directory group.
        /// </summary>
        private void ManageADGroup(List<string> cnGroups, UserAuthenticationResult userToLogin)
        {
            // Collects the links to delete, despite the name.
            List<UserInUserGroup> listUsersToAsign = new List<UserInUserGroup>();
            if ((_ssoAuthenticationManagementService.AdfsAuthenticationIsActivate() && _ssoAuthenticationManagementService.AdfsAuthenticationNeedClaimGroup()) || (_ssoAuthenticationManagementService.OpenIdAuthenticationIsActivate() && _ssoAuthenticationManagementService.OpenIdAuthenticationNeedClaimGroup()) || (_ssoAuthenticationManagementService.AzureAdAuthenticationIsActivate() && _ssoAuthenticationManagementService.AzureAdAuthenticationNeedClaimGroup()))
            {
                if (cnGroups.Any())
                {
                    Logger.Debug("Link user with userGroup nb groups = " + cnGroups.Count().ToString());
                    foreach (string cng in cnGroups)
                    {
                        Logger.Debug("cnGroup : " + cng);
                        // The try is per group, so one failing group does not stop the others.
                        // Failures are logged only at Debug level.
                        try
                        {
                            // Each claim value becomes the group's internal name. Update stores a
                            // new group, or answers AlreadyExist without an id for a name that
                            // exists: the link below then takes the existing group's id. New groups
                            // are flagged as AD groups and deletable by users.
                            UserGroup userGroup = new UserGroup();
                            userGroup.SetInternalFields(cng);
                            userGroup.UserDeletable = true;
                            userGroup.IsActiveDirectoryGroup = true;
                            var userGroupResult = _userGroupManagementService.Update(userGroup);
                            var userGroupId = userGroupResult.UserGroupId ?? _userGroupService.GetByName(cng).Id;
                            // The link is saved only when none exists, so repeated logins do not
                            // duplicate it.
                            var linkExist = _userInUserGroupService.GetByUserIdAndGroupId(userToLogin.User.Id.Value, userGroupId.Value);
                            if (linkExist == null)
                            {
                                UserInUserGroup link = new UserInUserGroup(_userGroupService)
                                {
                                    UserGroupId = userGroupId,
                                    UserId = userToLogin.User.Id
                                };
                                _userInUserGroupService.Save(link);
                            }
                        }
                        catch (Exception ex1)
                        {
                            Logger.Debug("Exception on Link user with userGroup " + ex1.Message);
                        }
                    }
                    // Removal has its own try so that a failure here does not affect the links
                    // added above or the login itself.
                    try
                    {
                        // This collection is the one loaded with the user before this sync, and
                        // the groups just linked are all in cnGroups, so none of them is removed.
                        if (userToLogin.User.UserInUserGroups != null)
                        {
                            foreach (UserInUserGroup userInGroup in userToLogin.User.UserInUserGroups)
                            {
                                Logger.Debug("Current Group for user : " + userInGroup.UserGroup.InternalName);
                                // List<string>.Contains compares ordinally and is case-sensitive,
                                // so a group whose claim value differs only in case is treated as
                                // gone.
                                if (userInGroup.UserGroup.IsActiveDirectoryGroup && !cnGroups.Contains(userInGroup.UserGroup.InternalName))
                                {
                                    listUsersToAsign.Add(userInGroup);
                                    Logger.Debug("Group To be delete : " + userInGroup.UserGroup.InternalName);
                                }
                            }
                            // The links are deleted physically in one call, which runs even when
                            // the list is empty.
                            _userInUserGroupService.DeleteListPhysical(listUsersToAsign);
                        }
                    }
                    catch (Exception ex2)
                    {
                        Logger.Debug("Exception on delete userGroup " + ex2.Message);
                    }
                }
            }
        }

        /// <summary>
        /// The application logo of the menu leads to the user's start page (as in AccountController.cs, not built).
        /// </summary>
        [HttpGet]
        [Route("Account/RedirectUserFromApplicationLogo")]
        public IActionResult RedirectUserFromApplicationLogo()
        {
            return RedirectUserOnDefaultStartPage();
        }

        /// <summary>
        /// Entry point used after failed automatic logins. Both flags are set, so LogIn shows the
        /// form instead of redirecting to an SSO provider again.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        [Route("Account/LogInFailAuto")]
        public IActionResult LogInFailAuto(string returnUrl = null, string returnUri = null)
        {
            Logger.Info("LogInFailAuto for : " + returnUrl);
            return LogIn(returnUrl, returnUri, logOut: true, failAuthentication: true);
        }

        /// <summary>
        /// Checks in order: a stale navigation context is cleared, an already logged user goes to
        /// the dashboard, an active SSO provider gets a redirect unless the request follows a
        /// logout or a failure, an authentication cookie relogs its user, and otherwise the login
        /// form is shown.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        [Route("Account/LogIn")]
        public IActionResult LogIn(string returnUrl = null, string returnUri = null, bool logOut = false, bool failAuthentication = false)
        {
            // Resolved per request. It checks whether an authentication cookie exists, reads its
            // user id and reports whether it is persistent.
            IAuthenticationCookieHelper authenticationCookieHelper = GetService<IAuthenticationCookieHelper>();
            bool isContextInitialized = NavigationContextManager.IsInitialized();
            bool authenticationCookieExists = authenticationCookieHelper.VerifyCookieExistence();
            // A context without a cookie or without an authenticated identity is stale: it is
            // signed out and the page reloads. A null User or Identity gives null, which is not
            // equal to false, so then only the cookie check decides.
            if (isContextInitialized && (!authenticationCookieExists || base.HttpContext.User?.Identity?.IsAuthenticated == false))
            {
                _authenticationManager.SignOut();
                return RedirectToAction("Login", "Account", new { t = "", returnUrl, returnUri });
            }
            // With the single & both operands are always evaluated. The result is the same boolean
            // as &&.
            if (isContextInitialized & authenticationCookieExists)
            {
                Logger.Debug("User is already logged : redirecting him to portal");
                return RedirectToAction("Index", "Dashboard", new { Area = "Dashboard" });
            }
            var model = new LoginViewModel();
            LoadingExternalAuthenticationAuthorization(model);
            // Provider precedence here is ADFS, then Azure AD, then Windows, then OpenID.
            if (!logOut && !failAuthentication)
            {
                // Concatenating null strings yields the empty string, so two null parameters give
                // "". For example, "/Home" and "?x=1" give "/Home?x=1".
                var url = returnUrl + returnUri;
                if (model.AdfsAuthentificationEnabled)
                {
                    return RedirectAuthentication(url, "LoginByADFS");
                }
                else if (model.AzureAdAuthentificationEnabled)
                {
                    return RedirectAuthentication(url, "LoginByAzure");
                }
                else if (model.WindowsAuthenticationEnabled)
                {
                    return RedirectAuthentication(url, "LoginByWindowsAuthentication");
                }
                else if (model.OpenIDAuthentificationEnabled)
                {
                    return RedirectAuthentication(url, "LoginByOpenId");
                }
            }
            // Reached when the context is not initialized but a cookie exists, for example on a
            // new session.
            if (authenticationCookieExists)
            {
                try
                {
                    // A null id means the cookie gives no user; the method then logs this and
                    // falls through to the login form.
                    long? userId = authenticationCookieHelper.ExtractUserId();
                    if (userId.HasValue)
                    {
                        Logger.Info("Found existing authentication cookie for " + userId + ", proceeding to login.");
                        UserAuthenticationResult result = _userAuthenticationService.GetById(userId.Value);
                        // Any status other than Success signs out, so the unusable cookie does not
                        // trigger another automatic relog.
                        if (result.Result != AuthenticationResultEnum.Success)
                        {
                            Logger.Warn("Unable to automatically relog user " + result.User?.Login + " : " + result.Result);
                            _authenticationManager.SignOut();
                            TempData["UserLoginFailedMsg"] = string.Format(UITranslationProvider.GetLabel("UI.LoginPage", "ErrorLoginFailed"), result.Result.GetDescription());
                            return View("LogIn", model);
                        }
                        // The persistence of the new sign-in follows the existing cookie instead
                        // of a Remember Me choice.
                        _authenticationManager.LogUser(result.User, authenticationCookieHelper.IsPersistentAuthentication());
                        _languageCookieHelper.SetLanguage(result.User.DefaultLanguage);
                        if (!string.IsNullOrEmpty(returnUrl))
                        {
                            return LocalRedirect(returnUrl);
                        }
                        return RedirectUserOnDefaultStartPage();
                    }
                    Logger.Info("Unable to extract userid from authentication cookie");
                }
                catch (Exception runtimeException)
                {
                    // When the automatic relog throws, the form is shown without storing the
                    // return values in TempData.
                    Logger.Warn(runtimeException, "Unable to automatically relog user with authentication cookie");
                    return View("LogIn", model);
                }
            }
            // Stored in TempData so that they survive into the next request.
            TempData["ReturnUrl"] = returnUrl;
            TempData["ReturnUri"] = returnUri;
            return View("LogIn", model);
        }

        /// <summary>
        /// Sends the browser to the SSO action carrying the return URL. If that URL already points
        /// at the same action, a loop is assumed and the request goes to LogInFailAD instead.
        /// </summary>
        private IActionResult RedirectAuthentication(string returnUrl, string action)
        {
            if (CheckRedirectLoopForAuthentication(returnUrl, action))
            {
                return RedirectToAction("LogInFailAD");
            }
            Logger.Debug("RedirectToAction(\"" + action + "\")");
            return RedirectToAction(action, new { returnUrl });
        }

        private bool CheckRedirectLoopForAuthentication(string returnUrl, string urlToRedirect)
        {
            Logger.Debug("CheckRedirectLoopForADAuthentication with " + returnUrl + " and " + urlToRedirect);
            // For example, with action "LoginByADFS" a return URL of
            // "/Account/LoginByADFS?returnUrl=%2F" starts with "/Account/LoginByADFS" and counts
            // as a loop, while "/Home" does not.
            string checkUrl = "/Account/" + urlToRedirect;
            if (string.IsNullOrEmpty(returnUrl))
            {
                return false;
            }
            if (returnUrl.StartsWith(checkUrl))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Form login. An invalid model re-renders the form with provider flags and a generic
        /// error. A disabled account gets its own "not validated" label. Any other non-success
        /// status gets the generic failure label. Success signs in, honouring Remember Me, and sets
        /// the language cookie.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.HttpPost]
        [Microsoft.AspNetCore.Authorization.AllowAnonymous]
        [Microsoft.AspNetCore.Mvc.ValidateAntiForgeryToken]
        public IActionResult LogIn(LoginViewModel model, string returnUrl = null, string returnUri = null)
        {
            Logger.Debug("User Post LogIn. ReturnUrl : " + returnUrl);
            if (ModelState.IsValid)
            {
                UserAuthenticationResult result = _userAuthenticationService.GetByLoginAndPassword(model.Login, model.Password);
                if (result.Result == AuthenticationResultEnum.AccountDisabled)
                {
                    TempData["UserLoginFailedMsg"] = string.Format(UITranslationProvider.GetLabel("UI.LoginPage", "errorAccountNotValidated"), result.Result.GetDescription());
                    return View(model);
                }
                else if (result.Result != AuthenticationResultEnum.Success)
                {
                    TempData["UserLoginFailedMsg"] = string.Format(UITranslationProvider.GetLabel("UI.LoginPage", "ErrorLoginFailed"), result.Result.GetDescription());
                    return View(model);
                }
                _authenticationManager.LogUser(result.User, model.RememberMe);
                _languageCookieHelper.SetLanguage(result.User.DefaultLanguage);
                if (!string.IsNullOrEmpty(returnUrl))
                {
                    // returnUri is appended only when returnUrl is present. LocalRedirect throws
                    // for a non-local result, and this method has no catch.
                    string decodedRedirectUrl = returnUrl + returnUri;
                    return LocalRedirect(decodedRedirectUrl);
                }
                return RedirectUserOnDefaultStartPage();
            }
            // The provider flags are reloaded so that the re-rendered view can show the external
            // login options.
            LoadingExternalAuthenticationAuthorization(model);
            ModelState.AddModelError(string.Empty, "Invalid Login Attempt");
            return View(model);
        }

        /// <summary>
        /// Chooses where a signed-in user lands. The user's own start page is used when one is set.
        /// The AdvancedModulePage is the exception: it needs the feature access and read rights
        /// checked below; otherwise the user's start page setting is deleted and the application
        /// start page is used instead.
        /// </summary>
        private IActionResult RedirectUserOnDefaultStartPage()
        {
            if (NavigationContextManager.StartPageId.HasValue)
            {
                // Reloaded from the database, so a start page changed in administration is seen
                // at the next login.
                StartPage startPage = _startPageService.GetById(NavigationContextManager.StartPageId.Value, forceReload: true);
                if (startPage != null && startPage.InternalName == "AdvancedModulePage")
                {
                    // Checks the advanced module feature for the user before any metadata rights
                    // are read.
                    bool userHasAdvancedModuleAccessForDefaultRoles = _userSecurityService.UserHasApplicationFeatureAccess(NavigationContextManager.User, "FunctionalityAccess_AdvancedModule");
                    if (userHasAdvancedModuleAccessForDefaultRoles)
                    {
                        // The start page parameter holds the id of a metadata type. It must parse
                        // as a long, because long.Parse throws otherwise and nothing here catches
                        // it.
                        string metadataTypeToShow = NavigationContextManager.StartPageParameter;
                        // Uses the cached navigation rights because forceReload is false.
                        INavigationRightsCache navRightsCache = base.ActiveUserRightsProvider.GetNavigationRights(forceReload: false);
                        // Keeps the metadata types the user may read in the active domain through
                        // one of the active roles. The query is deferred and runs when Contains
                        // enumerates it. For example, a right row with AllowRead, the active
                        // domain, an active role and MetadataTypeId 42 lets parameter "42"
                        // through.
                        IEnumerable<long?> rightsUserDefaultContext = from drmr in navRightsCache.AllUserDomainRoleMetadataRights
                                                                      where drmr.AllowRead && drmr.DomainId == NavigationContextManager.ActiveDomain.Id && NavigationContextManager.ActiveRoleIdsForCurrentDomain.Contains(drmr.RoleId.Value)
                                                                      select drmr.MetadataTypeId;
                        if (rightsUserDefaultContext.Contains(long.Parse(metadataTypeToShow)))
                        {
                            // The metadata type id is passed on as the t route value.
                            return RedirectToAction(startPage.Action, startPage.Controller, new { Area = startPage.Area, t = metadataTypeToShow });
                        }
                    }
                    // Reached when the feature access or the read right is missing. The user's
                    // start page setting is removed before the fallback.
                    _userSettingsServiceManagement.DeleteDefaultStartPageSettingsForUser(NavigationContextManager.User);
                    return RedirectOnApplicationStartPage();
                }
                return RedirectToAction(startPage.Action, startPage.Controller, new { Area = startPage.Area });
            }
            return RedirectOnApplicationStartPage();
        }

        /// <summary>
        /// The application default is used unless it is missing or is itself the
        /// AdvancedModulePage. In those cases the dashboard is the fallback.
        /// </summary>
        private IActionResult RedirectOnApplicationStartPage()
        {
            StartPage appStartPage = _startPageService.GetDefaultStartPage();
            if (appStartPage != null && appStartPage.InternalName != "AdvancedModulePage")
            {
                return RedirectToAction(appStartPage.Action, appStartPage.Controller, new { Area = appStartPage.Area });
            }
            return RedirectToAction("Index", "Dashboard", new { Area = "Dashboard" });
        }

        /// <summary>
        /// Copies the four provider switches into the model and returns the same instance, so
        /// callers can pass it inline to View.
        /// </summary>
        private LoginViewModel LoadingExternalAuthenticationAuthorization(LoginViewModel model)
        {
            model.AzureAdAuthentificationEnabled = _ssoAuthenticationManagementService.AzureAdAuthenticationIsActivate();
            model.WindowsAuthenticationEnabled = _ssoAuthenticationManagementService.WindowsAuthenticationIsActivate();
            model.AdfsAuthentificationEnabled = _ssoAuthenticationManagementService.AdfsAuthenticationIsActivate();
            model.OpenIDAuthentificationEnabled = _ssoAuthenticationManagementService.OpenIdAuthenticationIsActivate();
            return model;
        }

        /// <summary>
        /// Ends the local sign-in and returns to LogIn with an external route value. Neither logOut
        /// nor failAuthentication is set on that request.
        /// </summary>
        [AllowAnonymous]
        public ActionResult SignOut()
        {
            _authenticationManager.SignOut();
            return RedirectToAction("LogIn", "Account", new { @external = true });
        }

        /// <summary>
        /// Signs out of the local "Cookies" scheme first, then out of the provider scheme. Nothing
        /// is returned, so the response is whatever the sign-out handlers leave.
        /// </summary>
        [AllowAnonymous]
        public async Task SignOutExternalAuthenticationAsync()
        {
            var model = new LoginViewModel();
            LoadingExternalAuthenticationAuthorization(model);
            await HttpContext.SignOutAsync("Cookies");
            // WsFederation is the default scheme. Azure AD and OpenID both use OpenIdConnect.
            var authenticationScheme = "WsFederation";
            if (model.AzureAdAuthentificationEnabled)
            {
                authenticationScheme = "OpenIdConnect";
            }
            else if (model.OpenIDAuthentificationEnabled)
            {
                authenticationScheme = "OpenIdConnect";
            }
            await HttpContext.SignOutAsync(authenticationScheme);
        }

        /// <summary>
        /// Shows an empty registration form with the language list filled.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public IActionResult Register()
        {
            RegisterViewModel model = new RegisterViewModel();
            LoadLists(model);
            return View(model);
        }

        /// <summary>
        /// Builds the language dropdown from visible languages, using the label as text and the id
        /// as the value string. GetValueOrThrow makes a language without an id fail the whole list.
        /// </summary>
        private void LoadLists(RegisterViewModel registerViewModel)
        {
            IEnumerable<Language> langs = _languageService.GetAllVisible();
            registerViewModel.Languages = langs.Select((Language l) => new SelectListItem(l.GetLabel(), l.Id.GetValueOrThrow().ToString()));
        }

        /// <summary>
        /// Self-registration. The account is saved as awaiting validation and a welcome email is
        /// requested. Every outcome re-renders the same view, with a Success or Fail TempData
        /// message or a model error.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.HttpPost]
        [Microsoft.AspNetCore.Authorization.AllowAnonymous]
        [Microsoft.AspNetCore.Mvc.ValidateAntiForgeryToken]
        public IActionResult Register(RegisterViewModel userModel)
        {
            if (ModelState.IsValid)
            {
                // The language list is reloaded before saving because the view is re-rendered
                // whatever the result.
                LoadLists(userModel);
                UserOperationParameters mgtParameters = new UserOperationParameters
                {
                    AccountState = AccountStatesEnum.AwaitingValidation,
                    OperationDoneBy = AccountManagedByEnum.ByFinalUser,
                    SendWelcomeEmail = true,
                    ActingUser = NavigationContextManager.User
                };
                UserOperationResult result = _userRegistrationService.SaveUser(userModel, mgtParameters);
                if (result.Result == RegistrationResultEnum.InsertUserSuccess)
                {
                    // Clearing ModelState drops the posted values and errors, so the view renders
                    // from the model after a success.
                    ModelState.Clear();
                    TempData["Success"] = UITranslationProvider.GetLabel("UI.LoginPage", "registrationSuccess");
                    return View(userModel);
                }
                TempData["Fail"] = string.Format(UITranslationProvider.GetLabel("UI.LoginPage", "ErrorLoginFailed"), result.Result.GetDescription());
                return View(userModel);
            }
            LoadLists(userModel);
            ModelState.AddModelError(string.Empty, "Invalid Register Attempt.");
            return View(userModel);
        }

        /// <summary>
        /// IsInError starts false so that the first display shows no error.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public IActionResult RequestForgotPassword()
        {
            RequestForgotPasswordViewModel viewModel = new RequestForgotPasswordViewModel
            {
                IsInError = false
            };
            return View(viewModel);
        }

        /// <summary>
        /// Validates the model, then requires non-blank login and email before calling the service.
        /// Each known failure status adds its own model error. Success hides the form. Any other
        /// status, including null, re-renders unchanged.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult RequestForgotPassword(RequestForgotPasswordViewModel requestForgotPasswordModel)
        {
            if (!ModelState.IsValid)
            {
                return View(requestForgotPasswordModel);
            }
            if (string.IsNullOrWhiteSpace(requestForgotPasswordModel.Login))
            {
                ModelState.AddModelError("LoginOrEmailIsWrong", UITranslationProvider.GetLabel("Generic.Errors", "errorUserLogin"));
                return View(requestForgotPasswordModel);
            }
            if (string.IsNullOrWhiteSpace(requestForgotPasswordModel.Email))
            {
                ModelState.AddModelError("BadFormatEmail", UITranslationProvider.GetLabel("Generic.Errors", "badformatEmail"));
                return View(requestForgotPasswordModel);
            }
            UserPasswordForgotResult result = _requestForgotPassword.RequestForgotPasswordFunction(requestForgotPasswordModel.Login, requestForgotPasswordModel.Email);
            // The status is copied into the model so the view can show it. Each check below reads
            // it back from the model.
            requestForgotPasswordModel.ResultResetPassword = result.Result;
            UserPasswordForgotResultEnum? resultResetPassword = requestForgotPasswordModel.ResultResetPassword;
            if (resultResetPassword == UserPasswordForgotResultEnum.UserDoesntExist)
            {
                ModelState.AddModelError("UserDoesntExist", UITranslationProvider.GetLabel("Generic.Errors", "errorUserDoesntExists"));
                return View(requestForgotPasswordModel);
            }
            resultResetPassword = requestForgotPasswordModel.ResultResetPassword;
            if (resultResetPassword == UserPasswordForgotResultEnum.AccountDisabled)
            {
                ModelState.AddModelError("AccountDisabled", UITranslationProvider.GetLabel("Generic.Errors", "errorAccountDisabled"));
                return View(requestForgotPasswordModel);
            }
            resultResetPassword = requestForgotPasswordModel.ResultResetPassword;
            if (resultResetPassword == UserPasswordForgotResultEnum.SomethingWentWrong)
            {
                ModelState.AddModelError("ErrorInRequest", UITranslationProvider.GetLabel("Generic.Errors", "errorInRequest"));
                return View(requestForgotPasswordModel);
            }
            resultResetPassword = requestForgotPasswordModel.ResultResetPassword;
            if (resultResetPassword == UserPasswordForgotResultEnum.Success)
            {
                requestForgotPasswordModel.IsInError = false;
                requestForgotPasswordModel.FormVisible = false;
                return View(requestForgotPasswordModel);
            }
            return View(requestForgotPasswordModel);
        }

        /// <summary>
        /// Opened from a link carrying a token. The service checks the token and Load copies the
        /// result, including the user id, into the view model. The password form becomes visible
        /// only on Success. Each failure status adds its own model error.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public IActionResult InitPasswordChange(string token)
        {
            InitPasswordViewModel viewModel = new InitPasswordViewModel
            {
                UserToken = token
            };
            InitPasswordChangeResult result = _initPasswordChangeService.InitPassword(token);
            viewModel.Load(result);
            InitPasswordChangeResultEnum? initPasswordChangeResult = viewModel.InitPasswordChangeResult;
            if (initPasswordChangeResult == InitPasswordChangeResultEnum.AccountDisabled)
            {
                ModelState.AddModelError("AccountDisabled", UITranslationProvider.GetLabel("Generic.Errors", "errorAccountDisabled"));
                return View(viewModel);
            }
            initPasswordChangeResult = viewModel.InitPasswordChangeResult;
            if (initPasswordChangeResult == InitPasswordChangeResultEnum.TokentIsNotValid)
            {
                ModelState.AddModelError("tokenIsInvalid", UITranslationProvider.GetLabel("Generic.Errors", "tokenIsInvalid"));
                return View(viewModel);
            }
            initPasswordChangeResult = viewModel.InitPasswordChangeResult;
            if (initPasswordChangeResult == InitPasswordChangeResultEnum.Error)
            {
                ModelState.AddModelError("ErrorInRequest", UITranslationProvider.GetLabel("Generic.Errors", "errorInRequest"));
                return View(viewModel);
            }
            initPasswordChangeResult = viewModel.InitPasswordChangeResult;
            if (initPasswordChangeResult == InitPasswordChangeResultEnum.UserDoesntExist)
            {
                ModelState.AddModelError("UserDoesntExist", UITranslationProvider.GetLabel("Generic.Errors", "errorUserDoesntExists"));
                return View(viewModel);
            }
            initPasswordChangeResult = viewModel.InitPasswordChangeResult;
            if (initPasswordChangeResult == InitPasswordChangeResultEnum.TokenExpired)
            {
                ModelState.AddModelError("tokenExpired", UITranslationProvider.GetLabel("Generic.Errors", "tokenExpired"));
                return View(viewModel);
            }
            initPasswordChangeResult = viewModel.InitPasswordChangeResult;
            if (initPasswordChangeResult == InitPasswordChangeResultEnum.Success)
            {
                viewModel.FormVisible = true;
                viewModel.IsInError = false;
                return View(viewModel);
            }
            return View(viewModel);
        }

        /// <summary>
        /// Sets the new password for the user and token carried by the posted model. The result is
        /// loaded back into the model and mapped to model errors the same way as in the GET action.
        /// Success hides the form.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult InitPasswordChange(InitPasswordViewModel initPasswordViewModelIn)
        {
            if (!ModelState.IsValid)
            {
                // A failed model validation here is about the posted passwords, so it is reported
                // as FormIsNotValid.
                initPasswordViewModelIn.InitPasswordChangeResult = InitPasswordChangeResultEnum.FormIsNotValid;
                return View(initPasswordViewModelIn);
            }
            // Only the token and user id are needed to build the request; UpdatePassword returns a
            // new result that replaces this one.
            InitPasswordChangeResult result = new InitPasswordChangeResult
            {
                TokenUser = initPasswordViewModelIn.UserToken,
                UserId = initPasswordViewModelIn.UserId
            };
            result = _initPasswordChangeService.UpdatePassword(initPasswordViewModelIn.Password, initPasswordViewModelIn.ConfirmPassword, result);
            initPasswordViewModelIn.Load(result);
            InitPasswordChangeResultEnum? initPasswordChangeResult = initPasswordViewModelIn.InitPasswordChangeResult;
            if (initPasswordChangeResult == InitPasswordChangeResultEnum.AccountDisabled)
            {
                ModelState.AddModelError("AccountDisabled", UITranslationProvider.GetLabel("Generic.Errors", "errorAccountDisabled"));
                return View(initPasswordViewModelIn);
            }
            initPasswordChangeResult = initPasswordViewModelIn.InitPasswordChangeResult;
            if (initPasswordChangeResult == InitPasswordChangeResultEnum.TokentIsNotValid)
            {
                ModelState.AddModelError("AccountDisabled", UITranslationProvider.GetLabel("Generic.Errors", "tokenIsInvalid"));
                return View(initPasswordViewModelIn);
            }
            initPasswordChangeResult = initPasswordViewModelIn.InitPasswordChangeResult;
            if (initPasswordChangeResult == InitPasswordChangeResultEnum.Error)
            {
                ModelState.AddModelError("ErrorInRequest", UITranslationProvider.GetLabel("Generic.Errors", "errorInRequest"));
                return View(initPasswordViewModelIn);
            }
            initPasswordChangeResult = initPasswordViewModelIn.InitPasswordChangeResult;
            if (initPasswordChangeResult == InitPasswordChangeResultEnum.UserDoesntExist)
            {
                ModelState.AddModelError("UserDoesntExist", UITranslationProvider.GetLabel("Generic.Errors", "errorUserDoesntExists"));
                return View(initPasswordViewModelIn);
            }
            initPasswordChangeResult = initPasswordViewModelIn.InitPasswordChangeResult;
            if (initPasswordChangeResult == InitPasswordChangeResultEnum.Success)
            {
                initPasswordViewModelIn.FormVisible = false;
                initPasswordViewModelIn.IsInError = false;
                return View(initPasswordViewModelIn);
            }
            return View(initPasswordViewModelIn);
        }

        /// <summary>
        /// Shows the empty reset form.
        /// </summary>
        [AllowAnonymous]
        public IActionResult ResetPassword()
        {
            return View();
        }

        /// <summary>
        /// Finds the user by login and email, then resets the password with the current navigation
        /// user recorded as the actor. That user must have an id, because Id.Value throws
        /// otherwise. Success shows ResetPasswordConfirmation. Failures re-render the view without
        /// the posted model.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.HttpPost]
        [Microsoft.AspNetCore.Mvc.ValidateAntiForgeryToken]
        public IActionResult ResetPassword(ResetPasswordViewModel model)
        {
            if (ModelState.IsValid)
            {
                UserPasswordResetResult userResult = _userPasswordResetService.GetUserByLoginAndEmail(model.Login, model.Email);
                if (userResult.User == null)
                {
                    TempData["ResetPasswordFailedMsg"] = UITranslationProvider.GetLabel("UI.LoginPage", "resetPasswordFailedMsg");
                    return View();
                }
                UserPasswordResetResult resetPasswordResult = _userPasswordResetService.ResetPassword(model, userResult.User, NavigationContextManager.User.Id.Value);
                if (resetPasswordResult.Result == PasswordResetResultEnum.PasswordUpdateSuccess)
                {
                    ModelState.Clear();
                    return View("ResetPasswordConfirmation");
                }
                // The failure label and the status description are concatenated without a
                // separator.
                TempData["ResetPasswordFailedMsg"] = UITranslationProvider.GetLabel("UI.LoginPage", "resetPasswordFailedAttempt") + resetPasswordResult.Result.GetDescription();
                return View();
            }
            ModelState.AddModelError(string.Empty, UITranslationProvider.GetLabel("UI.LoginPage", "invalidResetPasswordAttempt"));
            return View();
        }

        /// <summary>
        /// In ASP.NET Core, File with a string path returns a virtual file result resolved against
        /// the web root. The content type is always image/jpeg, whatever the file.
        /// </summary>
        [AllowAnonymous]
        public IActionResult GetRandomPicture()
        {
            string path = _randomImageService.GetRandomPicture();
            return File(path, "image/jpeg");
        }

        /// <summary>
        /// Sends a refused request to the rights error page of the Errors controller.
        /// </summary>
        public IActionResult AccessDenied()
        {
            return RedirectToAction("RightError", "Errors");
        }
    }
}
