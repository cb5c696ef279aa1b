/*
 * External identity provider kinds available for authentication.
 */
namespace CalreVik.Connectivity.Common.Enums
{
    public enum ExternalAuthenticationTypeEnum
    {
        AzureAD,
        ADFS,
        Windows,
        OpenID,
        Google
    }
}
