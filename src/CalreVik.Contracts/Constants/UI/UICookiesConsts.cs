namespace CalreVik.Contracts.Constants.UI
{
    /// <summary>
    /// UI Cookies Constants
    /// </summary>
    public class UICookiesConsts
    {
        /// <summary>
        /// The key for the authentication cookie
        /// </summary>
        public static string AuthenticationCookie = "MetaAuthenticationCookie";
    }
}
