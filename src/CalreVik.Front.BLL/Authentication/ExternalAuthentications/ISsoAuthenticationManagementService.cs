/*
 * Contract for single sign-on. It logs in a Windows user and lists Windows domains, and for
 * Windows, ADFS, Azure AD and OpenID it reports whether each is available and activated. For ADFS,
 * Azure AD and OpenID it also reports whether a group claim is needed.
 */
using System.Collections.Generic;

namespace CalreVik.Front.BLL.Authentication.ExternalAuthentications
{
    public interface ISsoAuthenticationManagementService
    {
        bool LogWindowsUser();
        bool WindowsAuthenticationIsAvailable();
        bool WindowsAuthenticationIsActivate();
        List<string> GetWindowsDomains();
        bool AdfsAuthenticationIsAvailable();
        bool AdfsAuthenticationIsActivate();
        bool AdfsAuthenticationNeedClaimGroup();
        bool AzureAdAuthenticationIsAvailable();
        bool AzureAdAuthenticationIsActivate();
        bool AzureAdAuthenticationNeedClaimGroup();
        bool OpenIdAuthenticationIsAvailable();
        bool OpenIdAuthenticationIsActivate();
        bool OpenIdAuthenticationNeedClaimGroup();
    }
}
