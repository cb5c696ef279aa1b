/*
 * Reports which external sign-in methods (Windows, ADFS, Azure AD, OpenID) are licensed and
 * switched on, and signs in Windows users from the request identity. Each "Available" check asks
 * the licence service. Each "Activate" check requires that licence, then reads a boolean
 * application setting and returns false when the setting is missing. The claim group checks read
 * their setting without any licence test. LogWindowsUser uses GetWindowsDomains to accept or
 * reject the identity's domain before looking up the account.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Services.Licence;
using CalreVik.Connectivity.Common.Enums;
using Microsoft.AspNetCore.Http;
using NLog;
using System.Collections.Generic;
using System.Linq;
using ILogger = NLog.ILogger;

namespace CalreVik.Front.BLL.Authentication.ExternalAuthentications
{
    public class SsoAuthenticationManagementService : ISsoAuthenticationManagementService
    {
        private readonly IUserService _userService;
        private readonly IAuthenticationManager _authenticationManager;
        private readonly ILanguageCookieHelper _languageCookieHelper;
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly ILicenceManagementService _licenceManagementService;
        private readonly IApplicationSettingService _applicationSettingService;

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public SsoAuthenticationManagementService(IUserService userService,
            IAuthenticationManager authenticationManager,
            ILanguageCookieHelper languageCookieHelper,
            ILicenceManagementService licenceManagementService,
            IApplicationSettingService applicationSettingService, IHttpContextAccessor httpContextAccessor)
        {
            _userService = userService;
            _authenticationManager = authenticationManager;
            _languageCookieHelper = languageCookieHelper;
            _licenceManagementService = licenceManagementService;
            _applicationSettingService = applicationSettingService;
            _httpContextAccessor = httpContextAccessor;
        }

        /// <summary>
        /// Returns true only after the user has been signed in; every rejection path logs why and
        /// returns false.
        /// </summary>
        public bool LogWindowsUser()
        {
            var identityName = _httpContextAccessor.HttpContext.User.Identity.Name;
            Logger.Info($"Try to log user with name : {identityName}");

            var domainName = identityName.Split('\\').FirstOrDefault();
            Logger.Info($"Windows domain : {domainName}");

            // The domain is matched by exact, case-sensitive list lookup against the configured
            // names.
            if (!GetWindowsDomains().Contains(domainName))
            {
                Logger.Warn($"The Windows domain {domainName} is not authorized");
                return false;
            }

            var username = identityName.Split('\\').LastOrDefault();
            Logger.Info($"User login : {username}");

            // Only an existing, enabled account is signed in, and afterwards the language cookie
            // is set from the user's default language.
            if (!string.IsNullOrEmpty(username))
            {
                var user = _userService.GetByLogin(username);
                if (user != null && user.AccountEnabled)
                {
                    _authenticationManager.LogUser(user, true);
                    _languageCookieHelper.SetLanguage(user.DefaultLanguage);
                    Logger.Info("User is logged in via Windows authentication : redirecting him to the Dashboard");
                    return true;
                }

                Logger.Warn("Unable to automatically relog user with window authentication");
            }

            // Reached both for an empty login and for a missing or disabled account.
            Logger.Info($"Impossible to connect user with Login : {username}");
            return false;
        }

        #region Windows authentication

        public bool WindowsAuthenticationIsAvailable()
            => _licenceManagementService.IsAuthenticationAvailable(ExternalAuthenticationTypeEnum.Windows);

        /// <summary>
        /// Returns false without reading the setting when the licence does not cover Windows
        /// authentication.
        /// </summary>
        public bool WindowsAuthenticationIsActivate()
        {
            if (!WindowsAuthenticationIsAvailable())
                return false;

            var setting = _applicationSettingService.GetByKey("App_ExternalConnections_WindowsAuthentication");
            return setting?.GetValueAs<bool>() ?? false;
        }

        /// <summary>
        /// The setting holds domain names separated by '|', and empty segments are dropped, so
        /// "CORP||LAB|" gives CORP and LAB.
        /// </summary>
        public List<string> GetWindowsDomains()
            => _applicationSettingService.GetByKey("App_ExternalConnections_WindowsDomainNames").SettingRawValue.Split('|')
                .Where(d => !string.IsNullOrEmpty(d)).ToList();

        #endregion

        #region ADFS authentication

        public bool AdfsAuthenticationIsAvailable()
            => _licenceManagementService.IsAuthenticationAvailable(ExternalAuthenticationTypeEnum.ADFS);

        public bool AdfsAuthenticationIsActivate()
        {
            if (!AdfsAuthenticationIsAvailable())
                return false;

            var setting = _applicationSettingService.GetByKey("App_ExternalConnections_ADFSAuthentication");
            return setting?.GetValueAs<bool>() ?? false;
        }

        /// <summary>
        /// Read regardless of the ADFS licence or activation state.
        /// </summary>
        public bool AdfsAuthenticationNeedClaimGroup()
        {
            var setting = _applicationSettingService.GetByKey("App_ExternalConnections_ADFSAuthenticationNeedClaimGroup");
            return setting?.GetValueAs<bool>() ?? false;
        }

        #endregion

        #region Azure AD authentication

        public bool AzureAdAuthenticationIsAvailable()
            => _licenceManagementService.IsAuthenticationAvailable(ExternalAuthenticationTypeEnum.AzureAD);

        public bool AzureAdAuthenticationIsActivate()
        {
            if (!AzureAdAuthenticationIsAvailable())
                return false;

            // Azure AD activation reads the key AzureAd_Authentication, not a key with the
            // App_ExternalConnections prefix used by the other methods.
            var setting = _applicationSettingService.GetByKey("AzureAd_Authentication");
            return setting?.GetValueAs<bool>() ?? false;
        }

        /// <summary>
        /// Like the ADFS and OpenID variants, this is independent of licence and activation.
        /// </summary>
        public bool AzureAdAuthenticationNeedClaimGroup()
        {
            var setting = _applicationSettingService.GetByKey("App_ExternalConnections_AzureAdAuthenticationNeedClaimGroup");
            return setting?.GetValueAs<bool>() ?? false; 
        }

        #endregion

        #region OpenId authentication

        public bool OpenIdAuthenticationIsAvailable()
            => _licenceManagementService.IsAuthenticationAvailable(ExternalAuthenticationTypeEnum.OpenID);

        /// <summary>
        /// Same two-step test as the Windows and ADFS checks: licence first, then the OpenID switch
        /// setting.
        /// </summary>
        public bool OpenIdAuthenticationIsActivate()
        {
            if (!OpenIdAuthenticationIsAvailable())
                return false;

            var setting = _applicationSettingService.GetByKey("App_ExternalConnections_OpenIdAuthentication");
            return setting?.GetValueAs<bool>() ?? false;
        }

        public bool OpenIdAuthenticationNeedClaimGroup()
        {
            var setting = _applicationSettingService.GetByKey("App_ExternalConnections_OpenIdAuthenticationNeedClaimGroup");
            return setting?.GetValueAs<bool>() ?? false;
        }

        #endregion

    }
}
