using System.Collections.Generic;

namespace CalreVik.Front.BLL.Authentication.ExternalAuthentications
{
    /// <summary>
    ///     Interface for single sign on management service.
    /// </summary>
    public interface ISsoAuthenticationManagementService
    {
        /// <summary>
        ///     Login Windows user
        /// </summary>
        /// <returns>true/false</returns>
        bool LogWindowsUser();

        /// <summary>
        ///     Test if Windows authentication settings are available
        /// </summary>
        /// <returns>true/false</returns>
        bool WindowsAuthenticationIsAvailable();

        /// <summary>
        ///     Test if Windows authentication is activated and properly configured
        /// </summary>
        /// <returns>true/false</returns>
        bool WindowsAuthenticationIsActivate();

        /// <summary>
        ///     Get the authorized Windows domains list
        /// </summary>
        /// <returns>List of authorized domains</returns>
        List<string> GetWindowsDomains();

        /// <summary>
        ///     Test if ADFS authentication settings are available
        /// </summary>
        /// <returns>true/false</returns>
        bool AdfsAuthenticationIsAvailable();

        /// <summary>
        ///     Test if ADFS authentication is activated and properly configured
        /// </summary>
        /// <returns>true/false</returns>
        bool AdfsAuthenticationIsActivate();

        /// <summary>
        ///     Test if group is mandatory while using ADFS (claim)
        /// </summary>
        /// <returns>true/false</returns>
        bool AdfsAuthenticationNeedClaimGroup();

        /// <summary>
        ///     Test if AzureAD authentication settings are available
        /// </summary>
        /// <returns>true/false</returns>
        bool AzureAdAuthenticationIsAvailable();

        /// <summary>
        ///     Test if AzureAD authentication is activated and properly configured
        /// </summary>
        /// <returns>true/false</returns>
        bool AzureAdAuthenticationIsActivate();

        /// <summary>
        ///     Test if group is mandatory while using AzureAD (claim)
        /// </summary>
        /// <returns>true/false</returns>
        bool AzureAdAuthenticationNeedClaimGroup();

        /// <summary>
        ///     Test if openId authentication settings are available
        /// </summary>
        /// <returns>true/false</returns>
        bool OpenIdAuthenticationIsAvailable();

        /// <summary>
        ///     Test if openId authentication is activated and properly configured
        /// </summary>
        /// <returns>true/false</returns>
        bool OpenIdAuthenticationIsActivate();

        /// <summary>
        ///     Test if group is mandatory while using OpenId (claim)
        /// </summary>
        /// <returns>true/false</returns>
        bool OpenIdAuthenticationNeedClaimGroup();
    }
}
