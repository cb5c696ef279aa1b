/*
 * Configuration section names used by the authentication startup classes, plus the property name
 * "Active".
 */
namespace CalreVik.Front.UI.AuthenticationStartup;

public static class AuthenticationSectionConsts
{
    public static string OpenID = "OpenIDConnect";
    public static string AzureAd = "AzureAd";
    public static string ADFS = "ADFS";

    public static string ActiveProperty = "Active";
}
