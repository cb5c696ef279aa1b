/*
 * Decides which external sign-in methods may be offered and performs Windows sign-in for the
 * current request. Windows, ADFS, Azure AD and OpenID Connect are each first checked against the
 * licence through ILicenceManagementService, and only if licensed is the matching application
 * setting read as a boolean, with a missing setting counting as false. Windows sign-in splits the
 * DOMAIN\login identity name, checks the domain against a pipe-separated list of allowed domains,
 * then looks the user up by login and signs them in with their default language. The claim-group
 * checks read their settings with no licence check.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Services.Licence;
using CalreVik.Connectivity.Common.Enums;
using Microsoft.AspNetCore.Http;
using NLog;

namespace CalreVik.Front.BLL.Authentication.ExternalAuthentications;

public class SsoAuthenticationManagementService(
    IUserService userService,
    IAuthenticationManager authenticationManager,
    ILanguageCookieHelper languageCookieHelper,
    ILicenceManagementService licenceManagementService,
    IApplicationSettingService applicationSettingService,
    IHttpContextAccessor httpContextAccessor)
    : ISsoAuthenticationManagementService
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    private readonly IApplicationSettingService _applicationSettingService = applicationSettingService;
    private readonly IAuthenticationManager _authenticationManager = authenticationManager;
    private readonly IHttpContextAccessor _httpContextAccessor = httpContextAccessor;
    private readonly ILanguageCookieHelper _languageCookieHelper = languageCookieHelper;
    private readonly ILicenceManagementService _licenceManagementService = licenceManagementService;
    private readonly IUserService _userService = userService;

    #region WindowsAuthentication

    /// <summary>
    /// Returns true only when the domain part is in the allowed list and an enabled user with the
    /// login part exists; every other path logs why and returns false without signing anyone in.
    /// </summary>
    public bool LogWindowsUser()
    {
        var windowsAuthIdentityName = _httpContextAccessor.HttpContext.User.Identity!.Name;
        Logger.Info("Try to log user with name : " + windowsAuthIdentityName);
        var windowsDomain = windowsAuthIdentityName!.Split('\\').FirstOrDefault();
        Logger.Info("Windows domain : " + windowsDomain);
        // List Contains uses the default string comparison, which is case-sensitive, so "dom" does
        // not match a configured "DOM".
        if (!GetWindowsDomains().Contains(windowsDomain!))
        {
            Logger.Warn("The Windows domain " + windowsDomain + " is not authorized");
            return false;
        }

        var username = windowsAuthIdentityName.Split('\\').LastOrDefault();
        Logger.Info("User login : " + username);
        if (!string.IsNullOrEmpty(username))
        {
            var userToLog = _userService.GetByLogin(username);
            if (userToLog != null && userToLog.AccountEnabled)
            {
                // The user is signed in and the language cookie is set to the user's default
                // language before true is returned.
                _authenticationManager.LogUser(userToLog, true);
                _languageCookieHelper.SetLanguage(userToLog.DefaultLanguage);
                Logger.Info("User is logged in via Windows authentication : redirecting him to the Dashboard");
                return true;
            }

            Logger.Warn("Unable to automatically relog user with window authentication");
        }

        Logger.Info("Impossible to connect user with Login : " + username);
        return false;
    }

    public bool WindowsAuthenticationIsAvailable() =>
        _licenceManagementService.IsAuthenticationAvailable(ExternalAuthenticationTypeEnum.Windows);

    public bool WindowsAuthenticationIsActivate()
    {
        // The licence decides first: a method that is not licensed reports inactive even if its
        // setting is true.
        if (!WindowsAuthenticationIsAvailable()) return false;

        var isActivate = _applicationSettingService
            .GetByKey("App_ExternalConnections_WindowsAuthentication", true)
            ?.GetValueAs<bool>();
        // A missing setting makes the null-conditional chain yield null, which becomes false here.
        return isActivate.GetValueOrDefault();
    }

    /// <summary>
    /// Unlike the activation reads, this chain has no null-conditional, so the setting and its raw
    /// value must exist. Empty segments from leading, trailing or doubled pipes are dropped, so
    /// "A||B|" gives [A, B].
    /// </summary>
    public List<string> GetWindowsDomains() => _applicationSettingService
        .GetByKey("App_ExternalConnections_WindowsDomainNames", true).SettingRawValue!
        .Split('|').Where(d => !string.IsNullOrEmpty(d)).ToList();

    #endregion

    #region AdfsAuthentication

    public bool AdfsAuthenticationIsAvailable() =>
        _licenceManagementService.IsAuthenticationAvailable(ExternalAuthenticationTypeEnum.Adfs);

    public bool AdfsAuthenticationIsActivate()
    {
        if (!AdfsAuthenticationIsAvailable()) return false;

        var adfsIsActivate = _applicationSettingService
            .GetByKey("App_ExternalConnections_ADFSAuthentication", true)?
            .GetValueAs<bool>();
        return adfsIsActivate.GetValueOrDefault();
    }

    /// <summary>
    /// Read without a licence check, unlike AdfsAuthenticationIsActivate; a missing setting gives
    /// false.
    /// </summary>
    public bool AdfsAuthenticationNeedClaimGroup()
    {
        var adfsIsActivate = _applicationSettingService
            .GetByKey("App_ExternalConnections_ADFSAuthenticationNeedClaimGroup", true)?.GetValueAs<bool>();
        return adfsIsActivate.GetValueOrDefault();
    }

    #endregion

    #region AzureAdAuthentication

    public bool AzureAdAuthenticationIsAvailable() =>
        _licenceManagementService.IsAuthenticationAvailable(ExternalAuthenticationTypeEnum.AzureAd);

    /// <summary>
    /// Same pattern as the Windows and ADFS checks: licence first, then the setting, false when
    /// either is missing.
    /// </summary>
    public bool AzureAdAuthenticationIsActivate()
    {
        if (!AzureAdAuthenticationIsAvailable()) return false;

        var azureAdIsActivate = _applicationSettingService
            .GetByKey("AzureAd_Authentication", true)?.GetValueAs<bool>();
        return azureAdIsActivate.GetValueOrDefault();
    }

    /// <summary>
    /// No licence check here; callers wanting both conditions must also call
    /// AzureAdAuthenticationIsActivate.
    /// </summary>
    public bool AzureAdAuthenticationNeedClaimGroup()
    {
        var azureAdAuthenticationClaimGroup = _applicationSettingService
            .GetByKey("App_ExternalConnections_AzureAdAuthenticationNeedClaimGroup", true)
            ?.GetValueAs<bool>();
        return azureAdAuthenticationClaimGroup.GetValueOrDefault();
    }

    #endregion

    #region OpenIdAuthentication

    public bool OpenIdAuthenticationIsAvailable() =>
        _licenceManagementService.IsAuthenticationAvailable(ExternalAuthenticationTypeEnum.OpenIdConnect);

    /// <summary>
    /// Licence through OpenIdConnect, then the boolean setting, false when missing.
    /// </summary>
    public bool OpenIdAuthenticationIsActivate()
    {
        if (!OpenIdAuthenticationIsAvailable()) return false;

        var openIdIsActivate = _applicationSettingService
            .GetByKey("App_ExternalConnections_OpenIdAuthentication", true)?.GetValueAs<bool>();
        return openIdIsActivate.GetValueOrDefault();
    }

    /// <summary>
    /// Like the other claim-group checks, this ignores the licence and returns false when the
    /// setting is missing.
    /// </summary>
    public bool OpenIdAuthenticationNeedClaimGroup()
    {
        var oidcIsActivate = _applicationSettingService
            .GetByKey("App_ExternalConnections_OpenIdAuthenticationNeedClaimGroup", true)
            ?.GetValueAs<bool>();
        return oidcIsActivate.GetValueOrDefault();
    }

    #endregion
}
