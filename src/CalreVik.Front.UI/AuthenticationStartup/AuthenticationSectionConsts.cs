/*
 * Holds the configuration section and key names used to find and switch on authentication
 * providers.
 */
namespace CalreVik.Front.UI.AuthenticationStartup
{
    public static class AuthenticationSectionConsts
    {
        public static string OpenID = "OpenIDConnect";
        public static string AzureAd = "AzureAd";
        public static string ADFS = "ADFS";
        public static string ActiveProperty = "Active";
    }
}
