/*
 * Handles sign-in for the front end: login and password, single sign-on through ADFS, Azure AD,
 * OpenID Connect or Windows authentication, self-registration, the forgot-password and
 * reset-password flows, and sign-out. The GET LogIn action decides what happens next: it sends an
 * already signed-in user to the start page, hands the request to the first active SSO action, logs
 * a user in again from the authentication cookie, or renders the login form. The claim-based SSO
 * actions share LoginByClaims, which reads configured claim types, finds or recreates the user by
 * email, syncs Active Directory group memberships through ManageADGroup and then logs the user in.
 * Failures come back as TempData messages, model-state errors or user notifications, and most of
 * them end with a redirect to LogIn. OnActionExecuting runs before these actions and makes sure an
 * active language exists.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.Net.Tools;
using CalreVik.Front.BLL.Authentication;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Password;
using CalreVik.Front.BLL.Security.ForgotPassword;
using CalreVik.Front.BLL.Security.UserManagement;
using CalreVik.Front.BLL.Session;
using CalreVik.Front.UI.Areas.Administration.Models.UserGroups;
using CalreVik.Front.UI.Models.Account;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Authentication.OpenIdConnect;
using Microsoft.AspNetCore.Authentication.WsFederation;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Configuration;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Claims;
using System.Threading.Tasks;

namespace CalreVik.Front.UI.Controllers
{
    /// <summary>
    /// Uses members it inherits from CalreVikControllerBase, such as NavigationContextManager,
    /// AuthenticationManager and SsoAuthenticationManagementService. The controller declares no
    /// instance fields, so it keeps no state between requests.
    /// </summary>
    public class AccountController : CalreVikControllerBase
    {
        /// <summary>
        /// Shared by every request. The messages it logs include emails, claim values and Windows
        /// domain names at Debug and Info levels.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        public AccountController()
        {
        }

        /// <summary>
        /// When the navigation context has no active language, stores the default language in it
        /// and also writes it to the language cookie. This means anonymous visitors to the login
        /// pages still have a language set.
        /// </summary>
        public override void OnActionExecuting(Microsoft.AspNetCore.Mvc.Filters.ActionExecutingContext context)
        {
            var navigationContextManager = NavigationContextManager;
            if (navigationContextManager.ActiveLanguage == null)
            {
                navigationContextManager.ActiveLanguage = LanguageService.GetDefaultLanguage();
                LanguageCookieHelper.SetLanguage(navigationContextManager.ActiveLanguage);
            }
        }

        /// <summary>
        /// Target of the Azure AD branch of LogIn. The Authorize attribute makes the authentication
        /// challenge run first, so when this body executes, the external identity's claims are on
        /// User and LoginByClaims maps them to a local account.
        /// </summary>
        [Microsoft.AspNetCore.Authorization.Authorize]
        public IActionResult LoginByAzure(string returnUrl = null)
        {
            return LoginByClaims(returnUrl);
        }

        /// <summary>
        /// ADFS entry point. After authorization it takes the same claim-mapping path as the Azure
        /// AD and OpenID actions.
        /// </summary>
        [Microsoft.AspNetCore.Authorization.Authorize]
        public IActionResult LoginByADFS(string returnUrl = null)
        {
            Logger.Info("after authorize Adfs");
            return LoginByClaims(returnUrl);
        }

        /// <summary>
        /// OpenID Connect entry point. It shares LoginByClaims, and that method also marks the
        /// session as external for OpenID logins.
        /// </summary>
        [Microsoft.AspNetCore.Authorization.Authorize]
        public IActionResult LoginByOpenId(string returnUrl = null)
        {
            Logger.Info("after authorize OpenId");
            return LoginByClaims(returnUrl);
        }

        /// <summary>
        /// Windows login works in two steps. The domain part of the Windows identity name must be
        /// in the configured domain list, and then LogWindowsUser logs in the matching local
        /// account. An unknown account, a rejected domain and any exception all end on
        /// LogInFailAuto, each with its own notification.
        /// </summary>
        [HttpGet]
        public IActionResult LoginByWindowsAuthentication(string returnUrl = null)
        {
            Logger.Info("after authorize Windows Authentication");

            var notificationManager = GetService<IUserNotificationManager>();

            try
            {
                var loginViewModel = new LoginViewModel { WindowsAuthenticationEnabled = true };

                Logger.Debug("Windows User : " + ContextAccessor.HttpContext.User.Identity.Name);
                var windowsDomain = ContextAccessor.HttpContext.User.Identity.Name.Split('\\').FirstOrDefault();

                Logger.Info("Windows domain : " + windowsDomain);
                if (!DomainIsValid(windowsDomain))
                {
                    return RedirectToAction("LogInFailAuto", "Account", new { returnUrl });
                }

                // A false result means no local account corresponds to the Windows user. That
                // leads to the info notification below, not an error.
                var logUserResult = SsoAuthenticationManagementService.LogWindowsUser();
                if (logUserResult)
                {
                    // This path checks returnUrl for null only, not for an empty string as the
                    // other flows do.
                    if (returnUrl != null)
                    {
                        return LocalRedirect(returnUrl);
                    }

                    return RedirectUserOnDefaultStartPage(true);
                }

                // The notification is stored by the notification manager so it can be shown after
                // the redirect to LogInFailAuto.
                var message = UITranslationProvider.GetLabel("UI.Administration.ExternalConnections", "windowsAccountNotExisting");
                var notification = new UserNotification("info", message, null);
                notificationManager.RegisterNotification(notification);

                return RedirectToAction("LogInFailAuto", "Account", new { returnUrl });
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occured during window authentication");

                var windowsAuthenticationModel = new LoginViewModel { WindowsAuthenticationEnabled = true };

                var message = UITranslationProvider.GetLabel("UI.Administration.ExternalConnections", "windowsAuthenticationError");
                var notification = new UserNotification("error", message, null);
                notificationManager.RegisterNotification(notification);

                return RedirectToAction("LogInFailAuto", "Account", new { returnUrl });
            }
        }

        /// <summary>
        /// Returns true only when the configured Windows domains include domainName. An empty
        /// configuration and an unlisted domain both register an error notification and return
        /// false, so the caller only has to redirect.
        /// </summary>
        private bool DomainIsValid(string domainName)
        {
            var notificationManager = GetService<IUserNotificationManager>();

            var domains = SsoAuthenticationManagementService.GetWindowsDomains();
            if (!domains.Any())
            {
                Logger.Warn("No domains have been set up. Please enter the Windows domain name(s) in the Windows Authentication part of the administration module.");

                var message = UITranslationProvider.GetLabel("UI.Administration.ExternalConnections", "notParameterizedDomain");
                var notification = new UserNotification("error", message, null);
                notificationManager.RegisterNotification(notification);

                return false;
            }

            if (domains.Contains(domainName))
            {
                return true;
            }

            Logger.Warn($"The {domainName} domain is not part of the Windows domains set up. Please contact an administrator.");

            var msg = UITranslationProvider.GetLabel("UI.Administration.ExternalConnections", "windowsDomainUnauthorizedError");
            // The label is a format string whose {0} receives the rejected domain name.
            msg = string.Format(msg, domainName);
            var ntf = new UserNotification("error", msg, null);
            notificationManager.RegisterNotification(ntf);

            return false;
        }

        /// <summary>
        /// Shared body of the claim-based SSO actions. It reads the claim type names from
        /// configuration, takes the email claim, checks group claims, resolves the user by email
        /// (recreating a deleted account when the licence allows), syncs AD groups, logs the user
        /// in and redirects. Any exception shows the login form in failed-authentication mode.
        /// </summary>
        private IActionResult LoginByClaims(string returnUrl)
        {
            LoginViewModel loginViewModel = new LoginViewModel();
            LoadingExternalAuthenticationAuthorization(loginViewModel);

            // Chooses the configuration section that holds the claim type names. OpenID takes
            // precedence over Azure AD, and ADFS is the fallback when neither is active.
            var root = "ADFS";

            if (loginViewModel.OpenIDAuthentificationEnabled)
            {
                root = "OpenIDConnect";
            }
            else
            {
                if (loginViewModel.AzureAdAuthentificationEnabled)
                {
                    root = "AzureAD";
                }
            }

            // Keys are built as section plus suffix, for example "AzureAD:ClaimTypeEmail". A
            // missing key yields null.
            var claimTypesEmail = Configuration.GetValue<string>(root + ":ClaimTypeEmail");
            var claimTypesGivenName = Configuration.GetValue<string>(root + ":ClaimTypeGivenName");
            var claimTypesSurname = Configuration.GetValue<string>(root + ":ClaimTypeSurname");
            var claimGroup = Configuration.GetValue<string>(root + ":ClaimTypeGroup");

            try
            {
                foreach (var claim in User.Claims)
                {
                    Logger.Debug("Claims = '" + claim.Type + "' : '" + claim.Value + "'");
                }
                //Get email from sts
                var userLogin = User.Claims.FirstOrDefault(c => c.Type == claimTypesEmail).Value;
                // If no claim has the configured email type, the lookup above throws and control
                // goes to the catch block.
                Logger.Debug("email :" + userLogin);

                var emailIsValideWithRegex = EmailAddressTools.ValidEmailAddressByRegex(userLogin);
                // The email-format check rejects only Azure AD logins. For ADFS and OpenID, a
                // value that is not an email address still goes on to GetByEmail.
                if (loginViewModel.AzureAdAuthentificationEnabled && !emailIsValideWithRegex)
                {
                    Logger.Debug("preferred_username not null and mail not valid");
                    string errorMessage = string.Format(UITranslationProvider.GetLabel("UI.LoginPage", "ErrorLoginFailed"), "Information provenant de Azure AD erronée");
                    return RedirectAfterAuthenticationFailure(returnUrl, errorMessage);
                }

                //Get CN groups from STS
                var cnGroups = new List<string>();

                // Group claims are matched by suffix, so a configured value such as "groups" also
                // matches a longer claim type URI that ends with it. Duplicates are removed. When
                // no group claim type is configured, cnGroups stays empty and the group
                // requirement below is not checked.
                if (!string.IsNullOrEmpty(claimGroup))
                {
                    cnGroups = User.Claims
                    .Where(c => c.Type.EndsWith(claimGroup))
                    .Select(c => c.Value)
                    .Distinct()
                    .ToList();
                    Logger.Debug("groups :" + cnGroups.ToString());

                    // If any active provider requires group claims, a login with no groups is
                    // rejected, whichever provider authenticated it.
                    if (
                        (SsoAuthenticationManagementService.AdfsAuthenticationIsActivate() && SsoAuthenticationManagementService.AdfsAuthenticationNeedClaimGroup()) ||
                        (SsoAuthenticationManagementService.OpenIdAuthenticationIsActivate() && SsoAuthenticationManagementService.OpenIdAuthenticationNeedClaimGroup()) ||
                        (SsoAuthenticationManagementService.AzureAdAuthenticationIsActivate() && SsoAuthenticationManagementService.AzureAdAuthenticationNeedClaimGroup()))
                    {
                        if (!cnGroups.Any())
                        {
                            var errorMessage = string.Format(UITranslationProvider.GetLabel("UI.LoginPage", "ErrorLoginFailed"), UITranslationProvider.GetLabel("UI.LoginPage", "adGroupNeed"));
                            return RedirectAfterAuthenticationFailure(returnUrl, errorMessage);
                        }
                    }
                }

                //Log user (or get error))
                var userToLogin = UserAuthenticationService.GetByEmail(userLogin);

                // These three results stop the login. A deleted account is handled just below, and
                // any other result continues to ManageADGroup and LogUser.
                if (userToLogin.Result == AuthenticationResultEnum.UnknownLogin
                    || userToLogin.Result == AuthenticationResultEnum.AccountUnactivated
                    || userToLogin.Result == AuthenticationResultEnum.NoAccountStatus)
                {
                    string errorMessage = string.Format(UITranslationProvider.GetLabel("UI.LoginPage", "ErrorLoginFailed"), EnumTools.GetDescription(userToLogin.Result));
                    return RedirectAfterAuthenticationFailure(returnUrl, errorMessage);
                }

                // A deleted account is recreated when the licence allows another user. Otherwise
                // the licence-limit message is shown and the login stops.
                if (userToLogin.Result == AuthenticationResultEnum.AccountDeleted)
                {
                    // if User creation available : the user is recreate in database else displayed an error and the process is stopping
                    if (LicenceManagementService.IsUserCreationAvailable())
                    {
                        // The recreated account is already activated, recorded as done by the user
                        // itself, and gets no welcome email.
                        var parameters = new UserOperationParameters
                        {
                            AccountState = AccountStatesEnum.AccountActivated,
                            OperationDoneBy = AccountManagedByEnum.UserItself,
                            SendWelcomeEmail = false,
                            ActingUser = NavigationContextManager.User
                        };

                        // The registration model requires a password and a confirmation. Both get
                        // the same random 10-character value, which this flow never shows or uses
                        // again.
                        var randomPassword = StringGenerationTools.GenerateRandomString(10);

                        RegisterViewModel newUserRegistration = new RegisterViewModel()
                        {
                            ClearPassword = randomPassword,
                            ConfirmPassword = randomPassword,
                            Email = userLogin,
                            FirstName = HttpContext.User.Claims.FirstOrDefault(c => c.Type == claimTypesGivenName)?.Value,
                            LastName = HttpContext.User.Claims.FirstOrDefault(c => c.Type == claimTypesSurname)?.Value,
                            Login = userLogin,
                            DefaultLanguageId = LanguageService.GetDefaultLanguageId()
                        };

                        UserOperationResult saveUserState = UserManagementService.SaveUser(newUserRegistration, parameters);

                        if (saveUserState.Result == RegistrationResultEnum.Success)
                        {
                            // Reading the user again by email replaces the AccountDeleted result
                            // with the recreated account, which ManageADGroup and LogUser then
                            // use.
                            userToLogin = UserAuthenticationService.GetByEmail(userLogin);
                            Logger.Trace("user created : " + userLogin);

                        }
                        else
                        {
                            string errorMessage = string.Format(UITranslationProvider.GetLabel("UI.LoginPage", "ErrorLoginFailed"), UITranslationProvider.GetLabel("UI.LoginPage", "errorAccountDeleted"));
                            return RedirectAfterAuthenticationFailure(returnUrl, errorMessage);
                        }
                    }
                    else
                    {
                        string errorMessage = UITranslationProvider.GetLabel("Generic.Notifications", "licenceMaxUsersReached");
                        return RedirectAfterAuthenticationFailure(returnUrl, errorMessage);
                    }

                }

                // Group memberships are synced before the session is created.
                ManageADGroup(cnGroups, userToLogin);

                Logger.Debug("Log User : " + userToLogin.User.Email);

                // Passing false means SSO logins never get a persistent authentication cookie.
                AuthenticationManager.LogUser(userToLogin.User, false);
                LanguageCookieHelper.SetLanguage(userToLogin.User.DefaultLanguage);

                //Redirect to requested url if defined
                if (!string.IsNullOrEmpty(returnUrl))
                {
                    Logger.Debug("Redirect to " + returnUrl);
                    return LocalRedirect(returnUrl);
                }

                Logger.Debug("Login by check claims and redirect to start page");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Any failure, including a missing email claim, shows the login form with logOut
                // and failAuthentication set. Those flags stop LogIn from sending the user
                // straight back to the SSO provider.
                return LogIn(returnUrl, "", true, true);
            }

            if (loginViewModel.OpenIDAuthentificationEnabled)
            {
                // Marks the session as externally authenticated, for OpenID logins only. This step
                // is skipped when the returnUrl redirect above already returned.
                ContextAccessor.SetElementInSession(SessionKeys.IsExternalAuthentication, true);
            }

            return RedirectUserOnDefaultStartPage(true);
        }

        /// <summary>
        /// Common exit for rejected SSO logins. The message is kept in TempData across the
        /// redirect, the local sign-in is undone, and the user goes to the LogIn action with
        /// returnUrl kept.
        /// </summary>
        private IActionResult RedirectAfterAuthenticationFailure(string returnUrl, string errorMessage)
        {
            TempData["UserLoginFailedMsg"] = errorMessage;
            AuthenticationManager.SignOut();
            return RedirectToAction("Login", "Account", new { returnUrl, userFailed = true });
        }

        /// <summary>
        /// Aligns the user's Active Directory group memberships with the group claims of this
        /// login, but only when ADFS, OpenID or Azure AD is active. It first ensures a group and a
        /// membership exist for each claimed group, then removes memberships in AD-flagged groups
        /// that are no longer claimed.
        /// </summary>
        private void ManageADGroup(List<string> cnGroups, UserAuthenticationResult userToLogin)
        {
            var userGroups = new List<UserGroupsActionViewModel>();
            var usersToDelete = new List<UserInUserGroup>();
            if (SsoAuthenticationManagementService.AdfsAuthenticationIsActivate() ||
                SsoAuthenticationManagementService.OpenIdAuthenticationIsActivate() ||
                SsoAuthenticationManagementService.AzureAdAuthenticationIsActivate())
            {
                Logger.Debug("Link user with userGroup nb groups = " + cnGroups.Count);
                if (cnGroups.Any())
                {
                    foreach (var cnGroup in cnGroups)
                    {
                        Logger.Debug("cnGroup : " + cnGroup);
                        try
                        {
                            // Each claimed group is saved through Update as a deletable AD group
                            // whose internal name is the claim value. The returned entity supplies
                            // the group id used for the membership.
                            var userGroup = new UserGroup();
                            userGroup.SetInternalFields(cnGroup, "");
                            userGroup.UserDeletable = true;
                            userGroup.IsActiveDirectoryGroup = true;

                            var userGroupSaved = UserGroupManagementService.Update(userGroup);

                            UserInUserGroup utug = UserInUserGroupService.GetByUserIdAndGroupId(userToLogin.User.Id.Value, userGroupSaved.UserGroupId.Value);
                            // A membership is created only when none exists, so repeated logins do
                            // not duplicate it.
                            if (utug == null)
                            {
                                var userInGroup = new UserInUserGroup(UserGroupService)
                                {
                                    UserGroupId = userGroupSaved.UserGroupId,
                                    UserId = userToLogin.User.Id.Value
                                };

                                UserInUserGroupService.Save(userInGroup);
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Debug("Exception on Link user with userGroup " + ex.Message);
                        }
                    }
                }
                // Walks the memberships loaded with the user. A membership whose AD-flagged group
                // has an internal name missing from cnGroups is physically deleted, and non-AD
                // groups are never touched. For example, with claims ["Sales"] and memberships
                // Sales (AD), HR (AD) and Local (not AD), only HR is removed. With no group
                // claims, every AD membership is removed.
                try
                {
                    if (userToLogin.User.UserInUserGroups != null)
                    {
                        foreach (var userInUserGroup in userToLogin.User.UserInUserGroups)
                        {
                            Logger.Debug("Current Group for user : " + userInUserGroup.UserGroup.InternalName);
                            if (userInUserGroup.UserGroup.IsActiveDirectoryGroup)
                            {
                                if (!cnGroups.Contains(userInUserGroup.UserGroup.InternalName))
                                {
                                    usersToDelete.Add(userInUserGroup);
                                    Logger.Debug("Group To be delete : " + userInUserGroup.UserGroup.InternalName);
                                }
                            }
                        }

                        UserInUserGroupService.DeleteListPhysical(usersToDelete);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Debug("Exception on delete userGroup " + ex.Message);
                }

            }
        }

        /// <summary>
        /// A click on the application logo goes to the start page and passes false for
        /// updateDefaultStartPage.
        /// </summary>
        [HttpGet]
        [Route("Account/RedirectUserFromApplicationLogo")]
        public IActionResult RedirectUserFromApplicationLogo()
        {
            return RedirectUserOnDefaultStartPage(false);
        }

        /// <summary>
        /// Used after an automatic login fails. It calls LogIn with logOut and failAuthentication
        /// both set, so the form is shown instead of another SSO redirect.
        /// </summary>
        [HttpGet]
        [Microsoft.AspNetCore.Authorization.AllowAnonymous]
        [Route("Account/LogInFailAuto")]
        public IActionResult LogInFailAuto(string returnUrl = null, string returnUri = null)
        {
            Logger.Info("LogInFailAuto for : " + returnUrl);
            return LogIn(returnUrl, returnUri, true, true);
        }

        /// <summary>
        /// Checks run in order. An active context whose cookie or identity is gone is cleared. A
        /// fully signed-in user goes to the start page. Otherwise the first active SSO provider
        /// takes over, or the cookie is used to log the user in again, or the form is shown.
        /// </summary>
        [HttpGet]
        [Microsoft.AspNetCore.Authorization.AllowAnonymous]
        [Route("Account/LogIn")]
        public IActionResult LogIn(string returnUrl = null, string returnUri = null, bool logOut = false, bool failAuthentication = false)
        {
            var authenticationCookieHelper = GetService<IAuthenticationCookieHelper>();
            var isAuthenticationActive = NavigationContextManager.IsInitialized();
            var existAuthenticationCookie = authenticationCookieHelper.VerifyCookieExistence();

            // Here authentication is active but the cookie is missing or the identity is not
            // authenticated. The stale state is cleared and the action is requested again with
            // only the return values.
            if (isAuthenticationActive && (!existAuthenticationCookie || (HttpContext.User?.Identity?.IsAuthenticated == false)))
            {
                AuthenticationManager.SignOut();
                return RedirectToAction("Login", "Account", new { area = "", returnUrl, returnUri });
            }

            if (isAuthenticationActive && existAuthenticationCookie)
            {
                Logger.Debug("User is already logged : redirecting him to portal");
                return RedirectUserOnDefaultStartPage(false);
            }

            var loginViewModel = new LoginViewModel();
            LoadingExternalAuthenticationAuthorization(loginViewModel);

            // Unless the user has just logged out or an automatic login failed, the first active
            // provider takes over, in the order ADFS, Azure AD, Windows, OpenID. With none active,
            // execution continues to the cookie re-login and the form.
            if (!logOut && !failAuthentication)
            {
                // returnUrl and returnUri are joined and passed on as one returnUrl. For example,
                // "/Portal" plus "?tab=2" gives "/Portal?tab=2".
                string currentPageUrl = returnUrl + returnUri;
                if (loginViewModel.AdfsAuthentificationEnabled)
                {
                    return RedirectAuthentication(currentPageUrl, "LoginByADFS");
                }
                else
                {
                    if (loginViewModel.AzureAdAuthentificationEnabled)
                    {
                        return RedirectAuthentication(currentPageUrl, "LoginByAzure");
                    }
                    else
                    {
                        if (loginViewModel.WindowsAuthenticationEnabled)
                        {
                            return RedirectAuthentication(currentPageUrl, "LoginByWindowsAuthentication");
                        }
                        else
                        {
                            if (loginViewModel.OpenIDAuthentificationEnabled)
                            {
                                return RedirectAuthentication(currentPageUrl, "LoginByOpenId");
                            }
                        }
                    }
                }
            }


            // A cookie exists but the context is not active. The user id in the cookie is used to
            // log the user in again, keeping the cookie's persistence setting. A failed lookup
            // signs out and shows the form with the error. A missing id falls through to the plain
            // form.
            if (existAuthenticationCookie)
            {
                try
                {
                    var userId = authenticationCookieHelper.ExtractUserId();
                    if (userId.HasValue)
                    {
                        Logger.Info($"Found existing authentication cookie for {userId}, proceeding to login.");

                        var userToLogin = UserAuthenticationService.GetById(userId.Value);
                        if (userToLogin.Result != AuthenticationResultEnum.Success)
                        {
                            Logger.Warn($"Unable to automatically relog user {userToLogin.User?.Login} : {userToLogin.Result.ToString()}");
                            AuthenticationManager.SignOut();
                            TempData["UserLoginFailedMsg"] = string.Format(UITranslationProvider.GetLabel("UI.LoginPage", "ErrorLoginFailed"), EnumTools.GetDescription(userToLogin.Result));
                            return View("LogIn", loginViewModel);
                        }
                        else
                        {
                            AuthenticationManager.LogUser(userToLogin.User, authenticationCookieHelper.IsPersistentAuthentication());
                            LanguageCookieHelper.SetLanguage(userToLogin.User.DefaultLanguage);

                            if (!string.IsNullOrEmpty(returnUrl))
                            {
                                return LocalRedirect(returnUrl);
                            }

                            return RedirectUserOnDefaultStartPage(true);
                        }
                    }
                    else
                    {
                        Logger.Info($"Unable to extract userid from authentication cookie");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Warn(ex, "Unable to automatically relog user with authentication cookie");
                    return View("LogIn", loginViewModel);
                }
            }

            // The return values are kept in TempData for the login view.
            TempData["ReturnUrl"] = returnUrl;
            TempData["ReturnUri"] = returnUri;
            return View("LogIn", loginViewModel);
        }
        /// <summary>
        /// Redirects to the chosen SSO action with returnUrl. If returnUrl already points at that
        /// action, LogInFailAD is used instead so the redirect cannot repeat.
        /// </summary>
        private IActionResult RedirectAuthentication(string returnUrl, string action)
        {
            if (CheckRedirectLoopForAuthentication(returnUrl, action))
            {
                return RedirectToAction("LogInFailAD");
            }

            Logger.Debug($"RedirectToAction(\"{action}\")");
            return RedirectToAction(action, new { returnUrl });
        }

        /// <summary>
        /// For example, returnUrl "/Account/LoginByADFS?returnUrl=%2F" with "LoginByADFS" returns
        /// true, while "/Portal" or an empty value returns false. StartsWith here is
        /// case-sensitive.
        /// </summary>
        private bool CheckRedirectLoopForAuthentication(string returnUrl, string urlToRedirect)
        {
            Logger.Debug("CheckRedirectLoopForADAuthentication with " + returnUrl + " and " + urlToRedirect);
            var baseUrl = "/Account/" + urlToRedirect;
            var result = !string.IsNullOrEmpty(returnUrl) && returnUrl.StartsWith(baseUrl);

            return result;
        }

        /// <summary>
        /// Login by password. An unactivated account gets its own message, and any other
        /// non-success result gets the generic failure text. Either way the form is shown again
        /// with the posted model.
        /// </summary>
        [HttpPost]
        [Microsoft.AspNetCore.Authorization.AllowAnonymous]
        [ValidateAntiForgeryToken]
        public IActionResult LogIn(LoginViewModel model, string returnUrl = null, string returnUri = null)
        {
            Logger.Debug("User Post LogIn. ReturnUrl : " + returnUrl);
            if (ModelState.IsValid)
            {
                var userToLogin = UserAuthenticationService.GetByLoginAndPassword(model.Login, model.Password);
                if (userToLogin.Result == AuthenticationResultEnum.AccountUnactivated)
                {
                    TempData["UserLoginFailedMsg"] = string.Format(UITranslationProvider.GetLabel("UI.LoginPage", "errorAccountNotValidated"), EnumTools.GetDescription(userToLogin.Result));
                    return View(model);
                }
                else
                {
                    if (userToLogin.Result != AuthenticationResultEnum.Success)
                    {
                        TempData["UserLoginFailedMsg"] = string.Format(UITranslationProvider.GetLabel("UI.LoginPage", "ErrorLoginFailed"), EnumTools.GetDescription(userToLogin.Result));
                        return View(model);
                    }

                    // RememberMe decides whether the authentication cookie is persistent.
                    AuthenticationManager.LogUser(userToLogin.User, model.RememberMe);
                    LanguageCookieHelper.SetLanguage(userToLogin.User.DefaultLanguage);

                    if (!string.IsNullOrEmpty(returnUrl))
                    {
                        // Unlike the GET flow, returnUri is appended only when returnUrl is set.
                        var url = returnUrl + returnUri;
                        return LocalRedirect(url);
                    }

                    return RedirectUserOnDefaultStartPage(true);
                }
            }

            // Before the form is shown again, the provider flags are recomputed from the SSO
            // settings rather than taken from the posted model.
            LoadingExternalAuthenticationAuthorization(model);
            ModelState.AddModelError(string.Empty, "Invalid Login Attempt");
            return View(model);
        }

        /// <summary>
        /// updateDefaultStartPage is passed to the base helper. The successful login paths pass
        /// true, while the logo and already-logged-in paths pass false.
        /// </summary>
        private IActionResult RedirectUserOnDefaultStartPage(bool updateDefaultStartPage = true)
        {
            var defaultStartPageUrl = GetUserDefautStartPageUrl(updateDefaultStartPage);
            return Redirect(defaultStartPageUrl);
        }

        /// <summary>
        /// Copies each provider's activation state onto the model and returns the same instance.
        /// Several providers can be active at once, and each caller applies its own priority order.
        /// </summary>
        private LoginViewModel LoadingExternalAuthenticationAuthorization(LoginViewModel model)
        {
            model.AzureAdAuthentificationEnabled = SsoAuthenticationManagementService.AzureAdAuthenticationIsActivate();
            model.WindowsAuthenticationEnabled = SsoAuthenticationManagementService.WindowsAuthenticationIsActivate();
            model.AdfsAuthentificationEnabled = SsoAuthenticationManagementService.AdfsAuthenticationIsActivate();
            model.OpenIDAuthentificationEnabled = SsoAuthenticationManagementService.OpenIdAuthenticationIsActivate();
            return model;
        }

        /// <summary>
        /// Signs out locally and then shows the login form with logOut set, which suppresses the
        /// automatic SSO redirect.
        /// </summary>
        [Microsoft.AspNetCore.Authorization.AllowAnonymous]
        public ActionResult SignOut()
        {
            AuthenticationManager.SignOut();
            return RedirectToAction("LogIn", "Account", new { logOut = true });
        }

        /// <summary>
        /// Signs out of the local cookie first, then out of the external scheme. That scheme is
        /// WS-Federation by default and OpenID Connect when Azure AD or OpenID is active. The
        /// second SignOutAsync lets that scheme's handler produce the response, which is why the
        /// method returns no action result.
        /// </summary>
        [Microsoft.AspNetCore.Authorization.AllowAnonymous]
        public async Task SignOutExternalAuthenticationAsync()
        {
            LoginViewModel loginEmptyModel = new LoginViewModel();
            LoadingExternalAuthenticationAuthorization(loginEmptyModel);

            //SignOut the current user from MVC solution (cookie) and from Security Token Service (ADFS)
            await HttpContext.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme);

            var typeOfSignout = WsFederationDefaults.AuthenticationScheme;
            if (loginEmptyModel.AzureAdAuthentificationEnabled)
            {
                typeOfSignout = OpenIdConnectDefaults.AuthenticationScheme;
            }
            else
            {
                if (loginEmptyModel.OpenIDAuthentificationEnabled)
                {
                    typeOfSignout = OpenIdConnectDefaults.AuthenticationScheme;
                }
            }
            await HttpContext.SignOutAsync(typeOfSignout);
        }

        /// <summary>
        /// Shows an empty registration form, with the visible languages as choices.
        /// </summary>
        [HttpGet]
        [Microsoft.AspNetCore.Authorization.AllowAnonymous]
        public IActionResult Register()
        {
            var registerViewModel = new RegisterViewModel();
            LoadLists(registerViewModel);
            return View(registerViewModel);
        }

        /// <summary>
        /// Each visible language becomes a select item, with its label as text and its id as value.
        /// </summary>
        private void LoadLists(RegisterViewModel registerViewModel)
        {
            var allLanguages = LanguageService.GetAllVisible();
            registerViewModel.Languages = allLanguages.Select(l => new SelectListItem(l.GetLabel(), l.Id.GetValueOrThrow().ToString()));
        }

        [HttpPost]
        [Microsoft.AspNetCore.Authorization.AllowAnonymous]
        [ValidateAntiForgeryToken]
        public IActionResult Register(RegisterViewModel userModel)
        {
            // Self-registered accounts wait for validation and get a welcome email, unlike the
            // activated accounts created during SSO. The language list is rebuilt on every path
            // because the view needs it.
            if (ModelState.IsValid)
            {
                LoadLists(userModel);

                var parameters = new UserOperationParameters()
                {
                    AccountState = AccountStatesEnum.WaitingForValidation,
                    OperationDoneBy = AccountManagedByEnum.UserItself,
                    SendWelcomeEmail = true,
                    ActingUser = NavigationContextManager.User
                };
                var saveUserState = UserManagementService.SaveUser(userModel, parameters);

                if (saveUserState.Result == RegistrationResultEnum.Success)
                {
                    // Clearing ModelState makes the view render from the model instead of the
                    // posted values.
                    ModelState.Clear();
                    TempData["Success"] = UITranslationProvider.GetLabel("UI.LoginPage", "registrationSuccess");
                    return View(userModel);
                }
                else
                {
                    TempData["Fail"] = string.Format(UITranslationProvider.GetLabel("UI.LoginPage", "ErrorLoginFailed"), EnumTools.GetDescription(saveUserState.Result));
                    return View(userModel);
                }
            }

            LoadLists(userModel);
            ModelState.AddModelError(string.Empty, "Invalid Register Attempt.");
            return View(userModel);
        }

        [HttpGet]
        [Microsoft.AspNetCore.Authorization.AllowAnonymous]
        public IActionResult RequestForgotPassword()
        {
            var requestForgotPasswordModel = new RequestForgotPasswordViewModel()
            {
                IsInError = false
            };

            return View(requestForgotPasswordModel);
        }

        /// <summary>
        /// Login and email are both required, and blanks get separate model errors before the
        /// service is called. The service result is then turned into model errors, and only Success
        /// hides the form.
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

            UserPasswordForgotResult result = RequestForgotPasswordService.RequestForgotPasswordFunction(requestForgotPasswordModel.Login, requestForgotPasswordModel.Email);
            requestForgotPasswordModel.ResultResetPassword = result.Result;

            if (requestForgotPasswordModel.ResultResetPassword == UserPasswordForgotResultEnum.UserDoesntExist)
            {
                ModelState.AddModelError("UserDoesntExist", UITranslationProvider.GetLabel("Generic.Errors", "errorUserDoesntExists"));
            }
            else if (requestForgotPasswordModel.ResultResetPassword == UserPasswordForgotResultEnum.AccountDisabled)
            {
                ModelState.AddModelError("AccountDisabled", UITranslationProvider.GetLabel("Generic.Errors", "errorAccountDisabled"));
            }
            else if (requestForgotPasswordModel.ResultResetPassword == UserPasswordForgotResultEnum.ErrorInRequest)
            {
                ModelState.AddModelError("ErrorInRequest", UITranslationProvider.GetLabel("Generic.Errors", "errorInRequest"));
            }
            else if (requestForgotPasswordModel.ResultResetPassword == UserPasswordForgotResultEnum.Success)
            {
                requestForgotPasswordModel.IsInError = false;
                requestForgotPasswordModel.FormVisible = false;
            }

            return View(requestForgotPasswordModel);
        }

        [HttpGet]
        [Microsoft.AspNetCore.Authorization.AllowAnonymous]
        public IActionResult InitPasswordChange(string token)
        {
            var initPasswordViewModel = new InitPasswordViewModel()
            {
                UserToken = token
            };

            // The service checks the token from the link. Only Success shows the password form;
            // every other handled result adds a model error. After Load, the branches read
            // InitPasswordChangeResult from the model.
            InitPasswordChangeResult result = InitPasswordChangeService.InitPassword(token);

            initPasswordViewModel.Load(result);

            if (initPasswordViewModel.InitPasswordChangeResult == InitPasswordChangeResultEnum.AccountDisabled)
            {
                ModelState.AddModelError("AccountDisabled", UITranslationProvider.GetLabel("Generic.Errors", "errorAccountDisabled"));
            }
            else if (initPasswordViewModel.InitPasswordChangeResult == InitPasswordChangeResultEnum.TokenIsNull)
            {
                ModelState.AddModelError("tokenIsInvalid", UITranslationProvider.GetLabel("Generic.Errors", "tokenIsInvalid"));
            }
            else if (initPasswordViewModel.InitPasswordChangeResult == InitPasswordChangeResultEnum.ErrorInRequest)
            {
                ModelState.AddModelError("ErrorInRequest", UITranslationProvider.GetLabel("Generic.Errors", "errorInRequest"));
            }
            else if (initPasswordViewModel.InitPasswordChangeResult == InitPasswordChangeResultEnum.UserDoesntExist)
            {
                ModelState.AddModelError("UserDoesntExist", UITranslationProvider.GetLabel("Generic.Errors", "errorUserDoesntExists"));
            }
            else if (initPasswordViewModel.InitPasswordChangeResult == InitPasswordChangeResultEnum.TokenExpired)
            {
                ModelState.AddModelError("tokenExpired", UITranslationProvider.GetLabel("Generic.Errors", "tokenExpired"));
            }
            else if (initPasswordViewModel.InitPasswordChangeResult == InitPasswordChangeResultEnum.Success)
            {
                initPasswordViewModel.FormVisible = true;
                initPasswordViewModel.IsInError = false;
            }
            return View(initPasswordViewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult InitPasswordChange(InitPasswordViewModel initPasswordViewModelIn)
        {
            // An invalid model is reported as PasswordDontMatch, and the service is not called.
            if (!ModelState.IsValid)
            {
                initPasswordViewModelIn.InitPasswordChangeResult = InitPasswordChangeResultEnum.PasswordDontMatch;
                return View(initPasswordViewModelIn);
            }

            // The token and user id come from the posted model and are passed with both passwords
            // to UpdatePassword. A Success result hides the form.
            InitPasswordChangeResult initPasswordChangeResult = new InitPasswordChangeResult()
            {
                TokenUser = initPasswordViewModelIn.UserToken,
                UserId = initPasswordViewModelIn.UserId,
            };

            initPasswordChangeResult = InitPasswordChangeService.UpdatePassword(initPasswordViewModelIn.Password, initPasswordViewModelIn.ConfirmPassword, initPasswordChangeResult);

            initPasswordViewModelIn.Load(initPasswordChangeResult);
            if (initPasswordViewModelIn.InitPasswordChangeResult == InitPasswordChangeResultEnum.AccountDisabled)
            {
                ModelState.AddModelError("AccountDisabled", UITranslationProvider.GetLabel("Generic.Errors", "errorAccountDisabled"));
            }
            else if (initPasswordViewModelIn.InitPasswordChangeResult == InitPasswordChangeResultEnum.TokenIsNull)
            {
                ModelState.AddModelError("AccountDisabled", UITranslationProvider.GetLabel("Generic.Errors", "tokenIsInvalid"));
            }
            else if (initPasswordViewModelIn.InitPasswordChangeResult == InitPasswordChangeResultEnum.ErrorInRequest)
            {
                ModelState.AddModelError("ErrorInRequest", UITranslationProvider.GetLabel("Generic.Errors", "errorInRequest"));
            }
            else if (initPasswordViewModelIn.InitPasswordChangeResult == InitPasswordChangeResultEnum.UserDoesntExist)
            {
                ModelState.AddModelError("UserDoesntExist", UITranslationProvider.GetLabel("Generic.Errors", "errorUserDoesntExists"));
            }
            else if (initPasswordViewModelIn.InitPasswordChangeResult == InitPasswordChangeResultEnum.Success)
            {
                initPasswordViewModelIn.FormVisible = false;
                initPasswordViewModelIn.IsInError = false;
            }

            return View(initPasswordViewModelIn);
        }

        [Microsoft.AspNetCore.Authorization.AllowAnonymous]
        public IActionResult ResetPassword()
        {
            return View();
        }

        /// <summary>
        /// The user is found by login and email together, and no match shows the failure message.
        /// The reset runs with the navigation context's user id as the acting user, and success
        /// shows the confirmation view.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult ResetPassword(ResetPasswordViewModel model)
        {
            if (ModelState.IsValid)
            {
                var user = UserPasswordResetService.GetUserByLoginAndEmail(model.Login, model.Email);

                if (user.User == null)
                {
                    TempData["ResetPasswordFailedMsg"] = UITranslationProvider.GetLabel("UI.LoginPage", "resetPasswordFailedMsg");
                    return View();
                }

                var result = UserPasswordResetService.ResetPassword(model, user.User, NavigationContextManager.User.Id.Value);

                if (result.Result == PasswordResetResultEnum.Success)
                {
                    ModelState.Clear();
                    return View("ResetPasswordConfirmation");
                }
                else
                {
                    TempData["ResetPasswordFailedMsg"] = UITranslationProvider.GetLabel("UI.LoginPage", "resetPasswordFailedAttempt") + EnumTools.GetDescription(result.Result);
                    return View();
                }
            }
            else
            {
                ModelState.AddModelError(string.Empty, UITranslationProvider.GetLabel("UI.LoginPage", "invalidResetPasswordAttempt"));
            }
            return View();
        }

        /// <summary>
        /// Sends denied requests to the RightError action of the Errors controller.
        /// </summary>
        public IActionResult AccessDenied()
        {
            return RedirectToAction("RightError", "Errors");
        }
    }
}
